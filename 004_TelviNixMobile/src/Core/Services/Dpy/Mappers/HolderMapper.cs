/*
 * Converts a stored holder into the DPY receiver input. Most values are read straight from the
 * holder's custom info by type id, and the name comes from Holder.Name with null turned into
 * empty. Three option fields are turned from display text into DPY codes through MapOption and the
 * lookup tables below. Operation type goes through OperationTypeOrDefault, so it is never empty on
 * the input. Nothing here changes the tables after they are built.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Core.Services.Dpy.Inputs;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Services.Dpy.Mappers;

public static class HolderMapper
{
    /// <summary>
    /// Translates holder option display strings to the wire values sent on the
    /// DPY request. Values not in the lookup pass through unchanged.
    /// </summary>
    private static readonly Dictionary<string, string> ReceiverTaxpayerTypeValues = new()
    {
        ["Taxpayer"] = "1",
        ["Non-taxpayer"] = "2",
    };

    /// <summary>
    /// Uses the same display-to-code scheme as the taxpayer table, for the contributor type option.
    /// </summary>
    private static readonly Dictionary<string, string> ReceiverContributorTypeValues = new()
    {
        ["Natural Person"] = "1",
        ["Legal Entity"] = "2",
    };

    /// <summary>
    /// The four operation types map to codes 1 to 4. Lookups use the default case-sensitive string
    /// comparer, so "b2b" does not match and passes through as "b2b".
    /// </summary>
    private static readonly Dictionary<string, string> ReceiverOperationTypeValues = new()
    {
        ["B2B"] = "1",
        ["B2C"] = "2",
        ["B2G"] = "3",
        ["B2F"] = "4",
    };

    /// <summary>
    /// The arguments are positional, so their order must match the receiver input's constructor.
    /// Since all are strings, swapping two custom-info reads would still compile but would send one
    /// value in the other's field.
    /// </summary>
    public static Dpy.Inputs.Holder ToInput(Models.Holder holder) => new(
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.CustomerTaxId),
        holder.Name ?? "",
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverTradeName),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverAddress),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverHouseNumber),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverDepartmentCode),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverDepartmentName),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverDistrictCode),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverDistrictName),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverCityCode),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverCityName),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverPhone),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverMobile),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverEmail),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.CustomerCode),
        MapOption(ReceiverTaxpayerTypeValues, holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverTaxpayerType)),
        MapOption(ReceiverContributorTypeValues, holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverContributorType)),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverDocumentType),
        holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverCountryCode),
        OperationTypeOrDefault(holder));

    /// <summary>
    /// The holder's chosen DPY operation type, or "1" (B2B) when none is selected.
    /// </summary>
    private static string OperationTypeOrDefault(Models.Holder holder)
    {
        var mapped = MapOption(ReceiverOperationTypeValues,
            holder.CustomInfo.ValueForTypeId(CustomInfoTypeIds.Dpy.Holder.ReceiverOperationType));
        // Only null or empty falls back to "1". MapOption has already turned a known label into
        // its code and left unknown text as it was: "B2G" gives "3", and no selection gives "1".
        return string.IsNullOrEmpty(mapped) ? "1" /* B2B */ : mapped;
    }

    /// <summary>
    /// Maps a holder option's display string to its DPY wire value. Values not in
    /// the lookup pass through unchanged; missing/blank stays empty.
    /// </summary>
    private static string MapOption(Dictionary<string, string> displayToValue, string displayValue)
    {
        if (string.IsNullOrEmpty(displayValue)) return "";
        // Unknown non-empty text is returned as it is, so a value already stored as a code, such
        // as "2", passes through unchanged instead of being rejected.
        return displayToValue.TryGetValue(displayValue, out var code) ? code : displayValue;
    }
}
