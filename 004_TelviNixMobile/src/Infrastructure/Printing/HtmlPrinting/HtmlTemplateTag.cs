/*
 * Turns template tag text into tag objects and turns raw values into printable HTML-safe text.
 * TryParse splits the tag into '|' sections and chooses a tag class from the prefix of the first
 * section. The remaining sections set the options (format, wrapping, regex, data type, cultures),
 * which the TextToPrint setter then applies in a fixed order: regex extraction, typed parse and
 * format, then HTML encoding. The getter adds the wrapping format when the text is read. ToString
 * writes the tag's options back out in the same section syntax.
 */
using System.Globalization;
using System.Net;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using EnumExtensions = TelviNix.Mobile.Extensions.EnumExtensions;

namespace TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting;

public class HtmlTemplateTag : TemplateTagBase
{
    public enum DataTypes
    {
        Decimal,
        Int,
        Date
    }

    /// <summary>
    /// Replaces the value whenever typed parsing fails.
    /// </summary>
    private const string defaultValueToDisplayOnParseError = "";
    private string textToPrint;

    public override string TextToPrint
    {
        get
        {
            // Wrapping is applied on read, so the wrapper text is never HTML-encoded. For example,
            // with w:({0}) and a stored value of 5, the result is (5).
            if (textToPrint.HasValue() && WrappingFormatString.HasValue())
            {
                return string.Format(WrappingFormatString, textToPrint);
            }

            return textToPrint;
        }
        set
        {
            if (value.HasValue())
            {
                if (RegexParser.HasValue())
                {
                    // Only the first match is kept. For example, pattern \d+ on "Qty 12 of 30"
                    // gives "12". No match gives an empty string.
                    var match = Regex.Match(value, RegexParser);

                    value = match.Success
                        ? match.Value
                        : string.Empty;
                }

                // Typed formatting needs both FormatString and DataType. A FormatString without d:
                // leaves the text unchanged.
                if (value.HasValue() && FormatString.HasValue())
                {
                    if (DataType != null)
                    {
                        // For example, with pc:de-DE, fc:en-US and f:N2, the value "1.234,5"
                        // parses as 1234.5 and prints as "1,234.50".
                        var parseCulture = ParseStringCulture ?? CultureInfo.CurrentCulture;
                        var formatCulture = FormatStringCulture ?? CultureInfo.CurrentCulture;

                        switch (DataType)
                        {
                            case DataTypes.Decimal:
                                value = decimal.TryParse(value, NumberStyles.Any, parseCulture, out var decimalValue)
                                    ? decimalValue.ToString(FormatString, formatCulture)
                                    : defaultValueToDisplayOnParseError;
                                break;

                            case DataTypes.Int:
                                // With NumberStyles.Any, "12.00" parses as 12, but "12.5" fails
                                // because of its nonzero fraction.
                                value = int.TryParse(value, NumberStyles.Any, parseCulture, out var intValue)
                                    ? intValue.ToString(FormatString, formatCulture)
                                    : defaultValueToDisplayOnParseError;
                                break;

                            case DataTypes.Date:
                                value = DateTime
                                        .TryParse(value, parseCulture, DateTimeStyles.None, out var dateTimeValue)
                                    ? dateTimeValue.ToString(FormatString, formatCulture)
                                    : defaultValueToDisplayOnParseError;
                                break;
                        }
                    }
                }

                // All tags are parsed as UTF-8 so the tag identifiers needs to be spot converted back to regular text
                if (TagType != TemplateTagTypes.ItemIdentifiers)
                {
                    // Encoding runs after formatting, so characters produced by a format string
                    // are escaped as well.
                    value = EncodeForHtmlTemplate(value);
                }
            }

            // A null or empty input is stored as given, skipping all of the steps above.
            textToPrint = value;
        }
    }

    /// <summary>
    /// Encodes HTML first and then the braces and tilde. Doing it the other way round would turn
    /// the '&amp;' of "&amp;#123;" into "&amp;amp;". For example, "{a}" becomes
    /// "&amp;#123;a&amp;#125;".
    /// </summary>
    public static string EncodeForHtmlTemplate(string value)
    {
        if (value.HasValue())
        {
            value = WebUtility.HtmlEncode(value);

            //put curly brackets back to what we need
            value = value.Replace("{", "&#123;");
            value = value.Replace("}", "&#125;");

            value = value.Replace("~", "&#126;");
        }

        return value;
    }

