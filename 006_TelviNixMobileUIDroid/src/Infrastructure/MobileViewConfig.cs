/*
 * Pairs an activity type with an action that takes an activity, a view identifier, controller
 * options and an extra argument. Both values are fixed at construction.
 */
using System;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.Droid.Activities;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public class MobileViewConfig
    {
        public MobileViewConfig(Action<BaseActivity, MobileViews, IControllerOptions, object> action, Type type)
        {
            ViewAction = action;
            ActivityType = type;
        }

        public Action<BaseActivity, MobileViews, IControllerOptions, object> ViewAction { get; }
        public Type ActivityType { get; }
    }
}
