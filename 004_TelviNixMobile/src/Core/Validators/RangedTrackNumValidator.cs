/*
 * Checks a scanned track number tag against range rules for the device's configured range format
 * and returns a localized error when it fails. Rules, known country codes and known issuer codes
 * are each loaded lazily, once per instance. Validate runs a fixed sequence: presence, an optional
 * composite code check, finding exactly one matching rule, asset family checks, then the asset
 * class check. The first failing step decides the message.
 */
using System.Globalization;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Validators;

public class RangedTrackNumValidator : IRangedTrackNumValidator
{
    private readonly IRangedTrackNumRuleRepository rangedTrackNumRuleRepository;
    private readonly IAssetFamilyRepository assetFamilyRepository;
    private readonly IDeviceConfigManager deviceConfigManager;
    private readonly Lazy<RangedTrackNumRule[]> allRules;
    private readonly Lazy<HashSet<string>> knownCountryCodes;
    private readonly Lazy<HashSet<string>> knownIssuerCodes;

    public RangedTrackNumValidator(
        IRangedTrackNumRuleRepository rangedTrackNumRuleRepository,
        IRangedTrackNumCountryCodeRepository rangedTrackNumCountryCodeRepository,
        IRangedTrackNumIssuerCodeRepository rangedTrackNumIssuerCodeRepository,
        IAssetFamilyRepository assetFamilyRepository,
        IDeviceConfigManager deviceConfigManager)
    {
        this.rangedTrackNumRuleRepository = rangedTrackNumRuleRepository;
        this.assetFamilyRepository = assetFamilyRepository;
        this.deviceConfigManager = deviceConfigManager;

        // The format is read when rules are first requested, so a later change to the device
        // configuration does not reload them. Validate's composite-code check, by contrast, reads
        // Format live.
        allRules = new Lazy<RangedTrackNumRule[]>(GetAllRulesForCurrentFormat);
        knownCountryCodes = new Lazy<HashSet<string>>(() => rangedTrackNumCountryCodeRepository.GetAll().Select(c => c.Code).ToHashSet());
        knownIssuerCodes = new Lazy<HashSet<string>>(() => rangedTrackNumIssuerCodeRepository.GetAll().Select(c => c.Code).ToHashSet());
    }

    private TrackNumRangeFormat Format => deviceConfigManager.Current.TrackNumRangeFormat;

    private RangedTrackNumRule[] GetAllRulesForCurrentFormat()
    {
        try
        {
            return rangedTrackNumRuleRepository
                .GetAll()
                .Where(rule => rule.RangeFormat == Format)
                .ToArray();
        }
        catch
        {
            // Any repository failure leaves an empty rule set, which Validate treats as accepting
            // every non-empty tag.
            return [];
        }
    }

    public (bool Valid, string ErrorMessage) Validate(string tag, RangedTrackNumConstraints constraints)
    {
        if (tag.DoesNotHaveValue())
        {
            return InvalidTrackNum(tag);
        }

        if (allRules.Value.Length == 0)
        {
            return (true, null);
        }

        // In the composite format, the first six characters must be a known three-character
        // country code followed by a known three-character issuer code.
        if (Format == TrackNumRangeFormat.CompositeReferenceCodes && !CompositeReferenceCodesExist(tag))
        {
            return InvalidTrackNum(tag);
        }

        var matchingRules = allRules.Value
            .Where(r => TagMatchesRule(tag, r))
            .ToArray();

        if (matchingRules.None())
        {
            return InvalidTrackNum(tag);
        }

        // Overlapping rules are reported as their own error rather than one of them being picked.
        if (matchingRules.Length > 1)
        {
            return (false, LocalizableStrings.AssetTagMatchesMultipleRangeRulesErrorMessageX0.FormatUsing(tag));
        }

        var matchedRule = matchingRules.First();

        // A family-bound rule for a family other than the required ones is rejected, and the
        // message names the rule's family.
        if (AssetClassificationMatchesWrongAssetFamily(constraints.RequiredAssetFamilyIds, matchedRule))
        {
            return (false, LocalizableStrings.WrongAssetFamilyErrorMessageX0.FormatUsing(GetAssetFamilyNameFor(matchedRule.AssetFamilyId)));
        }

        // If a required family has its own Any-class rules, a tag that matched some other rule is
        // rejected. The message names only the first required family.
        if (MatchedRuleIsNotSpecificButAnAssetFamilySpecificRuleExists(constraints.RequiredAssetFamilyIds, matchedRule))
        {
            return (false, LocalizableStrings.MoreSpecificAssetFamilyErrorMessageX0X1.FormatUsing(tag, GetAssetFamilyNameFor(constraints.RequiredAssetFamilyIds.FirstOrDefault())));
        }

        if (constraints.RequiredAssetClass == AssetClass.Any)
        {
            return (true, null);
        }

        var ruleAssetClass = matchedRule.AppliesTo;

        // An exact match is required, so a rule that applies to Any still fails when a specific
        // class is demanded.
        if (constraints.RequiredAssetClass != ruleAssetClass)
        {
            return (false, LocalizableStrings.WrongAssetClassErrorMessageX0X1X2.FormatUsing(tag, GetDisplayNameFor(ruleAssetClass), GetDisplayNameFor(constraints.RequiredAssetClass)));
        }

        return (true, null);
    }

