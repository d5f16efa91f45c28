/*
 * Base for services that call the REST API through ServiceStack clients. Each request helper
 * builds a fresh client from the current server configuration and preferences, wraps the call in a
 * child transaction event, and reports failures to the event tracker. On a WebServiceException it
 * may trigger a logout when the error signals an expired or locked-out user, then rethrows.
 * ExecuteApiAndWrapErrors turns those rethrown exceptions into invalid ApiResponse objects. The
 * remaining protected helpers turn form, tag, reason-code and lot data into request entries.
 */
using System.Globalization;
using System.Net;
using System.Runtime.InteropServices;
using ServiceStack;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.RestApi.Interface.Common;
using TelviNix.RestApi.Interface.Models;
using HttpMethod = System.Net.Http.HttpMethod;
using StringExtensions = TelviNix.Mobile.Extensions.StringExtensions;

namespace TelviNix.Mobile.Core.Services;

public abstract class BaseService
{
    /// <summary>
    /// Used by every request helper to open and finish transaction events and to record exceptions.
    /// </summary>
    private readonly IEventTracker eventTracker;
    /// <summary>
    /// Maps raw server error text into display wording when a caller asks for server errors.
    /// </summary>
    private readonly ITermLookupService termLookupService;
    private readonly ICustomAssetInfoTypeRepository customAssetInfoTypeRepository;

    /// <summary>
    /// Exposed to subclasses; supplies the base URL, user agent, auth token and secret storage.
    /// </summary>
    protected readonly IPreferencesManager PreferencesManager;

    /// <summary>
    /// Read again on each access, so a changed base URL takes effect on the next client built.
    /// </summary>
    protected ServerConfiguration ServerConfig => PreferencesManager.ServerConfig;

    /// <summary>
    /// Dependencies come from the IoC container when the object is constructed, so they must be
    /// registered before any subclass is created.
    /// </summary>
    protected BaseService()
    {
        this.eventTracker = IoC.Resolve<IEventTracker>();
        this.PreferencesManager = IoC.Resolve<IPreferencesManager>();
        this.termLookupService = IoC.Resolve<ITermLookupService>();
        this.customAssetInfoTypeRepository = IoC.Resolve<ICustomAssetInfoTypeRepository>();
    }

    /// <summary>
    /// A new client is built per call, so the token and UI culture read here are always the ones
    /// current at request time. The enum value of requestType is used directly as seconds: a member
    /// whose value is 60 gives a 60-second timeout.
    /// </summary>
    private JsonServiceClient GetServiceStackClient(
        bool useAuthToken,
        RequestType requestType,
        string overrideContentTypeAccept = null)
    {
        var client = new JsonServiceClient(baseUrl: ServerConfig.BaseUrl)
        {
            UserAgent = this.PreferencesManager.UserAgent,
            Timeout = TimeSpan.FromSeconds((int)requestType)
        };

        if (overrideContentTypeAccept.HasValue())
        {
            // The Accept override is applied through a request filter, which runs on each outgoing
            // request of this client.
            client.RequestFilter = req => { req.Accept = overrideContentTypeAccept; };
        }

        if (useAuthToken)
        {
            // Reading the token assumes an authentication session exists whenever useAuthToken is
            // true.
            client.AddHeader("X-Token", this.PreferencesManager.AuthenticationSession.Token);
        }

        client.AddHeader("Accept-Language", Thread.CurrentThread.CurrentUICulture.Name);
        return client;
    }

    /// <summary>
    /// Counterpart built on JsonHttpClient, used for multipart file uploads. The timeout is set on
    /// the underlying HttpClient, and unlike the other builder it adds no Accept-Language header.
    /// </summary>
    private JsonHttpClient GetServiceStackHttpClient(
        bool useAuthToken,
        RequestType requestType,
        string overrideContentTypeAccept = null)
    {
        var client = new JsonHttpClient(baseUrl: this.ServerConfig.BaseUrl);
        var httpClient = client.GetHttpClient();
        httpClient.Timeout = TimeSpan.FromSeconds((int)requestType);
        client.AddHeader("User-agent", this.PreferencesManager.UserAgent);
        if (overrideContentTypeAccept.HasValue())
        {
            // nameof on HttpRequestHeader.Accept yields the header name "Accept".
            client.AddHeader(nameof(System.Net.HttpRequestHeader.Accept), overrideContentTypeAccept);
        }

        if (useAuthToken)
        {
            client.AddHeader("X-Token", this.PreferencesManager.AuthenticationSession.Token);
        }

        return client;
    }

