/*
 * A validation result for temporary tag checks that also carries the matched tag type. The private
 * constructor limits creation to three factories: not a temporary tag (valid, no type), not
 * matched (invalid, no type) and matched (valid, with a type).
 */
using System;
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Models;
namespace TelviNix.Mobile.Core.Specifications
{
    public class TemporaryTagValidationResult : ValidationResult
    {
        public TemporaryTagType? MatchedTagType { get; private set; }

        /// <summary>
        /// True only when a type is set and it is not None, so Matched(None) is valid yet reports
        /// no match.
        /// </summary>
        public bool TemporaryTagMatched { get
            {
                return (MatchedTagType != null) ? !MatchedTagType.Equals(TemporaryTagType.None): false;
            } }

        private TemporaryTagValidationResult() : base()
        {
        }

        public static TemporaryTagValidationResult NotTemporaryTag()
        {
            return new TemporaryTagValidationResult { IsValid = true, MatchedTagType = null };
        }

        public static TemporaryTagValidationResult NotMatched()
        {
            return new TemporaryTagValidationResult { IsValid = false, MatchedTagType = null };
        }

        public static TemporaryTagValidationResult Matched(TemporaryTagType tagType)
        {
            return new TemporaryTagValidationResult { IsValid = true, MatchedTagType = tagType };
        }
    }
}
