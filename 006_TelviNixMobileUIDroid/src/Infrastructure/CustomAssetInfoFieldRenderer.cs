using Android.Widget;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    /// <summary>
    /// Renders custom asset info fields as the key field inputs they are: each field becomes a key
    /// field of the same type sharing its Input, so edits reach the custom asset info field.
    /// </summary>
    public class CustomAssetInfoFieldRenderer : KeyFieldRenderer
    {
        public CustomAssetInfoFieldRenderer(BaseActivity activity, LinearLayout layout)
            : base(activity, layout)
        {
        }

        public void Render(CustomAssetInfoField customAssetInfoField)
        {
            Render(new KeyField
            {
                CustomAssetInfoType = customAssetInfoField.CustomAssetInfoType,
                Input = customAssetInfoField.Input
            });
        }
    }
}