    /// <summary>
    /// Posts a request expecting a typed result. A response whose ResponseStatus carries errors is
    /// still returned, with only its first error tracked; transport-level failures are tracked, may
    /// cause a logout, and are rethrown.
    /// </summary>
    protected async Task<TResult> PostAndThrowIfError<TResult>(
        IReturn<TResult> request,
        bool useAuthToken = true,
        bool shouldLogOutOnAuthFailure = true)
    {
        // Started before the try so the finally block can always close it, including on failure.
        var transactionEvent = eventTracker.StartChildTransactionEvent(CreateTransactionEventName(HttpMethod.Post, request));

        try
        {
            var client = GetServiceStackClient(useAuthToken, RequestType.PostOrDelete);
            var result = await client.PostAsync(request);

            if (result is IHasResponseStatus hasResponseStatus)
            {
                TrackResponseStatusErrors(hasResponseStatus.ResponseStatus);
            }

            return result;
        }
        catch (WebServiceException webEx)
        {
            this.eventTracker.TrackException(webEx);

            if (shouldLogOutOnAuthFailure)
            {
                await LogOutOnAuthFailure(webEx);
            }

            throw;
        }
        finally
        {
            eventTracker.FinishChildTransactionEvent(transactionEvent);
        }
    }

    /// <summary>
    /// Tracks only the first error message; a null status or error list is treated as no error.
    /// </summary>
    private void TrackResponseStatusErrors(ResponseStatus responseStatus)
    {
        var firstError = responseStatus?.Errors?.FirstOrDefault();
        if (firstError is null)
        {
            return;
        }

        this.eventTracker.TrackException(new Exception(firstError.Message));
    }

    /// <summary>
    /// Uploads files along with the request using the longer Files timeout. Each path is opened as
    /// a read stream, and the streams are disposed in the finally block whatever the outcome.
    /// </summary>
    protected async Task<TResult> PostFilesWithRequestAndThrowIfError<TResult>(
        IReturn<TResult> request,
        IEnumerable<string> filePaths,
        bool useAuthToken = true,
        bool shouldLogOutOnAuthFailure = true)
    {
        var transactionEvent = eventTracker.StartChildTransactionEvent(CreateTransactionEventName(HttpMethod.Post, request));
        // Starts empty so the dispose loop in finally has an array to walk even when opening the
        // files throws.
        var uploadFiles = Array.Empty<UploadFile>();

        try
        {
            uploadFiles = filePaths.Select(ConvertToUploadFile).ToArray();

            var client = GetServiceStackHttpClient(useAuthToken, RequestType.Files);

            var result = await client.PostFilesWithRequestAsync<TResult>(request, uploadFiles);
            if (result is IHasResponseStatus hasResponseStatus)
            {
                TrackResponseStatusErrors(hasResponseStatus.ResponseStatus);
            }

            return result;
        }
        catch (WebServiceException webEx)
        {
            this.eventTracker.TrackException(webEx);

            if (shouldLogOutOnAuthFailure)
            {
                await LogOutOnAuthFailure(webEx);
            }

            throw;
        }
        finally
        {
            Array.ForEach(uploadFiles, x => x.Stream.Dispose());
            eventTracker.FinishChildTransactionEvent(transactionEvent);
        }
    }

    /// <summary>
    /// The upload name is the file name without directory, and the MIME type is looked up from its
    /// extension.
    /// </summary>
    private static UploadFile ConvertToUploadFile(string path)
    {
        var fileInfo = new FileInfo(path);
        var stream = fileInfo.OpenRead();
        return new UploadFile(fileInfo.Name, stream, MimeTypes.GetMimeType(fileInfo.Name));
    }

