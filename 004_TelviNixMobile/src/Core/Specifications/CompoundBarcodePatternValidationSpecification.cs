/*
 * Splits a compound barcode into typed parts using the device's compound patterns. The config
 * string is split on || into regexes. Each regex is anchored and tried against the whole value,
 * and every group of each matching pattern becomes a CompoundPatternResult typed by its group
 * name. Results from all matching patterns collect in Matches, which each call resets, so read
 * Matches right after IsSatisfiedBy.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class CompoundBarcodePatternValidationSpecification
    {
        private readonly DeviceConfig deviceConfig;

        public CompoundBarcodePatternValidationSpecification(DeviceConfigManager deviceConfigManager)
        {
            deviceConfig = deviceConfigManager.Current;
            Matches = new List<CompoundPatternResult>();
        }
        public List<CompoundPatternResult> Matches { get; private set; }

        public bool IsSatisfiedBy(CompoundPatternValidation validation)
        {
            Matches = new List<CompoundPatternResult>();
            // Pattern is only checked for presence; the patterns actually applied come from device
            // config.
            if (validation == null || validation.Pattern.DoesNotHaveValue() || validation.Value.DoesNotHaveValue())
                return false;

            // Example: A(?<customer>\d+)||B(?<invoice>\d+) gives two patterns; empty pieces, such
            // as from a trailing ||, are dropped.
            var patterns = deviceConfig.CompoundBarcodePatterns.Split(new[] {"||"},
                System.StringSplitOptions.RemoveEmptyEntries);
            
            foreach (var pattern in patterns)
            {
                if (ValidatePattern(pattern, validation.Value, out var results))
                {
                    Matches.AddRange(results);
                }
            }
            return Matches.Any();
        }

        private bool ValidatePattern(string pattern, string value, out List<CompoundPatternResult> result)
        {
            result = new List<CompoundPatternResult>();

            var isMatch = false;
            // Anchoring forces each pattern to match the entire value, not a substring.
            var regex = new Regex($"^{pattern}$");
            var m = regex.Match(value);
            if (m.Success)
            {
                // GetGroupNames includes the implicit group 0 holding the whole match, so every
                // match adds at least one UnknownCompound entry. Unnamed numbered groups also come
                // out as UnknownCompound.
                foreach (string groupName in regex.GetGroupNames())
                {
                    string groupValue = m.Groups[groupName].Value;

                    result.Add(new CompoundPatternResult()
                    {
                        Type = GetPatternType(groupName), Value = groupValue
                    });
                }
                isMatch = true;
            }

            return isMatch;
        }

        private ScanItemType GetPatternType(string group)
        {
            // Group names are lowered first, so Customer and CUSTOMER map alike.
            var groupName = group.ToLowerInvariant();
            switch (groupName)
            {
                case "customer": 
                    return ScanItemType.CustomerIdForDelivery;
                case "invoice":
                    return ScanItemType.OrderNumber;
                default: 
                    return ScanItemType.UnknownCompound;
            }
        }
    }

    public class CompoundPatternResult
    {
        public string? Value { get; set; }
        public ScanItemType Type { get; set; }
    }

    public class CompoundPatternValidation
    {
        public string? Value { get; set; }
        public string? Pattern { get; set; }
    }
}
