/*
 * Holds the notification action name "dismiss" as a shared string constant.
 */
using Android.App;
using Android.Content;
using AndroidX.Core.App;
using Microsoft.Maui.ApplicationModel;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public static class NotificationActions
{
    public const string Dismiss = "dismiss";
}