    /// <summary>
    /// Delete variant with no response body; logout on auth failure can be turned off by the
    /// caller.
    /// </summary>
    protected async Task DeleteAndThrowIfError(
        IReturnVoid request,
        bool useAuthToken = true,
        bool shouldLogOutOnAuthFailure = true)
    {
        var transactionEvent = eventTracker.StartChildTransactionEvent(CreateTransactionEventName(HttpMethod.Delete, request));
        try
        {
            var client = GetServiceStackClient(useAuthToken, RequestType.PostOrDelete);
            await client.DeleteAsync(request);
        }
        catch (WebServiceException webEx)
        {
            this.eventTracker.TrackException(webEx);

            if (shouldLogOutOnAuthFailure)
            {
                LogOutOnAuthFailure(webEx);
            }

            throw;
        }
        finally
        {
            eventTracker.FinishChildTransactionEvent(transactionEvent);
        }
    }

    /// <summary>
    /// Unlike the typed post, this overload has no flag to skip the logout check, so every
    /// WebServiceException goes through it.
    /// </summary>
    protected async Task PostAndThrowIfError(IReturnVoid request, bool useAuthToken = true)
    {
        var transactionEvent = eventTracker.StartChildTransactionEvent(CreateTransactionEventName(HttpMethod.Post, request));
        try
        {
            var client = GetServiceStackClient(useAuthToken, RequestType.PostOrDelete);
            await client.PostAsync(request);
        }
        catch (WebServiceException webEx)
        {
            this.eventTracker.TrackException(webEx);
            await LogOutOnAuthFailure(webEx);
            throw;
        }
        finally
        {
            eventTracker.FinishChildTransactionEvent(transactionEvent);
        }
    }

    /// <summary>
    /// Downloads binary data as octet-stream using the Database timeout and reports download
    /// progress through the optional callback. After the download, response headers prefixed with
    /// "Secret-" are stored as secrets.
    /// </summary>
    protected async Task<byte[]> PostDatabaseRequestAndThrowIfError(
        IReturn<byte[]> request,
        bool useAuthToken = true,
        Action<long, long> progressCallback = null)
    {
        var transactionEvent = eventTracker.StartChildTransactionEvent(CreateTransactionEventName(HttpMethod.Post, request));
        try
        {
            var client = GetServiceStackClient(useAuthToken, RequestType.Database, "application/octet-stream");
            // The lambda is always attached, and forwards only when a callback was supplied.
            client.OnDownloadProgress = (done, total) => progressCallback?.Invoke(done, total);

            WebHeaderCollection headers = null;
            // The filter captures the response headers into this local; they stay null if the
            // filter never runs.
            client.ResponseFilter = response => headers = response.Headers;

            var data = await client.PostAsync(request);

            // Runs only after PostAsync completes, so headers already holds the captured values.
            await ProcessSecretsAsync(headers);

            return data;
        }
        catch (WebServiceException webEx)
        {
            this.eventTracker.TrackException(webEx);
            await LogOutOnAuthFailure(webEx);
            throw;
        }
        finally
        {
            eventTracker.FinishChildTransactionEvent(transactionEvent);
        }
    }

    /// <summary>
    /// Stores each header whose name starts with "Secret-" in any letter case, under the name with
    /// that prefix cut off. For example, "secret-Key1: abc" is stored as key "Key1" with value
    /// "abc".
    /// </summary>
    private async Task ProcessSecretsAsync(WebHeaderCollection headers)
    {
        if (headers is null)
        {
            return;
        }

        var secretHeaders = headers.AllKeys.Where(k => k.StartsWithIgnoreCase("Secret-"));
        foreach (var secretKey in secretHeaders)
        {
            var secretValue = headers[secretKey];
            await PreferencesManager.SetSecretAsync(
                secretKey.Substring("Secret-".Length),
                secretValue);
        }
    }

