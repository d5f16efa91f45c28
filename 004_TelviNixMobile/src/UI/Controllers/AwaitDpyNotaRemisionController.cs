/*
 * Drives the screen that previews and submits a remission note to an external app through the
 * intent service, then keeps that app's response on the delivery action. InitializeAsync wires the
 * adapter's generate callback to SendAsync. It fills in any missing numbering inputs on the order,
 * renders the preview, and restores the submitted state from a stored response. SendAsync checks
 * that the app is installed, builds and validates the request, sends it and stores a successful
 * response. The adapter flags CanContinue, IsGenerateEnabled and IsSubmitted carry the screen
 * state between these steps, and ShowError resets them on every failure.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Globalization;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Core.Services.Dpy;
using TelviNix.Mobile.Core.Services.Dpy.Inputs;
using TelviNix.Mobile.Core.Services.Dpy.Mappers;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using DeviceConfig = TelviNix.Mobile.Models.DeviceConfig;
using Holder = TelviNix.Mobile.Core.Services.Dpy.Inputs.Holder;
using LineItem = TelviNix.Mobile.Core.Services.Dpy.Inputs.LineItem;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Run-mode (driver) controller for the dynamic form's "Generar Nota de remisión" action.
    /// Builds the dpy-movil NRE input from the action's Holder/Truck/Order/Location data plus the
    /// driver profile and device config, validates it, sends it to the digital dpy-movil app over
    /// its Android intent contract and stores the response (CDC, QR) on the delivery.
    /// </summary>
    public class AwaitDpyNotaRemisionController : BaseActionController<IAwaitDpyNotaRemisionAdapter, DeliveryAction, AwaitDpyNotaRemisionController>
    {
        /// <summary>Action-data key under which the serialized <see cref="DpyResponse"/> is persisted.</summary>
        public const string DpyResponseActionDataKey = "DpyResponse";

        private readonly IDpyIntentService dpyIntentService = IoC.Resolve<IDpyIntentService>();
        private readonly IPreferencesManager preferences = IoC.Resolve<IPreferencesManager>();
        /// <summary>
        /// Current is read once, when the controller is constructed, so later changes to the device
        /// config are not seen by preview or request building.
        /// </summary>
        private readonly DeviceConfig deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
        private readonly IEventTracker eventTracker = IoC.Resolve<IEventTracker>();
        /// <summary>
        /// Shared by line-item mapping, the driver attribute lookup and the sales-point lookup.
        /// </summary>
        private readonly ICustomInfoRepository customInfoRepository = IoC.Resolve<ICustomInfoRepository>();

        public AwaitDpyNotaRemisionController(IAwaitDpyNotaRemisionAdapter adapter)
            : base(adapter)
        {
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // CanContinue stays false until a successful response exists, so the form can't move
            // on before submission.
            Adapter.OnGenerate = SendAsync;
            Adapter.CanContinue = false;

            // Awaited before PopulatePreview because the preview's printed number reads the
            // delivery counter and sales point that this step may assign.
            await EnsureNumeroComprobanteInputs();
            PopulatePreview();

            // A stored successful response means the note was already sent, so reopening the
            // screen shows its CDC and keeps generation disabled instead of allowing a second
            // send.
            var existingResponse = Action.GetActionData<DpyResponse>(DpyResponseActionDataKey);
            if (existingResponse != null && existingResponse.IsSuccess)
            {
                Adapter.Subtitle = LocalizableStrings.DpyMovilAlreadySubmitted;
                Adapter.Instructions = FormatCdc(existingResponse.CodigoControl);
                Adapter.IsGenerateEnabled = false;
                Adapter.CanContinue = true;
                Adapter.IsSubmitted = true;
            }
            else
            {
                Adapter.Subtitle = LocalizableStrings.DpyMovilReviewAndSend;
                Adapter.Instructions = string.Empty;
                Adapter.IsGenerateEnabled = true;
                Adapter.IsSubmitted = false;
            }
        }

        private async Task SendAsync()
        {
            // The flags are cleared up front. Every early return below goes through ShowError,
            // which re-enables generation, while the success path leaves generation disabled.
            Adapter.CanContinue = false;
            Adapter.IsGenerateEnabled = false;
            Adapter.IsSubmitted = false;

            // Checked before any request is built, so a missing app fails fast without touching
            // the order data.
            if (!dpyIntentService.IsDpyMovilInstalled())
            {
                ShowError(LocalizableStrings.DpyMovilNotInstalled);
                return;
            }

            Adapter.Subtitle = LocalizableStrings.DpyMovilSending;
            Adapter.Instructions = string.Empty;

            DpyResponse response;
            try
            {
                // Built inside the try so that exceptions from mappers or the validator are
                // tracked and shown like send failures.
                var (request, validation) = BuildRequest();
                if (!validation.IsValid)
                {
                    // Validation failures are wrapped and tracked as an exception, and the user
                    // sees the validation summary listing the missing fields.
                    eventTracker.TrackException(new DpyValidationException(validation), null);
                    ShowError(LocalizableStrings.DpyMovilMissingRequiredFields.FormatUsing(validation.Summary()));
                    return;
                }

                // Request is non-null here because BuildRequest returns null only when validation
                // fails.
                response = await dpyIntentService.SendNreAsync(request);
            }
            catch (Exception exception)
            {
                eventTracker.TrackException(exception, null);
                ShowError(LocalizableStrings.DpyMovilFailedToRespond.FormatUsing(exception.Message));
                return;
            }

            if (!response.IsSuccess)
            {
                // The app's own result description is shown when present; otherwise a generic
                // unknown-error text is shown.
                ShowError(response.DescripcionResultado.HasValue() ? response.DescripcionResultado : LocalizableStrings.DpyMovilUnknownError);
                return;
            }

            // Persisted before the screen flips to submitted, so InitializeAsync can restore this
            // state if the screen is reopened.
            StoreResponse(response);

            Adapter.Subtitle = LocalizableStrings.DpyMovilAlreadySubmitted;
            Adapter.Instructions = FormatCdc(response.CodigoControl);
            Adapter.CanContinue = true;
            Adapter.IsSubmitted = true;
        }

        /// <summary>
        /// Maps the same inputs as BuildRequest but never fails. Each blank value is rendered as
        /// the missing marker so the driver can see what is absent before sending.
        /// </summary>
        private void PopulatePreview()
        {
            var deviceConfigInput = DeviceConfigMapper.ToInput(deviceConfig);
            var holder = HolderMapper.ToInput(Action.Holder);
            var truck = TruckMapper.ToInput(Action.Truck);
            var (driverUser, driverCustomInfo) = GetSessionDriverWithCustomInfo();
            var driver = UserMapper.ToInput(driverUser, driverCustomInfo);
            // Without an order, no line-item mapping is done and the preview shows the missing
            // marker for the list.
            var lineItems = Action.Order != null ? LineItemMapper.ToInputs(Action.GetLineItems(Action.Order), customInfoRepository) : new List<LineItem>();
            // The order input is built only for its InfoInteresFiscal here. The previewed number
            // comes from FormatNumeroComprobante, which names the missing parts.
            var order = OrderMapper.ToInput(Action.Order, BuildNumeroComprobante(), deviceConfig.DefaultInfoInteresFiscal ?? string.Empty, DateTime.Now);

            Adapter.PreviewRucEmpresa = OrMissing(deviceConfigInput.RucEmpresa);
            Adapter.PreviewTimbrado = OrMissing(deviceConfigInput.Timbrado);
            Adapter.PreviewTimbradoStartDate = OrMissing(deviceConfigInput.TimbradoStartDate);
            Adapter.PreviewNumeroComprobante = FormatNumeroComprobante();
            Adapter.PreviewInfoInteresFiscal = OrMissing(order.InfoInteresFiscal);

            Adapter.PreviewReceiverRuc = OrMissing(holder.Ruc);
            Adapter.PreviewReceiverLegalName = OrMissing(holder.LegalName);
            Adapter.PreviewReceiverTradeName = OrMissing(holder.TradeName);
            Adapter.PreviewReceiverAddress = FormatReceiverAddress(holder);
            Adapter.PreviewReceiverLocation = FormatReceiverLocation(holder);

            Adapter.PreviewVehicleType = OrMissing(truck.Type);
            Adapter.PreviewVehicleBrand = OrMissing(truck.Brand);
            Adapter.PreviewLicensePlate = OrMissing(truck.LicensePlate);
            // The carrier name comes from the carrier profile lookup and is not missing-marked
            // like the other fields.
            Adapter.PreviewCarrierName = CarrierProfile.ForKey(truck.Carrier).LegalName;
            Adapter.PreviewCarrierFiscalAddress = OrMissing(truck.FiscalAddress);

            Adapter.PreviewDriverName = OrMissing(driver.FullName);
            Adapter.PreviewDriverCedula = OrMissing(driver.Cedula);

            Adapter.PreviewLineItemsSummary = FormatLineItems(lineItems);
        }

        /// <summary>
        /// Recomputes every input at send time rather than reusing the preview, so it reflects the
        /// current session and order. The request is null exactly when validation is not valid.
        /// </summary>
        private (DpyRequest? Request, ValidationResult Validation) BuildRequest()
        {
            var deviceConfigInput = DeviceConfigMapper.ToInput(deviceConfig);
            var holder = HolderMapper.ToInput(Action.Holder);
            var truck = TruckMapper.ToInput(Action.Truck);
            var (driverUser, driverCustomInfo) = GetSessionDriverWithCustomInfo();
            var driver = UserMapper.ToInput(driverUser, driverCustomInfo);
            // A null order yields an empty line-item list, and the validator decides whether that
            // is acceptable.
            var lineItems = LineItemMapper.ToInputs(Action.Order != null ? Action.GetLineItems(Action.Order) : Enumerable.Empty<OrderLineItem>(), customInfoRepository);
            var order = OrderMapper.ToInput(Action.Order, BuildNumeroComprobante(), deviceConfig.DefaultInfoInteresFiscal ?? string.Empty, DateTime.Now);

            var validation = DpyRequestValidator.Validate(deviceConfigInput, order, holder, truck, driver, lineItems);
            if (!validation.IsValid)
            {
                return (null, validation);
            }

            var request = DpyRequestFactory.Build(deviceConfigInput, order, holder, truck, driver, lineItems);
            return (request, validation);
        }

        /// <summary>
        /// The session driver ("Conductor") User bound with that user's profile custom info — the
        /// NRE driver attributes. The session <see cref="AuthenticationSession"/> carries the user's
        /// id and name, not the driver attributes that live in the user's custom info. A
        /// <see cref="User"/> without custom info when no session (or driver id) is available.
        /// </summary>
        private (User Driver, IEnumerable<CustomInfo> CustomInfo) GetSessionDriverWithCustomInfo()
        {
            // A null session yields a driver with id 0 and empty names.
            var session = preferences.AuthenticationSession;
            var driver = new User
            {
                TId = session?.UserId ?? 0,
                FirstName = session?.FirstName ?? string.Empty,
                LastName = session?.LastName ?? string.Empty
            };
            // Without a session or user id there is nothing to look up, so only the name-only user
            // is returned.
            if (session == null || driver.TId == 0)
            {
                return (driver, Enumerable.Empty<CustomInfo>());
            }

            // Driver profile custom-info type ids.
            var customInfo = customInfoRepository.GetByItemIdAndTypeIds(driver.TId, new[] { CustomInfoTypeIds.Dpy.User.DriverId, CustomInfoTypeIds.Dpy.User.DriverAddress, CustomInfoTypeIds.Dpy.User.DriverName });
            return (driver, customInfo);
        }

        /// <summary>
        /// Ensure the NRE printed-number inputs exist: the delivery counter is assigned and the
        /// sales-point code comes from the inventory location's custom info, falling back to the
        /// truck's.
        /// </summary>
        private async Task EnsureNumeroComprobanteInputs()
        {
            // Without an order there is nothing to number, and the preview will list every part as
            // missing.
            if (Action.Order == null)
            {
                return;
            }

            // Assigned only when absent, so reopening the screen keeps the same counter instead of
            // taking a new one.
            if (!Action.Order.DeliveryCounter.HasValue)
            {
                await Action.Order.SetPodDeliveryCounter();
            }

            if (!Action.Order.SalesPointIdentifier.HasValue())
            {
                // The inventory location takes precedence. The truck is used only when the session
                // has no inventory location.
                var location = preferences.AuthenticationSession?.InventoryLocation ?? preferences.AuthenticationSession?.Truck;
                if (location != null)
                {
                    // Takes the first matching entry. When none exists the identifier is set to
                    // null and stays missing.
                    var salesPointCustomInfo = customInfoRepository.GetByItemIdAndTypeId(location.TId, CustomInfo.KnownTypes.SalesPointIdentifier).FirstOrDefault();
                    Action.Order.SalesPointIdentifier = salesPointCustomInfo?.Value;
                }
            }
        }

        /// <summary>
        /// Shared by the request and preview formatting so both use the same parts. Null parts
        /// become empty strings.
        /// </summary>
        private (string Establishment, string SalesPoint, string Counter) NumeroComprobanteParts()
        {
            return (
                deviceConfig.EstablishmentCode ?? string.Empty,
                Action.Order?.SalesPointIdentifier ?? string.Empty,
                Action.Order?.DeliveryCounterFormatted ?? string.Empty);
        }

        /// <summary>
        /// For example, parts "001", "002", "0000045" give "001-002-0000045". If any part is empty
        /// the result is empty, leaving the validator to reject the request.
        /// </summary>
        private string BuildNumeroComprobante()
        {
            var (establishment, salesPoint, counter) = NumeroComprobanteParts();
            if (string.IsNullOrEmpty(establishment) || string.IsNullOrEmpty(salesPoint) || string.IsNullOrEmpty(counter))
            {
                return string.Empty;
            }

            return $"{establishment}-{salesPoint}-{counter}";
        }

        /// <summary>
        /// For example, with no establishment code and no counter, this gives the missing marker
        /// followed by the localized establishment-code and delivery-counter labels, joined by a
        /// comma.
        /// </summary>
        private string FormatNumeroComprobante()
        {
            var (establishment, salesPoint, counter) = NumeroComprobanteParts();
            var missing = new List<string>();
            if (string.IsNullOrEmpty(establishment))
            {
                missing.Add(LocalizableStrings.EstablishmentCode);
            }

            if (string.IsNullOrEmpty(salesPoint))
            {
                missing.Add(LocalizableStrings.SalesPointIdentifier);
            }

            if (string.IsNullOrEmpty(counter))
            {
                missing.Add(LocalizableStrings.DeliveryCounter);
            }

            if (missing.Count > 0)
            {
                return $"{MissingMarker}: {string.Join(", ", missing)}";
            }

            return $"{establishment}-{salesPoint}-{counter}";
        }

        /// <summary>
        /// Null or empty values are returned unchanged. Otherwise the code is split into groups of
        /// four separated by spaces; for example, "0123456789" becomes "0123 4567 89".
        /// </summary>
        private static string FormatCdc(string? cdc)
        {
            return string.IsNullOrEmpty(cdc) ? cdc! : string.Join(" ", cdc.Chunk(4).Select(chunk => new string(chunk)));
        }

        /// <summary>Render <paramref name="value"/>, or the localized missing marker when blank.</summary>
        private static string OrMissing(string? value) => !string.IsNullOrWhiteSpace(value) ? value! : MissingMarker;

        /// <summary>Render a positive numeric credential, or the localized missing marker.</summary>
        private static string OrMissing(long value) => value > 0 ? value.ToString(CultureInfo.InvariantCulture) : MissingMarker;

        /// <summary>Render a positive numeric input, or the localized missing marker.</summary>
        private static string OrMissing(int value) => value > 0 ? value.ToString(CultureInfo.InvariantCulture) : MissingMarker;

        /// <summary>Full receiver address line ("Av. Siempre Viva #123"), per-part missing-marked.</summary>
        private static string FormatReceiverAddress(Holder h) => $"{OrMissing(h.Address)} #{OrMissing(h.HouseNumber)}";

        /// <summary>Receiver localidad line ("Asunción / Asunción / Asunción"), per-part missing-marked.</summary>
        private static string FormatReceiverLocation(Holder h) =>
            $"{OrMissing(h.DepartmentName)} / {OrMissing(h.DistrictName)} / {OrMissing(h.CityName)}";

        /// <summary>
        /// An empty list renders the missing marker. Each item renders on its own line as id, code,
        /// quantity and unit, such as "1. A1 — 3 (UoM UNI)", with the quantity in invariant
        /// culture.
        /// </summary>
        private static string FormatLineItems(IReadOnlyList<LineItem> items)
        {
            if (items.Count == 0)
            {
                return MissingMarker;
            }

            return string.Join(Environment.NewLine, items.Select(item =>
            {
                var code = OrMissing(item.Code);
                var uom = OrMissing(item.UomCode);
                var quantity = item.Quantity.ToString(CultureInfo.InvariantCulture);
                return $"{item.Id}. {code} — {quantity} (UoM {uom})";
            }));
        }

        /// <summary>
        /// The whole response is saved under the key that InitializeAsync reads back, and its key
        /// fields are copied into dynamic form fields for the rest of the form.
        /// </summary>
        private void StoreResponse(DpyResponse response)
        {
            Action.SetActionData(DpyResponseActionDataKey, response);
            Action.SetDynamicFormFieldAndValue(FormFieldIds.DpyCdc, response.CodigoControl);
            Action.SetDynamicFormFieldAndValue(FormFieldIds.DpyQrUrl, response.Qr);
            Action.SetDynamicFormFieldAndValue(FormFieldIds.DpyNumeroComprobante, response.EffectiveNumeroComprobante);
            Action.SetDynamicFormFieldAndValue(FormFieldIds.DpyTimbrado, response.NumeroTimbrado);
            Action.SetDynamicFormFieldAndValue(FormFieldIds.DpyXmlContent, response.XmlContent);
        }

        /// <summary>
        /// Re-enables generation so the driver can retry, and blocks continuing until a send
        /// succeeds.
        /// </summary>
        private void ShowError(string message)
        {
            Adapter.PlaySound(Sound.OperationFailed);
            Adapter.Subtitle = LocalizableStrings.DpyMovilError;
            Adapter.Instructions = message;
            Adapter.CanContinue = false;
            Adapter.IsGenerateEnabled = true;
            Adapter.IsSubmitted = false;
        }

        /// <summary>
        /// Read once when the class is initialized, so a later language change does not alter the
        /// marker text.
        /// </summary>
        private static readonly string MissingMarker = LocalizableStrings.DpyMovilMissingMarker;
    }
}
