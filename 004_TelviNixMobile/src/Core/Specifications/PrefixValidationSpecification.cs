/*
 * Finds the capture groups that a pattern yields on a value, then strips those groups' captured
 * spans from tags. IsSatisfiedBy stores the accepted groups in an instance field, so DropPrefix
 * only removes anything after an IsSatisfiedBy call on the same instance. The removal reuses the
 * character positions found in that earlier value.
 */
using System.Text.RegularExpressions;

using ServiceStack;

using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class PrefixValidationSpecification
    {
        List<Group>? groups;

        public bool IsSatisfiedBy(PrefixValidation validation)
        {
            if(validation == null || validation.Pattern.DoesNotHaveValue() || validation.Value.DoesNotHaveValue())
            {
                return false;
            }

            var regex = new Regex(validation.Pattern);
            var match = regex.Match(validation.Value);
            groups = new List<Group>();

            // Group 0 is the whole match, so it is skipped when it equals the value. Empty groups
            // repeated values and groups overlapping one already recorded are skipped too.
            for(var i = 0; i < match.Groups.Count; i++)
            {
                var group = match.Groups[i];

                if(group.Value.DoesNotHaveValue() || group.Value.EqualsIgnoreCase(validation.Value))
                {
                    continue;
                }

                // Two groups overlap when their index ranges intersect; e.g. a group at 0 of
                // length 2 and one at 1 of length 3 overlap, so only the first found is kept.
                if(!groups.Any(g => g.Value == group.Value || (group.Index < g.Index + g.Length && g.Index < group.Index + group.Length)))
                {
                    groups.Add(group);
                }
            }

            return groups.Any();
        }

        public void DropPrefix(AssetEntry asset)
        {
            if(asset.TagValueOrDefault().DoesNotHaveValue())
            {
                return;
            }

            // The new value is written back through asset.Tag, so the asset entry's tag is changed
            // in place.
            asset.Tag.Value = DropPrefix(asset.TagValueOrDefault());
        }

        public string DropPrefix(string tag)
        {
            if(tag == null || groups == null || !groups.Any())
            {
                return tag;
            }

            // Captures are removed from the highest index down so that each removal leaves earlier
            // positions intact; e.g. captures at 0 (length 2) and 6 (length 1) in "AB123-9" give
            // "AB123-" and then "123-". The positions come from the validated value, so a tag too
            // short for them makes Remove throw.
            foreach(var capture in groups.Select(g => g.Captures).SelectMany(col => col.Cast<Capture>()).OrderByDescending(c => c.Index))
            {
                tag = tag.Remove(capture.Index, capture.Length);
            }

            return tag;
        }
    }

    public class PrefixValidation
    {
        public string Value { get; set; }

        public string Pattern { get; set; }
    }
}
