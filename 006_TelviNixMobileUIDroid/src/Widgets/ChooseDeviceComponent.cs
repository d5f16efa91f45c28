/*
 * A device picker widget with a tappable primary row and optional secondary and tertiary rows. A
 * controller fills each row through write-only properties and sets ChooseDevice as the tap action.
 * The secondary and tertiary text setters also show or hide the whole row and its top line, so
 * empty text hides that row. Label visibility is set separately by the matching label setters.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets;

public class ChooseDeviceComponent : LinearLayout, IChooseDeviceComponentAdapter
{
    private readonly BaseActivity parent;

    public ChooseDeviceComponent(Context context) : this(context, null)
    {
    }

    public ChooseDeviceComponent(Context context, IAttributeSet attributes) : this(context, attributes, 0)
    {
    }

    public ChooseDeviceComponent(Context context, IAttributeSet attributes, int defStyle) : base(context, attributes, defStyle)
    {
        var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
        inflater.Inflate(Resource.Layout.choose_device_component, this, true);
        parent = context.CastAs<BaseActivity>();
    }

    public Func<Task> ChooseDevice
    {
        set
        {
            // Each assignment adds another handler to the primary row, so setting this twice makes
            // every tap run both actions.
            FindViewById<LinearLayout>(Resource.Id.layoutPrimary).Click += async (sender, args) =>
            {
                await value();
            };
        }
    }

    public string PrimaryLabel
    {
        set => FindViewById<TextView>(Resource.Id.labelPrimary).Text = value;
    }

    public string PrimaryText
    {
        set => FindViewById<TextView>(Resource.Id.txtPrimary).Text = value;
    }

    public string SecondaryLabel
    {
        set => FindViewById<TextView>(Resource.Id.labelSecondary).SetTextAndVisibility(value);
    }

    public string SecondaryText
    {
        set
        {
            // The divider and row appear only when the text passes HasValue. The label's own
            // visibility comes from SecondaryLabel.
            var secondary = value.HasValue();

            FindViewById<View>(Resource.Id.secondaryTopLine).SetVisibility(secondary);
            FindViewById<RelativeLayout>(Resource.Id.layoutSecondary).SetVisibility(secondary);

            FindViewById<TextView>(Resource.Id.txtSecondary).SetTextAndVisibility(value);
        }
    }

    public string TertiaryLabel
    {
        set => FindViewById<TextView>(Resource.Id.labelTertiary).SetTextAndVisibility(value);
    }

    public string TertiaryText
    {
        set
        {
            // Same rule as the secondary row: empty text hides the tertiary row and its divider.
            var tertiary = value.HasValue();

            FindViewById<View>(Resource.Id.tertiaryTopLine).SetVisibility(tertiary);
            FindViewById<RelativeLayout>(Resource.Id.layoutTertiary).SetVisibility(tertiary);

            FindViewById<TextView>(Resource.Id.txtTertiary).SetTextAndVisibility(value);
        }
    }
}
