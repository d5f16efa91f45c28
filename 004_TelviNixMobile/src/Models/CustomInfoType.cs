/*
 * Describes a custom value type: its data type, name, date format string, category and the labels
 * shown for boolean values.
 */
using System;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Models
{
    public class CustomInfoType
    {
        public int Id { get; set; }
        public CustomInfoDataTypes DataType { get; set; }
        public string Name { get; set; }
        public string FormatString { get; set; }
        public string BooleanOptionNames { get; set; }
        public CustomInfoTypeCategories Category { get; set; }

        /// <summary>
        /// BooleanOptionNames holds a true label and a false label separated by '#'. For example,
        /// "Yes#No" gives "Yes" for true and "No" for false.
        /// </summary>
        public string GetBooleanDisplayString(bool value)
        {
            if (BooleanOptionNames.DoesNotHaveValue())
            {
                return value.ToString().ToTitleCase();
            }

            var booleanOptionNames = BooleanOptionNames.Split('#');

            // An empty setting, or one that does not split into exactly two parts such as "Yes" or
            // "A#B#C", falls back to the title-cased "True" or "False".
            if (booleanOptionNames.Length != 2)
            {
                return value.ToString().ToTitleCase();
            }

            return value ? booleanOptionNames[0] : booleanOptionNames[1];
        }
    }
}