    /// <summary>
    /// GET helper; callers can pass a RequestType to lengthen the timeout, otherwise the Get value
    /// is used.
    /// </summary>
    protected async Task<TResult> GetAndThrowIfError<TResult>(
        IReturn<TResult> request,
        bool useAuthToken = true,
        RequestType? requestType = null)
    {
        var transactionEvent = eventTracker.StartChildTransactionEvent(CreateTransactionEventName(HttpMethod.Get, request));

        try
        {
            var client = GetServiceStackClient(useAuthToken, requestType ?? RequestType.Get);
            var result = await client.GetAsync(request);
            return result;
        }
        catch (WebServiceException webEx)
        {
            this.eventTracker.TrackException(webEx);
            await LogOutOnAuthFailure(webEx);
            throw;
        }
        finally
        {
            eventTracker.FinishChildTransactionEvent(transactionEvent);
        }
    }

    /// <summary>
    /// Runs an API call and converts exceptions into an invalid response instead of throwing. For a
    /// WebServiceException with useServerError true and a non-empty server message, that message is
    /// passed through the term lookup; otherwise the text comes from the HTTP status, so a 404
    /// yields ResponseErrorMessage for status 404.
    /// </summary>
    protected async Task<ApiResponse<T>> ExecuteApiAndWrapErrors<T>(Func<Task<ApiResponse<T>>> func, bool useServerError = false) where T : class
    {
        try
        {
            return await func();
        }
        catch (WebServiceException webEx)
        {
            this.eventTracker.TrackException(webEx);

            return new ApiResponse<T>
            {
                IsInvalid = true,
                ErrorMsg = useServerError && webEx.ErrorMessage.HasValue()
                    ? this.termLookupService.Replace(webEx.ErrorMessage)
                    : new ResponseErrorMessage((StatusCode)webEx.StatusCode).Message,
                ErrorCode = webEx.ErrorCode,
                HasSeverErrorMessage = useServerError && webEx.ErrorMessage.HasValue()
            };
        }
        catch (Exception ex)
        {
            this.eventTracker.TrackException(ex);

            return new ApiResponse<T>
            {
                IsInvalid = true,
                ErrorMsg = ex.Message
            };
        }
    }

    /// <summary>
    /// Non-generic twin of the method above; the same rules apply, except that a non-service
    /// exception yields an invalid response with no error message.
    /// </summary>
    protected async Task<ApiResponse> ExecuteApiAndWrapErrors(Func<Task<ApiResponse>> func, bool useServerError = false)
    {
        try
        {
            return await func();
        }
        catch (WebServiceException webEx)
        {
            this.eventTracker.TrackException(webEx);

            return new ApiResponse
            {
                IsInvalid = true,
                ErrorMsg = useServerError && webEx.ErrorMessage.HasValue()
                    ? this.termLookupService.Replace(webEx.ErrorMessage)
                    : new ResponseErrorMessage((StatusCode)webEx.StatusCode).Message,
                ErrorCode = webEx.ErrorCode,
                HasSeverErrorMessage = useServerError && webEx.ErrorMessage.HasValue()
            };
        }
        catch (Exception ex)
        {
            this.eventTracker.TrackException(ex);

            return new ApiResponse
            {
                IsInvalid = true
            };
        }
    }

    /// <summary>
    /// Logs out only for errors that mark the user as expired or locked out, with expiry checked
    /// first; any other error leaves the session alone. The navigation provider is resolved at call
    /// time.
    /// </summary>
    private static async Task LogOutOnAuthFailure(WebServiceException webEx)
    {
        LoginOptions options = null;
        if (webEx.IndicatesUserExpired())
        {
            options = new LoginOptions
            {
                UserExpired = true
            };
        }
        else if (webEx.IndicatesUserLockedOut())
        {
            options = new LoginOptions
            {
                UserLockedOut = true
            };
        }

        if (options is not null)
        {
            var navigationProvider = IoC.Resolve<INavigationProvider>();
            await navigationProvider.Logout(options);
        }
    }

