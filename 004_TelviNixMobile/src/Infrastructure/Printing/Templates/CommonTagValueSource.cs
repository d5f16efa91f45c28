/*
 * Resolves common thermal-template tags to printed text for an action that supports thermal
 * printing. The constructor keeps the authentication session, builds a map from tag type to value
 * function, and loads the receipt logo for the default location once as base64. TryGetTagValue
 * checks the structural no-output tags first and returns their own TextToPrint, then uses the map;
 * tags in neither give false. The logo and signature resolvers also write image bytes into their
 * tags as a side effect. Failures while reading a dynamic form field are tracked and give empty
 * text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using ServiceStack;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using IReceiptLogoRepository = TelviNix.Mobile.Data.Repositories.Reference.IReceiptLogoRepository;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates
{
    public class CommonTagValueSource<TAction> where TAction : IActionSupportsThermalPrinting
    {
        private readonly IEventTracker eventTracker;
        private readonly AuthenticationSession authenticationSession;

        /// <summary>
        /// Structural tags that are accepted but have no computed value; TryGetTagValue returns
        /// their TextToPrint unchanged.
        /// </summary>
        private readonly List<TemplateTagTypes> supportedTagsWithNoOutput = new List<TemplateTagTypes>
        {
            TemplateTagTypes.Template, TemplateTagTypes.Head, TemplateTagTypes.Foot, TemplateTagTypes.Body, TemplateTagTypes.Font,
            TemplateTagTypes.CodePage, TemplateTagTypes.Items, TemplateTagTypes.AssetItems, TemplateTagTypes.NotScannedAssetItems,
            TemplateTagTypes.UniqueAssetItems, TemplateTagTypes.HardGoodItems, TemplateTagTypes.Literal, TemplateTagTypes.Cr, TemplateTagTypes.SectionHeader,
            TemplateTagTypes.SectionHeaderCr
        };

        /// <summary>
        /// Stays null when the location has no logo or loading it threw; GetLogo then returns null
        /// and sets no image bytes.
        /// </summary>
        private string logoBase64;

        /// <summary>
        /// Built by InitializeTags. The lambdas run at resolve time, so DriverName reads the
        /// session's display name when a tag is printed, not at construction.
        /// </summary>
        private Dictionary<TemplateTagTypes, Func<ITemplateTag, TAction, string>> supportedTags;

        public CommonTagValueSource(IPreferencesManager preferencesManager, IReceiptLogoRepository receiptLogoRepository, IEventTracker eventTracker)
        {
            this.eventTracker = eventTracker;
            // This is assigned before InitializeLogo, which reads the default location from the
            // session.
            authenticationSession = preferencesManager.AuthenticationSession;
            InitializeTags();
            InitializeLogo(receiptLogoRepository);
        }

        private void InitializeTags()
        {
            supportedTags = new Dictionary<TemplateTagTypes, Func<ITemplateTag, TAction, string>>
            {
                { TemplateTagTypes.Space, GetSpace },
                { TemplateTagTypes.CurrentDate, GetCurrentDate },
                { TemplateTagTypes.Logo, GetLogo },
                { TemplateTagTypes.TotalAssetCount, (_, action) => action.AllAssetsCount },
                { TemplateTagTypes.DriverName, (_, _) => authenticationSession.UserDisplayName },
                { TemplateTagTypes.DynamicFormField, (tag, action) => GetDynamicFormFieldValue(tag, action, GetBase64StringFromSignatureData) },
                { TemplateTagTypes.DynamicFormSignatureField, GetDynamicFormSignatureFieldValue },
            };
        }

        public bool SupportsTag(TemplateTagTypes tagType)
        {
            // True for tags in either collection, matching the two branches of TryGetTagValue that
            // report success.
            return supportedTags.ContainsKey(tagType) || supportedTagsWithNoOutput.Contains(tagType);
        }

        public bool TryGetTagValue(ITemplateTag tag, TAction action, out string value)
        {
            value = null;
            if (tag == null)
            {
                return false;
            }
            
            if (supportedTagsWithNoOutput.Contains(tag.TagType))
            {
                value = tag.TextToPrint;
                return true;
            }
           
            if (supportedTags.DoesNotContainKey(tag.TagType))
            {
                return false;
            }
           
            // True here means the tag was handled, so the value can still be null, as with a
            // missing logo.
            value = supportedTags[tag.TagType].NullOr(f => f(tag, action));
            return true;
        }

        private static string GetSpace(ITemplateTag tag, TAction action)
        {
            // A TemplateTag of Size 3 gives three spaces; a size of zero or less, or any other tag
            // type, gives an empty string.
            return tag is TemplateTag templateTag ? templateTag.Size > 0 ? new string(' ', templateTag.Size) : string.Empty : string.Empty;
        }

        private static string GetCurrentDate(ITemplateTag tag, TAction action)
        {
            var now = DateTime.Now;
            // Uses the device's local time and current culture, with the short date and short time
            // joined by one space.
            return now.ToShortDateString() + " " + now.ToShortTimeString();
        }

        private string GetLogo(ITemplateTag tag, TAction action)
        {
            if (tag is LogoTemplateTag logoTag && logoBase64 != null)
            {
                // Fills the logo tag's image bytes as a side effect, only when a logo exists,
                // since FromBase64String throws on null.
                logoTag.ImageBytes = Convert.FromBase64String(logoBase64);
            }

            // The base64 string itself is the tag's text value.
            return logoBase64;
        }

        private static string GetBase64StringFromSignatureData(DynamicFormFieldValue fieldValue)
        {
            // An empty stored value gives null; otherwise the JSON is read as SignatureData and
            // its bytes are encoded as base64.
            if (fieldValue.Value.IsNullOrEmpty())
            {
                return null;
            }
            
            var signatureData = fieldValue.Value.DeserializeFromPlainJson<SignatureData>();
            return Convert.ToBase64String(signatureData.Bytes);
        }

        private string GetDynamicFormSignatureFieldValue(ITemplateTag tag, TAction action)
        {
            if (tag is DynamicFormSignatureFieldTemplateTag dynamicFormSignatureFieldTemplateTag)
            {
                // The raw stored JSON is passed through and deserialized into the tag's image bytes.
                var signatureJson = GetDynamicFormFieldValue(tag, action, fieldValue => fieldValue.Value);
                dynamicFormSignatureFieldTemplateTag.ImageBytes = signatureJson.DeserializeFromPlainJson<SignatureData>()?.Bytes;
            }
            
            // The tag's own TextToPrint is returned whatever happens, because the signature itself
            // travels in ImageBytes.
            return tag.TextToPrint;
        }

        private string GetDynamicFormFieldValue(ITemplateTag templateTag, TAction action, Func<DynamicFormFieldValue, string> transformSignatureField)
        {
            // Tags that are not dynamic-form tags print as an empty string.
            if (templateTag is not IDynamicFormFieldTemplateTag dynamicFormFieldTag)
            {
                return string.Empty;
            }
            
            try
            {
                var fieldValue = action.GetDynamicFormField(dynamicFormFieldTag.FormFieldId);
                // A field the action does not have, or one without a value, prints as an empty
                // string.
                if (fieldValue == null || fieldValue.Value.DoesNotHaveValue())
                {
                    return string.Empty;
                }
                
                // Signature controls go through the caller's transform, so the two tag types can
                // treat the same stored JSON differently; every other control type is formatted
                // for display.
                return fieldValue.FormControlType == DynamicFormControlType.Signature ? transformSignatureField(fieldValue) : FormatDynamicFormValue(fieldValue);
            }
            catch (Exception exception)
            {
                // Errors from the lookup, the transform or the formatting are logged with the
                // field id and not rethrown, so the tag prints empty and resolving continues.
                eventTracker.TrackException(exception, new Dictionary<string, string>
                {
                    { "DynamicFormFieldId", dynamicFormFieldTag.FormFieldId.ToString() }
                });
                return string.Empty;
            }
        }

        private string FormatDynamicFormValue(DynamicFormFieldValue fieldValue)
        {
            switch (fieldValue.FormControlType)
            {
                case DynamicFormControlType.TimeStamp:
                    return UI.ViewModels.TimeStampFormField.FormatValue(fieldValue.Value);
                case DynamicFormControlType.DateEntry:
                case DynamicFormControlType.DateOnly:
                    return FormatDynamicFormDateValue(fieldValue);
                case DynamicFormControlType.Decimal:
                case DynamicFormControlType.CalculatedField:
                    // Null when the value yields no measurement.
                    return fieldValue.ToMeasurement()?.FormattedString;
                case DynamicFormControlType.CheckBox:
                    return UI.ViewModels.CheckBoxFormField.FormatValue(fieldValue.Value);
                case DynamicFormControlType.DropDown:
                case DynamicFormControlType.RadioButton:
                    return fieldValue.DisplayValue;
                default:
                    // Control types without a case print the raw stored value.
                    return fieldValue.Value;
            }
        }

        private string FormatDynamicFormDateValue(DynamicFormFieldValue fieldValue)
        {
            string localForDisplay;
            // Month-year and week-year keypads use their own formatters; every other date field is
            // parsed as an invariant date-time and shown as a full date. LocalValue is the text
            // used for display in each case.
            switch (fieldValue.KeypadAction)
            {
                case KeypadActions.DatepadMonthYear:
                    localForDisplay = UI.ViewModels.MonthYearDateEntryFormField.FormattedValue(fieldValue.Value).LocalValue;
                    break;
                case KeypadActions.DatepadWeekYear:
                    localForDisplay = UI.ViewModels.WeekYearDateEntryFormField.FormattedValue(fieldValue.Value).LocalValue;
                    break;
                default:
                    localForDisplay = UI.ViewModels.FormattedDateString.FromFullDate(fieldValue.Value?.ParseAsInvariantDateTime()).LocalValue;
                    break;
            }
            return localForDisplay;
        }

        private void InitializeLogo(IReceiptLogoRepository receiptLogoRepository)
        {
            // With no default location set, the id falls back to its type's default value.
            var locationId = authenticationSession.DefaultLocationTId ?? default;
            try
            {
                logoBase64 = receiptLogoRepository.GetForLocation(locationId)?.ConvertedLogoBase64;
            }
            catch (Exception exception)
            {
                // A failed load is logged with the location id and leaves logoBase64 null, so
                // construction still succeeds.
                eventTracker.TrackException(exception, new Dictionary<string, string>{{"locationId", locationId.ToString()}});
            }
        }
    }
}