    /// <summary>
    /// Composite format with a {0} placeholder that wraps the stored text when it is read.
    /// </summary>
    public string WrappingFormatString { get; set; }
    public IFormatProvider ParseStringCulture { get; set; }
    public IFormatProvider FormatStringCulture { get; set; }
    /// <summary>
    /// Pattern whose first match replaces the incoming value before any formatting.
    /// </summary>
    public string RegexParser { get; set; }
    /// <summary>
    /// Null disables typed parsing, so FormatString is ignored.
    /// </summary>
    public DataTypes? DataType { get; set; }

    /// <summary>
    /// Returns false for closing tags (those starting with "/"), for an empty tag, for an unknown
    /// type name, for malformed suffixes, and for an invalid d: option.
    /// </summary>
    public static bool TryParse(string tagString, out HtmlTemplateTag tag)
    {
        tag = null;

        if (tagString.HasValue())
        {
            tagString = BaseHtmlTemplatePopulator.RemoveTagCode(tagString);

            if (tagString.StartsWith("/"))
            {
                return false;
            }

            // For example, "Total|f:N2| " becomes ["Total", "f:N2"]. Sections that are empty after
            // trimming are dropped.
            var tagSectionList = tagString.Split('|').Select(tagSection => tagSection.Trim()).Where(tagSection => tagSection.HasValue()).ToList();

            if (tagSectionList.Count == 0)
            {
                return false;
            }

            var tagTypeDef = tagSectionList[0];

            // Only the text before the first '-' has to name a TemplateTagTypes member. The
            // StartsWith checks below then pick the subclass.
            if (EnumExtensions.TryParseEnum<TemplateTagTypes>(tagTypeDef.Split('-')[0], out var tagType))
            {
                if (tagTypeDef.StartsWith(TemplateTagTypes.CustomInfo.ToString()))
                {
                    var customInfoTagParts = tagTypeDef.Split('-');

                    // CustomInfo-{key}-{fieldtype}
                    if (customInfoTagParts.Length != 3 || !int.TryParse(customInfoTagParts[2], out var customInfoFieldType)
                                                       || !customInfoTagParts[1].HasValue())
                    {
                        return false;
                    }

                    tag = new CustomInfoHtmlTemplateTag(customInfoTagParts[1], customInfoFieldType);
                }
                else if (tagTypeDef.StartsWith(TemplateTagTypes.DynamicFormField.ToString()))
                {
                    var dynamicFieldTagParts = tagTypeDef.Split('-');

                    // DynamicFormField-{fieldId}
                    if (dynamicFieldTagParts.Length != 2 || !int.TryParse(dynamicFieldTagParts[1], out var dynFieldId))
                    {
                        return false;
                    }

                    tag = new DynamicFormFieldHtmlTemplateTag(dynFieldId);
                }
                else if (tagTypeDef.StartsWith(TemplateTagTypes.DeliveredAssetsByProductCode.ToString()) ||
                         tagTypeDef.StartsWith(TemplateTagTypes.ReturnedAssetsByProductCode.ToString()))
                {
                    // "DeliveredAssetsByProductCode-3" gives index 3. A suffix that is not a
                    // single integer fails the parse.
                    if (tagTypeDef.Contains('-'))
                    {
                        var tagTypeParts = tagTypeDef.Split('-');

                        if (tagTypeParts.Length == 2 && int.TryParse(tagTypeParts[1], out var index))
                        {
                            tag = new AssetsByProductCodeTag(index)
                            {
                                TagType = tagTypeDef.StartsWith(TemplateTagTypes.DeliveredAssetsByProductCode.ToString())
                                    ? TemplateTagTypes.DeliveredAssetsByProductCode
                                    : TemplateTagTypes.ReturnedAssetsByProductCode
                            };
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        tag = new AssetsByProductCodeTag()
                        {
                            TagType = tagTypeDef.StartsWith(TemplateTagTypes.DeliveredAssetsByProductCode.ToString())
                                ? TemplateTagTypes.DeliveredAssetsByProductCode
                                : TemplateTagTypes.ReturnedAssetsByProductCode
                        };
                    }
                }
                else if (countTagsWithOwnerFilter.Any(c => tagTypeDef.StartsWith(c + "-Owner-")))
                {
                    var totalByOwnerProductCodeTagParts = tagTypeDef.Split('-');

                    // {countTag}-Owner-{ownerFlagId}
                    if (totalByOwnerProductCodeTagParts.Length != 3 ||
                        !int.TryParse(totalByOwnerProductCodeTagParts[2], out var ownerFlagId) ||
                        !Enum.TryParse(totalByOwnerProductCodeTagParts[0], out TemplateTagTypes totalTagType))
                    {
                        return false;
                    }

                    tag = new TotalByOwnerFlagTag(totalTagType, ownerFlagId);
                }
                else
                {
                    // Any text after the first '-' is ignored for a plain tag.
                    tag = new HtmlTemplateTag
                    {
                        TagType = tagType
                    };
                }

                if (tagSectionList.Count > 1)
                {
                    // Prefixes are case-insensitive, and unknown sections are skipped. A repeated
                    // prefix overwrites the earlier one. "fc:" and "pc:" don't collide with "f:"
                    // because the second character differs.
                    for (var index = 1; index < tagSectionList.Count; index++)
                    {
                        var tagSubString = tagSectionList[index].TrimStart();

                        if (tagSubString.StartsWith("f:", true, CultureInfo.InvariantCulture))
                        {
                            tag.FormatString = tagSubString.Substring(2);
                        }

                        if (tagSubString.StartsWith("w:", true, CultureInfo.InvariantCulture))
                        {
                            tag.WrappingFormatString = tagSubString.Substring(2);
                        }

                        if (tagSubString.StartsWith("r:", true, CultureInfo.InvariantCulture))
                        {
                            tag.RegexParser = tagSubString.Substring(2);
                        }

                        if (tagSubString.StartsWith("d:", true, CultureInfo.InvariantCulture))
                        {
                            if (EnumExtensions.TryParseEnum<DataTypes>(tagSubString.Substring(2), out var parsedDataType))
                            {
                                tag.DataType = parsedDataType;
                            }
                            else
                            {
                                return false;
                            }
                        }

                        if (tagSubString.StartsWith("pc:", true, CultureInfo.InvariantCulture))
                        {
                            // CreateSpecificCulture throws, rather than returning false, for a
                            // culture name it doesn't recognise.
                            tag.ParseStringCulture = CultureInfo.CreateSpecificCulture(tagSubString.Substring(3));
                        }

                        if (tagSubString.StartsWith("fc:", true, CultureInfo.InvariantCulture))
                        {
                            tag.FormatStringCulture = CultureInfo.CreateSpecificCulture(tagSubString.Substring(3));
                        }
                    }
                }

                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Options are written in a fixed order (f, fc, pc, w, r, d) whatever their order in the source
    /// tag. Cultures appear by name, for example "de-DE".
    /// </summary>
    public override string ToString()
    {
        var str = "{" + TagType.ToString();

        if (FormatString.HasValue())
        {
            str += $"|f:{FormatString}";
        }

        if (FormatStringCulture != null)
        {
            str += $"|fc:{FormatStringCulture}";
        }

        if (ParseStringCulture != null)
        {
            str += $"|pc:{ParseStringCulture}";
        }

        if (WrappingFormatString.HasValue())
        {
            str += $"|w:{WrappingFormatString}";
        }

        if (RegexParser.HasValue())
        {
            str += $"|r:{RegexParser}";
        }

        if (DataType != null)
        {
            str += $"|d:{DataType}";
        }

        str += "}";

        return str;
    }

    /// <summary>
    /// Count tag types that accept a "-Owner-{id}" suffix in TryParse.
    /// </summary>
    private static readonly List<TemplateTagTypes> countTagsWithOwnerFilter = new()
    {
        TemplateTagTypes.TotalDeliveredAssetCount,
        TemplateTagTypes.TotalReturnedAssetCount,
        TemplateTagTypes.TotalDeliveredUniqueAssetCount,
        TemplateTagTypes.TotalReturnedUniqueAssetCount,
        TemplateTagTypes.DnsItemCount,
        TemplateTagTypes.RnsItemCount
    };
}
