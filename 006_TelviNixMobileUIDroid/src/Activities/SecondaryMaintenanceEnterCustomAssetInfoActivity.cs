/*
 * Android screen that acts as the adapter its controller drives, showing custom asset info fields
 * and a warning text. OnCreate inflates the layout, builds a field renderer bound to the root
 * layout, and then attaches the controller. Assigning the field list rebuilds the root layout
 * through that renderer, while the warning setter updates the text and its visibility on the UI
 * thread.
 */
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Infrastructure;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    [Activity(WindowSoftInputMode = SoftInput.StateHidden)]
    public class SecondaryMaintenanceEnterCustomAssetInfoActivity : BaseSecondaryWorkflowActivity, ISecondaryMaintenanceEnterCustomAssetInfoAdapter
    {
        CustomAssetInfoFieldRenderer _customAssetInfoFieldRenderer;

        LinearLayout _rootLayout;
        /// <summary>
        /// Looked up lazily and cached, so it must first be read after SetContentView, or
        /// FindViewById finds nothing.
        /// </summary>
        protected LinearLayout RootLayout => _rootLayout ?? (_rootLayout = FindViewById<LinearLayout>(Resource.Id.CustomAssetInfoFields_RootLayout));

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.Activity_SecondaryMaintenanceEnterCustomAssetInfo);

            if (_customAssetInfoFieldRenderer == null)
            {
                _customAssetInfoFieldRenderer = new CustomAssetInfoFieldRenderer(this, RootLayout);
            }

            // Runs last, so the layout and renderer already exist when the controller is attached.
            BaseController<ISecondaryMaintenanceEnterCustomAssetInfoAdapter, SecondaryMaintenanceEnterCustomAssetInfoController>.Create(this);
        }

        public IEnumerable<CustomAssetInfoField> CustomAssetInfoFields
        {
            set
            {
                // Clearing first makes each assignment replace the shown fields instead of
                // appending; an empty sequence leaves the layout empty.
                RootLayout.RemoveAllViews();

                foreach (var customAssetInfoField in value)
                {
                    _customAssetInfoFieldRenderer.Render(customAssetInfoField);
                }
            }
        }

        public string WarningMessage
        {
            get => FindViewById<TextView>(Resource.Id.CustomAssetInfo_WarningText).Text;
            // The setter is marshalled to the UI thread, but the getter reads the view directly on
            // the calling thread.
            set => RunOnUiThread(() =>
            {
                var textView = FindViewById<TextView>(Resource.Id.CustomAssetInfo_WarningText);
                textView.Text = value;
                textView.SetVisibility(value.HasValue());
            });
        }
    }
}
