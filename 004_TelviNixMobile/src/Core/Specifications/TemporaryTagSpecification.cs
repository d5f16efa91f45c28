/*
 * Checks whether a temporary tag entry falls inside a configured temporary tag range and reports
 * which tag type it matched. IsSatisfiedBy rejects empty tags, and FindMatchingRange takes the
 * first range in repository order that accepts the tag. IsTagInRange strips an optional prefix and
 * suffix, checks the digit length and compares the number against inclusive bounds.
 */
using System;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions;
using System.Linq;

namespace TelviNix.Mobile.Core.Specifications
{
    public class TemporaryTagSpecification : ITemporaryTagSpecification
    {
        private readonly ITemporaryTagRangeRepository temporaryTagRangeRepository;

        public TemporaryTagSpecification(ITemporaryTagRangeRepository temporaryTagRangeRepository)
        {
            this.temporaryTagRangeRepository = temporaryTagRangeRepository;
        }

        public Core.Validators.ValidationResult IsSatisfiedBy(TemporaryTagEntry assetEntryResult)
        {
            string tagValue = assetEntryResult.TagValue;

            if (tagValue.DoesNotHaveValue())
            {
                return TemporaryTagValidationResult.NotMatched();
            }

            TemporaryTagRange matchingRange = this.FindMatchingRange(tagValue);
            if (matchingRange != null)
            {
                return TemporaryTagValidationResult.Matched(matchingRange.TagType);
            }
            else
            {
                return TemporaryTagValidationResult.NotMatched();
            }
        }

        private TemporaryTagRange FindMatchingRange(string tagValue)
        {
            // All ranges are fetched on every call, and when several ranges accept a tag the first
            // one returned wins.
            return this.temporaryTagRangeRepository.GetAllTemporaryTagRanges().FirstOrDefault(range => this.IsTagInRange(tagValue, range));
        }

        /// <summary>
        /// Worked example with prefix "TT", suffix "X", NumericLength 5 and bounds 100 to 20000:
        /// "tt01234x" loses its prefix ignoring case, then its suffix, leaving "01234". That has
        /// length 5, parses to 1234 and lies in range.
        /// </summary>
        private bool IsTagInRange(string tagValue, TemporaryTagRange range)
        {
            string tagToUse = tagValue;

            if (range.Prefix != null && range.Prefix.Length > 0)
            {
                if (tagValue.StartsWith(range.Prefix, StringComparison.OrdinalIgnoreCase))
                {
                    tagToUse = tagValue.Substring(range.Prefix.Length);
                }
                else
                {
                    return false;
                }
            }

            if (range.Suffix != null && range.Suffix.Length > 0)
            {
                if (tagToUse.EndsWith(range.Suffix, StringComparison.OrdinalIgnoreCase))
                {
                    tagToUse = tagToUse.Substring(0, tagToUse.Length - range.Suffix.Length);
                }
                else
                {
                    return false;
                }
            }

            // A NumericLength of zero or less turns the length check off.
            if (range.NumericLength > 0 && tagToUse.Length != range.NumericLength)
            {
                return false;
            }

            int numericTag;

            // Text that does not parse as an Int32, including numbers beyond its range, fails this
            // range.
            if (!Int32.TryParse(tagToUse, out numericTag))
            {
                return false;
            }

            return numericTag >= range.LowerBoundary && numericTag <= range.UpperBoundary;
        }
    }
}
