/*
 * Checks the six DPY inputs and collects every problem instead of stopping at the first. Validate
 * passes one shared list through six per-input methods. Each method adds a MissingField holding a
 * localized field label and a label naming where the value can be fixed. Apart from the single
 * entry for an empty item list, entries are added only by Require, RequireDateFormat and the three
 * RequirePositive overloads. Inputs that pass have non-blank required text, a positive stamp
 * number, positive quantities and unit codes, and a stamp start date in the same dd/MM/yyyy
 * HH:mm:ss layout the factory writes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using TelviNix.Mobile.Core.Services.Dpy.Inputs;
using static TelviNix.Mobile.Extensions.StringExtensions;
using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Core.Services.Dpy;

/// <summary>
/// Validates the six inputs before any DPY request is built.
/// Each method checks its own input — no cross-input assumptions.
/// </summary>
public static class DpyRequestValidator
{
    /// <summary>
    /// The order of the calls fixes the order of entries in the result: config, order, receiver,
    /// truck, driver, then line items, each in the order its checks are written. When no check
    /// fails, the result is built from an empty list.
    /// </summary>
    public static ValidationResult Validate(
        DeviceConfig config,
        Order order,
        Holder receiver,
        Truck truck,
        Driver driver,
        IReadOnlyList<LineItem> lineItems)
    {
        var missing = new List<MissingField>();
        ValidateConfig(config, missing);
        ValidateOrder(order, missing);
        ValidateReceiver(receiver, missing);
        ValidateTruck(truck, missing);
        ValidateDriver(driver, missing);
        ValidateLineItems(lineItems, missing);
        return new ValidationResult(missing);
    }

    // ---- Device config ----------------------------------------------------

    private static void ValidateConfig(DeviceConfig c, List<MissingField> missing)
    {
        Require(missing, DpyMovilFieldCompanyTaxId, c.RucEmpresa, DpyMovilSourceCompanySettings);
        RequirePositive(missing, DpyMovilFieldStampNumber, c.Timbrado, DpyMovilSourceCompanySettings);
        Require(missing, DpyMovilFieldStampStartDate, c.TimbradoStartDate, DpyMovilSourceCompanySettings);
        // This runs after Require on the same value. A blank start date is reported once by
        // Require and skipped here. A non-blank one that fails the exact parse, for example one
        // without the seconds part, adds an entry for the same field whose source text names the
        // expected layout.
        RequireDateFormat(missing, DpyMovilFieldStampStartDate, c.TimbradoStartDate,
            DpyMovilSourceCompanySettings + " (expected format dd/MM/yyyy HH:mm:ss)");
    }

    // ---- Order ------------------------------------------------------------

    private static void ValidateOrder(Order o, List<MissingField> missing)
    {
        // Only the document number and the fiscal interest text are required from the order. The
        // emission time and dispatch reason, which the factory also uses, are not checked here.
        Require(missing, DpyMovilFieldDocumentNumber, o.NumeroComprobante, DpyMovilSourceOrder);
        Require(missing, DpyMovilFieldFiscalInterestInfo, o.InfoInteresFiscal, DpyMovilSourceOrder);
    }

    // ---- Receiver ---------------------------------------------------------

    private static void ValidateReceiver(Holder h, List<MissingField> missing)
    {
        // Fifteen receiver fields are required. Phone, mobile, email, customer code and operation
        // type are mapped by the factory but not checked here, so they can reach the request
        // blank.
        Require(missing, DpyMovilFieldReceiverTaxId, h.Ruc, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverLegalName, h.LegalName, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverTradeName, h.TradeName, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverAddress, h.Address, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverHouseNumber, h.HouseNumber, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverDepartmentCode, h.DepartmentCode, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverDepartmentName, h.DepartmentName, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverDistrictCode, h.DistrictCode, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverDistrictName, h.DistrictName, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverCityCode, h.CityCode, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverCityName, h.CityName, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverType, h.TipoReceptor, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverTaxpayerType, h.TipoContribuyenteReceptor, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverDocumentType, h.TipoDocumentoReceptor, DpyMovilSourceCustomer);
        Require(missing, DpyMovilFieldReceiverCountryCode, h.CountryCode, DpyMovilSourceCustomer);
    }

    // ---- Truck ------------------------------------------------------------

    private static void ValidateTruck(Truck t, List<MissingField> missing)
    {
        // The carrier key itself is not checked. Only the truck's type, brand, plate and fiscal
        // address must be non-blank.
        Require(missing, DpyMovilFieldVehicleType, t.Type, DpyMovilSourceTruck);
        Require(missing, DpyMovilFieldVehicleBrand, t.Brand, DpyMovilSourceTruck);
        Require(missing, DpyMovilFieldLicensePlate, t.LicensePlate, DpyMovilSourceTruck);
        Require(missing, DpyMovilFieldCarrierFiscalAddress, t.FiscalAddress, DpyMovilSourceTruck);
    }

    // ---- Driver -----------------------------------------------------------

    private static void ValidateDriver(Driver d, List<MissingField> missing)
    {
        Require(missing, DpyMovilFieldDriverIdCard, d.Cedula, DpyMovilSourceDriver);
        Require(missing, DpyMovilFieldDriverName, d.FullName, DpyMovilSourceDriver);
        Require(missing, DpyMovilFieldDriverAddress, d.Address, DpyMovilSourceDriver);
    }

    // ---- Line items -------------------------------------------------------

    private static void ValidateLineItems(IReadOnlyList<LineItem> items, List<MissingField> missing)
    {
        // An empty list adds one entry for the list as a whole and returns, so no per-item labels
        // are produced.
        if (items.Count == 0)
        {
            missing.Add(new MissingField(DpyMovilFieldLineItems, DpyMovilSourceOrder));
            return;
        }

        for (int i = 0; i < items.Count; i++)
        {
            var item = items[i];
            // Field labels are built from the item's Id, and the source label comes from
            // ProductSource. So an item with a blank code is still reported under its Id, with
            // both a code entry and a source shown as #Id.
            Require(missing, DpyMovilFieldLineItemCodeX0.FormatUsing(item.Id), item.Code, ProductSource(item));
            Require(missing, DpyMovilFieldLineItemDescriptionX0.FormatUsing(item.Id), item.Description, ProductSource(item));
            RequirePositive(missing, DpyMovilFieldLineItemQuantityX0.FormatUsing(item.Id), item.Quantity, ProductSource(item));
            // The RequirePositive overload is picked by the compile-time type of Quantity and
            // UomCode. Zero or a negative value fails, so a unit code of 0 counts as missing.
            RequirePositive(missing, DpyMovilFieldLineItemUomCodeX0.FormatUsing(item.Id), item.UomCode, ProductSource(item));
        }
    }

    /// <summary>
    /// Uses the item's code when HasValue is true for it, and otherwise the Id prefixed with '#'.
    /// So an item with Id 7 and no code is shown as #7.
    /// </summary>
    private static string ProductSource(LineItem item) =>
        DpyMovilSourceProductX0.FormatUsing(item.Code.HasValue() ? item.Code : $"#{item.Id}");

    // ---- Primitives -------------------------------------------------------

    private static void Require(List<MissingField> missing, string field, string? value, string source)
    {
        // Null, empty and whitespace-only values all count as missing, so a single space fails.
        if (string.IsNullOrWhiteSpace(value))
            missing.Add(new MissingField(field, source));
    }

    private static void RequireDateFormat(List<MissingField> missing, string field, string value, string source)
    {
        // Blank values return early because Require has already reported them, which keeps one
        // entry per blank date instead of two.
        if (string.IsNullOrWhiteSpace(value)) return;
        // The parse is exact and uses the invariant culture, matching FormatDate in the factory,
        // so the stored string fits the layout the factory sends unchanged.
        if (!DateTime.TryParseExact(value, "dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture, DateTimeStyles.None, out _))
            missing.Add(new MissingField(field, source));
    }

    /// <summary>
    /// All three overloads share one rule, that the value must be above zero, so 0 and negatives
    /// are both reported. They differ only in the numeric type they accept.
    /// </summary>
    private static void RequirePositive(List<MissingField> missing, string field, long value, string source)
    {
        if (value <= 0)
            missing.Add(new MissingField(field, source));
    }

    private static void RequirePositive(List<MissingField> missing, string field, decimal value, string source)
    {
        if (value <= 0)
            missing.Add(new MissingField(field, source));
    }

    private static void RequirePositive(List<MissingField> missing, string field, int value, string source)
    {
        if (value <= 0)
            missing.Add(new MissingField(field, source));
    }
}
