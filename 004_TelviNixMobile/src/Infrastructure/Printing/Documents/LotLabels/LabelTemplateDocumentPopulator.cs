/*
 * Turns a label template string into printable markup by plain text replacement. Values from a
 * LotLabelValues are formatted into a dictionary keyed by brace-delimited tag text. The keys cover
 * labelled variants, a label counter, two plus-joined QR payloads, descriptions wrapped onto two
 * lines, and one key per non-empty custom fill field. Every key found in the template is replaced,
 * and any custom-record tag still left is then removed. Dates use the device's label date format
 * and fall back to the short date if that format is rejected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ServiceStack;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using static TelviNix.Mobile.Extensions.DateTimeExtensions;

namespace TelviNix.Mobile.Infrastructure.Printing.Documents.LotLabels
{
    public class LabelTemplateDocumentPopulator
    {
        /// <summary>
        /// Placeholders are matched literally, braces included, against the template text.
        /// </summary>
        private const string LotQrCode = "{LotQRCode}";
        private const string AssetFamilyQrCode = "{AssetFamilyQRCode}";
        private const string ProductCodeDescriptionLine1 = "{ProductCodeDescriptionLine1}";
        private const string ProductCodeDescriptionLine2 = "{ProductCodeDescriptionLine2}";
        private const string AssetFamilyDescriptionLine1 = "{AssetFamilyDescriptionLine1}";
        private const string AssetFamilyDescriptionLine2 = "{AssetFamilyDescriptionLine2}";
        private const string LotNumber = "{LotNumber}";
        private const string LotNumberWithLabel = "{LotNumberWithLabel}";
        private const string ProductionDate = "{ProductionDate}";
        private const string ProductionDateWithLabel = "{ProductionDateWithLabel}";
        private const string ExpirationDate = "{ExpirationDate}";
        private const string ExpirationDateWithLabel = "{ExpirationDateWithLabel}";
        private const string ProductCodeName = "{ProductCodeName}";
        private const string LocationStr = "{Location}";
        private const string Counter = "{Counter}";
        private const string VolumeWithLabel = "{VolumeWithLabel}";
        private const string RackWithLabel = "{RackWithLabel}";
        private const string SerialNumber = "{SerialNumber}";
        private const string UserName = "{UserName}";
        private const int MaxCharactersPerLine = 20;
        /// <summary>
        /// Both fields are resolved once when the populator is created, so this instance never sees
        /// a later config change.
        /// </summary>
        private readonly DeviceConfig deviceConfig = IoC.Resolve<DeviceConfigManager>().Current;
        private readonly IEventTracker eventTracker = IoC.Resolve<IEventTracker>();

        public string PopulateLotLabelTemplate(LotLabelTemplate template, LotLabelValues labelValues)
        {
            return PopulateValues(BuildDictionary(labelValues), template);
        }

        private Dictionary<string, string> BuildDictionary(LotLabelValues labelValues)
        {
            var dict = new Dictionary<string, string>();

            var productCodeDescriptionLines = BuildTwoLinesFromDescription(labelValues.ProductDescription);
            // The QR payload uses this rejoined text, not the wrapped lines.
            var productCodeDescription = string.Join(' ', productCodeDescriptionLines);

            var lotNumberWithLabel = $"{LocalizableStrings.Lot}: {labelValues.LotNumber}";
            // Math.Round on decimal uses banker's rounding: 2.345 becomes 2.34, while 2.355
            // becomes 2.36.
            var volumeWithLabel = $"{LocalizableStrings.VolumeAbbreviation}: "
                + $"{Math.Round(labelValues.Volume, 2)} {labelValues.VolumeUnitOfMeasure}";
            var productionDateWithLabel = $"{LocalizableStrings.ProductionAbbreviation}: " + GetDateString(labelValues.ProductionDate);
            var expirationDateWithLabel = $"{LocalizableStrings.ExpirationAbbreviation}: " + GetExpirationDateFrom(labelValues);
            // Label number and total are formatted in the current culture and put into the
            // localized counter pattern.
            var counter = string.Format(
                LocalizableStrings.X0OfX1,
                labelValues.LabelNumber.ToCultureString(),
                labelValues.TotalLabelQuantity.ToCultureString());

            // The lot QR payload is description, lot, volume, production date and expiration date,
            // in that order, each separated by '+'.
            var lotInfo = productCodeDescription +
                          "+" + lotNumberWithLabel +
                          "+" + volumeWithLabel +
                          "+" + productionDateWithLabel +
                          "+" + expirationDateWithLabel;

            var assetFamilyDescriptionLines = BuildTwoLinesFromDescription(labelValues.AssetFamilyDescription);
            // Lines are rejoined with a space, as for the product description; with no
            // description the result is empty.
            var assetFamilyDescription = string.Join(' ', assetFamilyDescriptionLines);
            // Same as the lot payload, but without volume.
            var assetFamilyInfo = assetFamilyDescription +
                                  "+" + lotNumberWithLabel +
                                  "+" + productionDateWithLabel +
                                  "+" + expirationDateWithLabel;

            // The rack tag always has a value; with no rack name it is just the localized label
            // and a colon.
            var rackWithLabel = $"{LocalizableStrings.LabelRack}: " + (labelValues.RackName.HasValue() ? labelValues.RackName : string.Empty);

            // Dictionary.Add throws on a duplicate key, so each fixed tag may be added only once.
            dict.Add(LotQrCode, lotInfo);
            dict.Add(AssetFamilyQrCode, assetFamilyInfo);
            // For an empty description FirstOrDefault gives null, and string.Replace with a null
            // value removes the tag from the text.
            dict.Add(ProductCodeDescriptionLine1, productCodeDescriptionLines.FirstOrDefault());
            dict.Add(ProductCodeDescriptionLine2,
                productCodeDescriptionLines.Count > 1 ? productCodeDescriptionLines.LastOrDefault() : string.Empty);
            dict.Add(AssetFamilyDescriptionLine1, assetFamilyDescriptionLines.FirstOrDefault());
            dict.Add(AssetFamilyDescriptionLine2,
                assetFamilyDescriptionLines.Count > 1 ? assetFamilyDescriptionLines.LastOrDefault() : string.Empty);
            dict.Add(LotNumberWithLabel, lotNumberWithLabel);
            dict.Add(VolumeWithLabel, volumeWithLabel);
            dict.Add(ProductionDateWithLabel, productionDateWithLabel);
            dict.Add(ExpirationDateWithLabel, expirationDateWithLabel);
            dict.Add(Counter, counter);
            dict.Add(RackWithLabel, rackWithLabel);
            dict.Add(ProductCodeName, labelValues.ProductCodeName);
            dict.Add(ProductionDate, GetDateString(labelValues.ProductionDate));
            dict.Add(ExpirationDate, GetExpirationDateFrom(labelValues));
            dict.Add(LotNumber, labelValues.LotNumber);
            dict.Add(LocationStr, labelValues.LocationStr);
            dict.Add(SerialNumber, labelValues.SerialNumber);
            dict.Add(UserName, labelValues.FillByUserName);

            // Only fields with a value get a tag, and empty ones are left for the final cleanup.
            // Keys are formatted invariantly, so key 3 gives {CustomRecordData|3}.
            foreach (var data in labelValues.CustomFillData
                         .Where(data => data.Value.HasValue()))
            {
                dict.Add("{CustomRecordData|" +
                         $"{data.Key.ToInvariantString()}" +
                         "}", data.Value);
            }

            return dict;
        }

        private static string PopulateValues(Dictionary<string, string> mappedValues, LotLabelTemplate template)
        {
            var populatedTemplateText = template.TemplateText;

            // The Where filter runs lazily, so each Contains check sees the text as already partly
            // replaced.
            foreach (var kvp in mappedValues.Where(kvp => populatedTemplateText.Contains(kvp.Key)))
            {
                populatedTemplateText = populatedTemplateText.Replace(kvp.Key, kvp.Value);
            }

            // Removes custom-record tags that had no matching non-empty value.
            return populatedTemplateText.ReplaceCustomRecordDataTagsWithEmptyStrings();
        }

        /// <summary>
        /// An expiration date later than the small-date maximum prints as the localized
        /// not-applicable text instead of a date.
        /// </summary>
        private static readonly DateTime MaxDateTime = MaxSmallDateTime;
        private string GetExpirationDateFrom(LotLabelValues labelValues) => labelValues.ExpirationDate <= MaxDateTime
            ? GetDateString(labelValues.ExpirationDate)
            : LocalizableStrings.NotApplicable;

        private static IList<string> BuildTwoLinesFromDescription(string description)
        {
            var lines = new List<string>();
            if (description.IsEmpty())
            {
                return lines;
            }

            var words = description.Split(' ');

            var line1 = string.Empty;
            var line2 = string.Empty;

            var filledFirstLine = false;

            foreach (var word in words)
            {
                // Even when line1 is empty this adds a leading space, so a word fits only if
                // line1.Length + 1 + word.Length < 20. Example: "Sodium Chloride Solution 0.9%"
                // gives "Sodium Chloride" (15) and "Solution 0.9%".
                var lineWithWord = $"{line1} {word}";

                if (lineWithWord.Length < MaxCharactersPerLine && !filledFirstLine)
                {
                    line1 += string.IsNullOrEmpty(line1) ? word : " " + word;
                }
                else
                {
                    filledFirstLine = true;
                    line2 += string.IsNullOrEmpty(line2) ? word : " " + word;
                }
            }

            lines.Add(line1);

            if (!string.IsNullOrEmpty(line2))
            {
                lines.Add(line2);
            }

            return lines;
        }

        private string GetDateString(DateTime dateTime)
        {
            // An unset format falls back to "d", the culture's short date pattern.
            var formatString = deviceConfig.LabelDateFormat.HasValue() ? deviceConfig.LabelDateFormat : "d";
            try
            {
                return dateTime.ToString(formatString);
            }
            catch (FormatException e)
            {
                // The rejected format string is reported with the exception, and the label still
                // prints using the short date.
                var info = new Dictionary<string, string>
                {
                    { "formatString", formatString }
                };

                eventTracker.TrackException(e, info);
                return dateTime.ToShortDateString();
            }
        }
    }
}
