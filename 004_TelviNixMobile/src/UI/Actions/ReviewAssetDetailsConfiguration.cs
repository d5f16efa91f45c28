/*
 * Settings for reviewing asset details: whether tag, serial number and new tag input are required,
 * and the display values for tag and serial number.
 */
namespace TelviNix.Mobile.UI.Actions
{
    public class ReviewAssetDetailsConfiguration
    {
        public bool IsTagInputRequired { get; set; }

        public string TagDisplayValue { get; set; }

        public bool IsSerialNumberInputRequired { get; set; }

        public string SerialNumberDisplayValue { get; set; }

        public bool RequireNewTag { get; set; }
    }
}