    /// <summary>
    /// Returns null for a missing tag or one without a value, so callers can send no tag at all.
    /// </summary>
    protected ScannableValue ConvertToTag(Tag tag)
    {
        if (tag is null || tag.Value.DoesNotHaveValue())
        {
            return null;
        }

        return new ScannableValue
        {
            Value = tag.Value,
            EntryMethod = ConvertToEntryMethod(tag.EntryMethod)
        };
    }

    /// <summary>
    /// Any entry method other than Manual or Scanned maps to Unknown.
    /// </summary>
    protected ValueEntryMethod ConvertToEntryMethod(EntryMethod entryMethod)
    {
        return entryMethod switch
        {
            EntryMethod.Manual => ValueEntryMethod.Manual,
            EntryMethod.Scanned => ValueEntryMethod.Scanned,
            _ => ValueEntryMethod.Unknown
        };
    }

    /// <summary>
    /// Builds form entries from the action's dynamic fields in ascending Order. Page copy and
    /// read-only custom asset or info fields are left out, since they carry no user input. Null
    /// field names and suffix labels become empty strings, and a null field set yields null instead
    /// of an empty array.
    /// </summary>
    protected DynamicFormEntry[] GetDynamicFormEntries(BaseAction action)
    {
        var dynamicFormFields = action.State.DynamicFormFields;
        if (dynamicFormFields is null)
        {
            return null;
        }

        return dynamicFormFields.OrderBy(v => v.Value.Order)
            .Where(v => v.Value.FormControlType != DynamicFormControlType.PageCopy &&
                        v.Value.FormControlType.NotIn(
                            DynamicFormControlType.ReadOnlyCustomAssetProperty,
                            DynamicFormControlType.ReadOnlyCustomInfoProperty))
            .Select(v => new DynamicFormEntry
            {
                FieldTId = v.Key,
                FieldInfo = new FormFieldInfo
                {
                    CustomAssetInfoTypeTId = v.Value.CustomAssetInfoTypeId,
                    FieldName = v.Value.FieldName ?? string.Empty,
                    SuffixLabel = v.Value.SuffixLabel ?? string.Empty,
                    IsVersionedCustomAssetInfo = v.Value.IsVersionedCustomAssetInfo
                },
                Value = new DynamicFormValue
                {
                    Text = GetValue(v.Value),
                    Type = v.Value.FormControlType.GetDataType(),
                    UnitOfMeasure = v.Value.UnitOfMeasure.NullOr(uom => new FormFieldUnitOfMeasure { TId = uom.Id })
                }
            }).ToArray();
    }

    /// <summary>
    /// Picks the text sent for a field. A value that parses as a decimal in the current culture and
    /// belongs to a Decimal info type is rewritten in invariant form: under a culture with comma
    /// decimals, "1,5" is sent as "1.5". Set signatures are sent as Base64 of their bytes, unset
    /// ones as empty.
    /// </summary>
    private string GetValue(DynamicFormFieldValue fieldValue)
    {
        if (decimal.TryParse(fieldValue.Value, out var decimalValue))
        {
            // The repository lookup happens only after a successful parse, so non-numeric values
            // skip it.
            var customAssetInfoType = this.customAssetInfoTypeRepository.Get(fieldValue.CustomAssetInfoTypeId);
            if (customAssetInfoType?.DataType == DataType.Decimal)
            {
                return decimalValue.ToString(CultureInfo.InvariantCulture);
            }
        }

        if (fieldValue.FormControlType == DynamicFormControlType.Signature)
        {
            if (fieldValue.HasBeenSet is false)
            {
                return string.Empty;
            }

            // Signature values are stored as JSON holding the raw bytes.
            var signatureData = fieldValue.Value.DeserializeFromPlainJson<SignatureData>();
            return signatureData.Bytes.ToBase64String();
        }

        return fieldValue.Value.ValueOr(string.Empty);
    }