    private bool CompositeReferenceCodesExist(string tag)
    {
        if (tag.Length < 6)
        {
            return false;
        }

        // For example, "ABCDEF123" gives country "ABC" and issuer "DEF". The sets use the default
        // case-sensitive string comparison.
        var countryCode = tag[..3];
        var issuerCode = tag[3..6];

        return knownCountryCodes.Value.Contains(countryCode)
            && knownIssuerCodes.Value.Contains(issuerCode);
    }

    private static bool TagMatchesRule(string tag, RangedTrackNumRule rule)
    {
        // A TotalLength of zero or less turns off the length check.
        if (rule.TotalLength > 0 && tag.Length != rule.TotalLength)
        {
            return false;
        }

        var prefix = rule.EffectivePrefix;

        // The prefix match ignores case, so prefix "AB" accepts "ab150".
        if (!tag.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var numberPortion = tag[prefix.Length..];

        // NumberStyles.None accepts digits only, with no sign, spaces, decimal point or
        // separators, and an empty remainder fails. Leading zeros pass, so "AB0150" yields 150.
        if (!decimal.TryParse(numberPortion, NumberStyles.None, CultureInfo.InvariantCulture, out var numericValue))
        {
            return false;
        }

        if (numericValue < 0 || numericValue != Math.Floor(numericValue))
        {
            return false;
        }

        // Both bounds are inclusive: with 100–200, both 100 and 200 match, but 201 does not.
        return numericValue >= rule.LowerBoundary && numericValue <= rule.UpperBoundary;
    }

    private static (bool Valid, string ErrorMessage) InvalidTrackNum(string tag)
        => (false, LocalizableStrings.InvalidTrackNumMessageForX0.FormatUsing(tag));

    /// <summary>
    /// A null id or an unknown family gives a null name in the message.
    /// </summary>
    private string GetAssetFamilyNameFor(int? assetFamilyId)
    {
        if (assetFamilyId is null)
        {
            return null;
        }

        return assetFamilyRepository.Get(assetFamilyId.Value)?.Name;
    }

    /// <summary>
    /// Values not listed fall back to the Any label.
    /// </summary>
    private static string GetDisplayNameFor(AssetClass assetClass)
        => assetClass switch
        {
            AssetClass.Cylinder => LocalizableStrings.AssetClassCylinder,
            AssetClass.Container => LocalizableStrings.AssetClassContainer,
            AssetClass.Bundle => LocalizableStrings.AssetClassBundle,
            _ => LocalizableStrings.AssetClassAny,
        };

    private bool MatchedRuleIsNotSpecificButAnAssetFamilySpecificRuleExists(int[] expectedAssetFamilyIds, RangedTrackNumRule matchingRule)
    {
        if (expectedAssetFamilyIds.None())
        {
            return false;
        }

        // Collects Any-class rules tied to one of the required families. The matched rule passes
        // only if it is among them or if none exist.
        var assetFamilySpecificRules = allRules.Value
            .Where(rule => rule.AppliesTo == AssetClass.Any
                && rule.AssetFamilyId is not null
                && rule.AssetFamilyId.Value.In(expectedAssetFamilyIds))
            .ToList();

        return assetFamilySpecificRules.Any() && assetFamilySpecificRules.None(rule => rule.Id == matchingRule.Id);
    }

    /// <summary>
    /// True only for an Any-class rule bound to a family, when families are required and that
    /// family is not one of them.
    /// </summary>
    private static bool AssetClassificationMatchesWrongAssetFamily(int[] expectedAssetFamilyIds, RangedTrackNumRule matchingRule)
        => matchingRule.AppliesTo == AssetClass.Any
            && matchingRule.AssetFamilyId is not null
            && expectedAssetFamilyIds.Any()
            && expectedAssetFamilyIds.DoesNotContain(matchingRule.AssetFamilyId.Value);
}
