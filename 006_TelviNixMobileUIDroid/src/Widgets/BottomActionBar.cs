using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.UI.Droid.Extensions;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// The bar at the bottom of an action screen, with one button at each end.
    /// </summary>
    public class BottomActionBar : LinearLayout
    {
        private readonly Dictionary<BottomActionBarSide, Func<Task>> actions = new Dictionary<BottomActionBarSide, Func<Task>>();

        public BottomActionBar(Context context) : this(context, null)
        {
        }

        public BottomActionBar(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.bottom_action_bar, this, true);

            // Wired once; each tap runs the action set last for that side.
            ButtonFor(BottomActionBarSide.Left).Click += async (_, _) => await Run(BottomActionBarSide.Left);
            ButtonFor(BottomActionBarSide.Right).Click += async (_, _) => await Run(BottomActionBarSide.Right);
        }

        private Button ButtonFor(BottomActionBarSide side) =>
            FindViewById<Button>(side == BottomActionBarSide.Left ? Resource.Id.bottom_action_bar_left : Resource.Id.bottom_action_bar_right);

        /// <summary>
        /// Puts an action on one side; a null action hides that side's button.
        /// </summary>
        public void SetAction(BottomActionBarSide side, string text, Func<Task> action)
        {
            actions[side] = action;
            var button = ButtonFor(side);
            button.Text = text;
            button.SetVisibility(action != null);
        }

        public void SetEnabled(BottomActionBarSide side, bool enabled) => ButtonFor(side).Enabled = enabled;

        private async Task Run(BottomActionBarSide side)
        {
            if (actions.TryGetValue(side, out var action) && action != null && ButtonFor(side).Enabled)
            {
                await action();
            }
        }
    }
}