    /// <summary>
    /// Product-code reasons come first, then hard-good reasons. Each entry fills only the key field
    /// for its own kind, with the dictionary key as the product id.
    /// </summary>
    protected List<DifferenceReasonCodeData> MapReasonCodes(
        Dictionary<int, DifferenceReasonCode> productCodeReasonCodes,
        Dictionary<int, DifferenceReasonCode> hardGoodReasonCodes)
    {
        return productCodeReasonCodes.Select(reason => new DifferenceReasonCodeData {
            ProductCodeTId = reason.Key, ReasonCodeTId = reason.Value.Id })
                .Concat(
                    hardGoodReasonCodes.Select(reason => new DifferenceReasonCodeData {
                        HardGoodProductCodeTId = reason.Key, ReasonCodeTId = reason.Value.Id })).ToList();
    }

    /// <summary>
    /// Replaces each not-scanned asset that has matching asset lot quantities with one entry per
    /// lot whose quantity is positive. For example, an asset with lots A=3 and B=0 is dropped and a
    /// single entry for lot A with quantity 3 is added, keeping the asset's geolocation and product
    /// code.
    /// </summary>
    protected IEnumerable<NotScannedAssetEntry> ConsolidateNotScanneds(
        List<ActionLotQuantities> lotQuantities,
        IEnumerable<NotScannedAssetEntry> notScannedAssets)
    {
        // Without any lot data the input is returned unchanged, including entries with zero
        // quantity.
        if (lotQuantities.IsNullOrEmpty())
        {
            return notScannedAssets;
        }

        var lots = new List<NotScannedAssetEntry>();
        foreach (var asset in notScannedAssets)
        {
            var actionLots = lotQuantities.FirstOrDefault(l => l.IsAsset && l.ProductCode.Id == asset.ProductCode.Id)?.LotAssetQuantities;
            if (actionLots.None() is false)
            {
                // Marks the input object so the final filter drops it. This relies on
                // notScannedAssets yielding the same objects each time it is enumerated, and it
                // also changes the caller's object.
                asset.Quantity = -1;
                lots.AddRange(actionLots.Where(lqns => lqns.Quantity > 0).Select(lot => new NotScannedAssetEntry
                    {
                        LotNumber = lot.LotNumber,
                        Quantity = lot.Quantity,
                        Geolocation = asset.Geolocation,
                        ProductCode = asset.ProductCode
                    }
                ));
            }
        }

        // Entries whose quantity was already zero or negative are also dropped here. Union removes
        // duplicates according to the entry type's equality.
        return notScannedAssets.Where(a => a.Quantity > 0).Union(lots);
    }

    /// <summary>
    /// Same consolidation as above for hard goods, matched by hard-good product code id.
    /// </summary>
    protected IEnumerable<HardGoodEntry> ConsolidateHardGoods(
        List<ActionLotQuantities> lotQuantities,
        IEnumerable<HardGoodEntry> hardGoods)
    {
        if (lotQuantities.IsNullOrEmpty())
        {
            return hardGoods;
        }

        var lots = new List<HardGoodEntry>();
        foreach (var hardGood in hardGoods)
        {
            var actionLots = lotQuantities.FirstOrDefault(l => l.IsHardGood && l.HardGoodProductCode.Id == hardGood.HardGoodProductCodeId)?.LotHardGoodQuantities;
            if (actionLots.None() is false)
            {
                // Same marking as for assets; the filter below depends on it.
                hardGood.Quantity = -1;
                lots.AddRange(actionLots.Where(lqh => lqh.Quantity > 0).Select(lot => new HardGoodEntry
                    {
                        LotNumber = lot.LotNumber,
                        Quantity = lot.Quantity,
                        Geolocation = hardGood.Geolocation,
                        HardGoodProductCode = hardGood.HardGoodProductCode
                    }
                ));
            }
        }

        return hardGoods.Where(a => a.Quantity > 0).Union(lots);
    }

    /// <summary>
    /// Names the event from the HTTP verb and request type, so a POST of a request type named
    /// SaveItem becomes "Http-POST-SaveItem".
    /// </summary>
    private string CreateTransactionEventName(HttpMethod httpMethod, object request)
    {
        return $"Http-{httpMethod.Method}-{request.GetType().Name}";
    }
}
