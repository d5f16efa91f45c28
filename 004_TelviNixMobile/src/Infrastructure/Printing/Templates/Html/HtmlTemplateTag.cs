/*
 * Parses template tag text into tag objects and turns raw values into text ready for insertion
 * into HTML templates. TryParse splits the tag on '|' and reads the type from the first section,
 * choosing a subclass for custom info, form field, product code and owner-filtered count tags. The
 * remaining sections set options: f: format, w: wrapper, r: regex, d: data type, pc: parse culture
 * and fc: format culture. Setting TextToPrint applies the regex, the typed formatting and HTML
 * encoding in that order. Reading it applies the wrapper.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.Templates.Thermal;

namespace TelviNix.Mobile.Infrastructure.Printing.Templates.Html
{
  public class HtmlTemplateTag : TemplateTagBase
  {
    /// <summary>
    /// These count types also accept a "-Owner-&lt;id&gt;" suffix, which produces a
    /// TotalByOwnerFlagTag.
    /// </summary>
    private static readonly List<TemplateTagTypes> countTagsWithOwnerFilter = new List<TemplateTagTypes>
    {
      TemplateTagTypes.TotalDeliveredAssetCount,
      TemplateTagTypes.TotalReturnedAssetCount,
      TemplateTagTypes.TotalDeliveredUniqueAssetCount,
      TemplateTagTypes.TotalReturnedUniqueAssetCount,
      TemplateTagTypes.DnsItemCount,
      TemplateTagTypes.RnsItemCount
    };

    /// <summary>
    /// A value that fails typed parsing becomes empty, so nothing is printed rather than the raw
    /// input.
    /// </summary>
    private const String defaultValueToDisplayOnParseError = "";
    private String textToPrint;

    public override String TextToPrint
    {
      get
      {
        // The wrapper is applied on read, after encoding, so markup inside w: reaches the HTML
        // unescaped. For example, "<b>{0}</b>" around "1,234.50" gives "<b>1,234.50</b>".
        if (textToPrint.HasValue() && WrappingFormatString.HasValue())
          return String.Format(WrappingFormatString, textToPrint);

        return textToPrint;
      }
      set
      {
        // Null or empty values skip every step and are stored as they are.
        if (value.HasValue() )
        {
          if (RegexParser.HasValue() )
          {
            var m = Regex.Match(value, RegexParser);
            // Only the first regex match is kept, and no match empties the value.
            value = m.Success ? m.Value : String.Empty;
          }

          // Typed formatting runs only when both FormatString and DataType are set. With one
          // missing, this setter leaves the value unformatted. For example, "1234.5" with
          // d:Decimal, f:N2 and pc/fc en-US becomes "1,234.50".
          if (value.HasValue() && FormatString.HasValue() )
          {
            if (DataType.HasValue )
            {
              var parseCulture = ParseStringCulture ?? CultureInfo.CurrentCulture;
              var formatCulture = FormatStringCulture ?? CultureInfo.CurrentCulture;

              switch (DataType)
              {
                case DataTypes.Decimal:
                {
                  value = Decimal.TryParse(value, NumberStyles.Any, parseCulture, out var parsedValue)
                            ? parsedValue.ToString(FormatString, formatCulture)
                            : defaultValueToDisplayOnParseError;
                  break;
                }
                case DataTypes.Int:
                {
                  value = Int32.TryParse(value, NumberStyles.Any, parseCulture, out var parsedValue)
                            ? parsedValue.ToString(FormatString, formatCulture)
                            : defaultValueToDisplayOnParseError;
                  break;
                }
                case DataTypes.Date:
                {
                  value = DateTime.TryParse(value, parseCulture, DateTimeStyles.None, out var parsedValue)
                            ? parsedValue.ToString(FormatString, formatCulture)
                            : defaultValueToDisplayOnParseError;
                  break;
                }
              }
            }
          }

          // Item identifier tags skip encoding, so their values are inserted into the HTML as they
          // are.
          if (TagType != TemplateTagTypes.ItemIdentifiers && TagType != TemplateTagTypes.FullItemIdentifiers)
            value = EncodeForHtmlTemplate(value);
        }

        textToPrint = value;
      }
    }
    
    public static String EncodeForHtmlTemplate(String value)
    {
      if (value.HasValue())
      {
        // HTML encoding must come first. Otherwise the '&' of the numeric entities added below
        // would itself be encoded. For example, "a{b}" becomes "a&#123;b&#125;".
        value = WebUtility.HtmlEncode(value);

        //Need to escape tags for our dump-and-fill code
        value = value.Replace("{", "&#123;");
        value = value.Replace("}", "&#125;");
        value = value.Replace("~", "&#126;");
      }

      return value;
    }
    
    public String WrappingFormatString { get; set; }
    public IFormatProvider ParseStringCulture { get; set; }
    public IFormatProvider FormatStringCulture { get; set; }
    public String RegexParser { get; set; }
    public DataTypes? DataType { get; set; }

    public enum DataTypes
    {
      Decimal,
      Int,
      Date
    }

    public static Boolean TryParse(String tagString, out HtmlTemplateTag tag)
    {
      tag = null;

      if (!tagString.HasValue())
        return false;

      tagString = HtmlTemplatePopulator.RemoveTagCode(tagString);

      // This would be a closing tag
      if (tagString.StartsWith("/"))
        return false;

      // Sections are trimmed and empty ones dropped. A literal '|' inside any option value
      // therefore splits it into separate sections.
      var tagSections = tagString.Split(new[] { '|' }).Select(tagSection => tagSection.Trim()).Where(tagSection => tagSection.HasValue()).ToList();

      // No parsable sections - can't proceed
      if (tagSections.Count == 0)
        return false;

      var tagTypeDef = tagSections[0];

      // Only the text before the first '-' must name a TemplateTagTypes member. The full
      // definition then picks the subclass. For other types, anything after '-' is ignored.
      if (EnumExtensions.TryParseEnum<TemplateTagTypes>(tagTypeDef.Split(new[] { '-' })[0], out var tagType))
      {
        if (tagTypeDef.StartsWith(TemplateTagTypes.CustomInfo.ToString()))
        {
          var splits = tagTypeDef.Split(new [] {'-'});

          // The form must be CustomInfo-<name>-<int> with exactly three parts, so
          // "CustomInfo-Color-7" gives the name "Color" and id 7. A name containing '-' fails.
          if (splits.Length != 3 || !Int32.TryParse(splits[2], out var customInfoTypeId) || !splits[1].HasValue() )
            return false;
          
          tag = new CustomInfoHtmlTemplateTag(splits[1], customInfoTypeId);
        }
        else if (tagTypeDef.StartsWith(TemplateTagTypes.DynamicFormField.ToString()))
        {
          var splits = tagTypeDef.Split(new [] {'-'});

          // The form must be DynamicFormField-<int>, exactly two parts.
          if (splits.Length != 2 || !Int32.TryParse(splits[1], out var formFieldId))
            return false;
          
          tag = new DynamicFormFieldHtmlTemplateTag(formFieldId);
        }
        else if (tagTypeDef.StartsWith(TemplateTagTypes.DeliveredAssetsByProductCode.ToString()) || tagTypeDef.StartsWith(TemplateTagTypes.ReturnedAssetsByProductCode.ToString()))
        {
          // The CSO id suffix is optional. Without it the tag is built with null. With it, a
          // suffix that is not a single integer fails the parse.
          if (tagTypeDef.Contains('-'))
          {
            //this has a specified CSO ID
            var splits = tagTypeDef.Split(new [] {'-'});

            if (splits.Length == 2 && Int32.TryParse(splits[1], out var specifiedCsoId))
            {
              tag = new AssetsByProductCodeTag(specifiedCsoId)
              {
                TagType = tagTypeDef.StartsWith(TemplateTagTypes.DeliveredAssetsByProductCode.ToString()) ? TemplateTagTypes.DeliveredAssetsByProductCode : TemplateTagTypes.ReturnedAssetsByProductCode
              };
            }
            else
              return false;
          }
          else
          {
            tag = new AssetsByProductCodeTag(null)
            {
              TagType = tagTypeDef.StartsWith(TemplateTagTypes.DeliveredAssetsByProductCode.ToString()) ? TemplateTagTypes.DeliveredAssetsByProductCode : TemplateTagTypes.ReturnedAssetsByProductCode
            };
          }
        }
        else if (countTagsWithOwnerFilter.Any(c => tagTypeDef.StartsWith(c.ToString() + "-Owner-")))
        {
          var splits = tagTypeDef.Split(new[] { '-' });

          // For example, "TotalDeliveredAssetCount-Owner-3" splits into three parts and yields
          // owner flag 3 for that type.
          if (splits.Length != 3 || !Int32.TryParse(splits[2], out var ownerFlagId) || !Enum.TryParse(splits[0], out TemplateTagTypes tagTypeForTotalByOwnerFlagTag))
            return false;

          tag = new TotalByOwnerFlagTag(tagTypeForTotalByOwnerFlagTag, ownerFlagId);
        }
        else
        {
          tag = new HtmlTemplateTag
          {
            TagType = tagType
          };
        }

        if (tagSections.Count > 1)
        {
          for (var i = 1; i < tagSections.Count; i++)
          {
            // Each section is checked against every prefix, case-insensitively. A repeated option
            // overwrites the earlier one, and an unknown prefix is ignored.
            var tagSection = tagSections[i].TrimStart();

            // Check for format tag
            if (tagSection.StartsWith("f:", true, CultureInfo.InvariantCulture))
            {
              tag.FormatString = tagSection.Substring(2);
            }

            if (tagSection.StartsWith("w:", true, CultureInfo.InvariantCulture))
            {
              tag.WrappingFormatString = tagSection.Substring(2);
            }

            if (tagSection.StartsWith("r:", true, CultureInfo.InvariantCulture)) //Regex parsing
            {
              tag.RegexParser = tagSection.Substring(2);
            }

            if (tagSection.StartsWith("d:", true, CultureInfo.InvariantCulture))
            {
              // An unrecognised data type fails the whole parse.
              if (tagSection.Substring(2).TryParseEnum<DataTypes>(out var dataType))
                tag.DataType = dataType;
              else
                return false; //Unparsable data type
            }

            if (tagSection.StartsWith("pc:", true, CultureInfo.InvariantCulture))
              tag.ParseStringCulture = CultureInfo.CreateSpecificCulture(tagSection.Substring(3));

            if (tagSection.StartsWith("fc:", true, CultureInfo.InvariantCulture))
              tag.FormatStringCulture = CultureInfo.CreateSpecificCulture(tagSection.Substring(3));
          }
        }

        return true;
      }

      return false;
    }

    public override String ToString()
    {
      // Rebuilds the tag text from the type and whichever options are set, in a fixed order that
      // can differ from the order of the source sections.
      var builder = "{" + this.TagType;

      if (FormatString.HasValue())
        builder += "|f:" + this.FormatString;

      if (this.FormatStringCulture != null)
        builder += $"|fc:{this.FormatStringCulture}";

      if (this.ParseStringCulture != null)
        builder += $"|pc:{this.ParseStringCulture}";

      if (this.WrappingFormatString.HasValue())
        builder += "|w:" + this.WrappingFormatString;

      if (this.RegexParser.HasValue())
        builder += "|r:" + this.RegexParser;

      if (this.DataType.HasValue)
        builder += $"|d:{this.DataType}";

      builder += "}";

      return builder;
    }
  }

  /// <summary>
  /// Holds the owner flag id parsed from a "-Owner-&lt;id&gt;" suffix. ToString adds the id as an
  /// ow: section.
  /// </summary>
  public class TotalByOwnerFlagTag : HtmlTemplateTag
  {
    public Int32 OwnerFlagId { get; }
    public TotalByOwnerFlagTag(TemplateTagTypes tagType, Int32 ownerFlagId)
    {
      this.TagType = tagType;
      this.OwnerFlagId = ownerFlagId;
    }

    public override String ToString()
    {
      return $"{base.ToString()}|ow:{OwnerFlagId}";
    }
  }
}
