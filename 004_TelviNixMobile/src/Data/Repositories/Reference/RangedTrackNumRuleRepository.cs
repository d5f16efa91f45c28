/*
 * Maps ranged track-number rule rows to RangedTrackNumRule models. The optional country and issuer
 * code ids are resolved through their own injected repositories, and the boundaries, stored as
 * text, are turned into decimals.
 */
using System.Globalization;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public class RangedTrackNumRuleRepository(
    IDatabaseManager databaseManager,
    IRangedTrackNumCountryCodeRepository countryCodeRepository,
    IRangedTrackNumIssuerCodeRepository issuerCodeRepository)
    : BaseRepository<RangedTrackNumRuleTable, RangedTrackNumRule>(DatabaseType.Reference, databaseManager),
        IRangedTrackNumRuleRepository
{
    protected override RangedTrackNumRule ConvertToModel(RangedTrackNumRuleTable table)
    {
        return new RangedTrackNumRule
        {
            Id = table.Id,
            AppliesTo = (AssetClass)table.AppliesTo,
            AssetFamilyId = table.AssetFamilyId,
            CountryCode = table.CountryCodeId.NullOr(id => countryCodeRepository.Get(id), null),
            IssuerCode = table.IssuerCodeId.NullOr(id => issuerCodeRepository.Get(id), null),
            Prefix = table.Prefix,
            LowerBoundary = ParseBoundary(table.LowerBoundary),
            UpperBoundary = ParseBoundary(table.UpperBoundary),
            TotalLength = table.TotalLength
        };
    }

    /// <summary>
    /// NumberStyles.None accepts only plain digits, with no sign, decimal point, separators or
    /// surrounding whitespace. So "0042" parses to 42, while "-5", " 7", "1.5", null and empty all
    /// give zero. The invariant culture keeps the result the same whatever the device locale is.
    /// </summary>
    private static decimal ParseBoundary(string value)
    {
        return decimal.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out var num)
            ? num
            : decimal.Zero;
    }
}
