/*
 * Describes a custom asset info field: its data type, format, ordering and the labels shown for
 * boolean values.
 */
using System;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class CustomAssetInfoType
    {
        public int Id { get; set; }
        public DataType DataType { get; set; }
        public string Name { get; set; }
        public string FormatString { get; set; }
        public bool IsCopiedForwardOnNextAsset { get; set; }
        public int? UnitOfMeasureTypeId { get; set; }
        public string BooleanOptionNames { get; set; }
        public int SortOrder { get; set; }

        public string GetBooleanDisplayString(bool value)
        {
            // BooleanOptionNames holds a "true#false" label pair; with no value, the plain bool
            // text is title-cased instead.
            if (BooleanOptionNames.DoesNotHaveValue())
            {
                return value.ToString().ToTitleCase();
            }
            else
            {
                var booleanDisplayTexts = BooleanOptionNames.Split('#');
                // Only exactly two labels are used. For example, "Yes#No" gives "Yes" for true,
                // while "A#B#C" falls back to the title-cased bool text.
                if (booleanDisplayTexts.Length != 2)
                {
                    return value.ToString().ToTitleCase();
                }
                return value
                    ? booleanDisplayTexts[0]
                    : booleanDisplayTexts[1];
            }
        }

        public bool IsDate() => this.DataType.In(DataType.Date, DataType.DateOnly);
    }
}
