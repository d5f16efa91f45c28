using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.UI.Droid.Activities;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Receivers;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
	/// <summary>
	/// Concrete implementation of the notification provider for Android.
	/// </summary>
	public class AndroidNotificationProvider : INotificationProvider
	{
		/// <summary>
		/// The unpushed records notification identifier.
		/// </summary>
		public const Int32 UnpushedRecordsNotificationId = 1000;

		/// <summary>
		/// The records pushed notification identifier.
		/// </summary>
		public const Int32 RecordsPushedNotificationId = 1001;

		/// <summary>
		/// The channel names.
		/// </summary>
		private readonly System.Collections.Generic.Dictionary<int, String> channelNames;

		/// <summary>
		/// Gets the accent color.
		/// </summary>
		/// <value>The accent color.</value>
		private Color AccentColor =>
			Resource.Color.colorAccent.ToAndroidColor();

		/// <summary>
		/// Notifies the specified title.
		/// </summary>
		/// <param name="title">The title.</param>
		/// <param name="message">The message.</param>
		/// <param name="appIconBadgeNumber">The app icon badge number.</param>
		public void Notify(String title, String message, int? appIconBadgeNumber)
		{
			// Config
			Context context = global::Android.App.Application.Context;

			// The channel must exist before the notification is posted, or on platforms with
			// channels it is not shown.
			CreateChannel(context, RecordsPushedNotificationId);

			NotificationCompat.Builder builder = new NotificationCompat.Builder(context, RecordsPushedNotificationId.ToString())
				.SetAutoCancel(true) // Dismiss from the notification panel when clicked
				.SetSmallIcon(Resource.Drawable.notification_icon_mono)
				.SetColor(AccentColor.ToArgb()) // Line up with the AccentColor
				.SetTicker(message)
				.SetContentTitle(title)
				.SetContentText(message);

			// Add intent so that the app will be opened when the user taps the notification body
			SetContentIntentToActivateApp(builder, context, RecordsPushedNotificationId);

			// Add dismiss action
			AddDismissAction(builder, context, RecordsPushedNotificationId);

			// Get an instance of the notification manager.
			NotificationManager notificationManager = (NotificationManager)context.GetSystemService(global::Android.Content.Context.NotificationService);

			// Posting with the same ID replaces any earlier copy of this notification instead of
			// adding another.
			notificationManager.Notify(RecordsPushedNotificationId, builder.Build());
		}

		private void CreateChannel(Context context, int channelId)
		{
			// Channels are skipped on platforms without them; the builder's channel ID is then not
			// used to find a channel.
			if (!AndroidSupportProvider.SupportsNotificationChannels)
			{
				// Channel not supported
				return;
			}

			// Configure the notification channel.
			String channelName = channelNames[channelId];

			// Get an instance of the notification manager.
			NotificationManager notificationManager = (NotificationManager)context.GetSystemService(global::Android.Content.Context.NotificationService);

			// The notification ID doubles as the channel ID, so each notification kind gets its
			// own channel and the builder's channel argument must use the same ToString value.
			NotificationChannel channel = new NotificationChannel(channelId.ToString(), channelName, NotificationImportance.Low);

			notificationManager.CreateNotificationChannel(channel);
		}

		/// <summary>
		/// Dismiss the notification associated with this platform instance.
		/// </summary>
		public void Dismiss()
		{
			// The application context is used so dismissing does not depend on an activity being
			// alive.
			Context context = global::Android.App.Application.Context;

			// Get an instance of the notification manager.
			NotificationManager notificationManager = (NotificationManager)context.GetSystemService(global::Android.Content.Context.NotificationService);

			// Cancelling an ID that is not showing does nothing, so this may be called at any
			// time.
			notificationManager.Cancel(RecordsPushedNotificationId);
		}

		/// <summary>
		/// Notifies the persistent.
		/// </summary>
		/// <param name="title">The title.</param>
		/// <param name="message">The message.</param>
		/// <param name="appIconBadgeNumber">The app icon badge number.</param>
		public void NotifyPersistent(String title, String message, int? appIconBadgeNumber)
		{
			// Config
			Context context = global::Android.App.Application.Context;

			// Creating a channel that already exists is allowed, so this runs on every call.
			CreateChannel(context, UnpushedRecordsNotificationId);

			// The channel ID string must match the one passed to CreateChannel for this
			// notification.
			NotificationCompat.Builder builder = new NotificationCompat.Builder(context, UnpushedRecordsNotificationId.ToString())
				.SetSmallIcon(Resource.Drawable.notification_icon)
				.SetOngoing(true) // Make the notification non-dismissable
				.SetTicker(message)
				.SetContentTitle(title)
				.SetContentText(message);

			// Add intent so that the app will be opened when the user taps the notification body
			SetContentIntentToActivateApp(builder, context, UnpushedRecordsNotificationId);

			// The lights setting only applies on platforms without channels; with channels the
			// channel's settings apply instead.
			AddLights(builder, context);
			AddLargeIcon(builder);

			// Get an instance of the notification manager.
			NotificationManager notificationManager = (NotificationManager)context.GetSystemService(global::Android.Content.Context.NotificationService);

			// Reusing the fixed ID means repeated calls update one ongoing notification, which
			// DismissPersistent removes by the same ID.
			notificationManager.Notify(UnpushedRecordsNotificationId, builder.Build());
		}

		/// <summary>
		/// Dismiss the persistent notification associated with this platform instance.
		/// </summary>
		public void DismissPersistent()
		{
			// The application context is used so this works without an activity.
			Context context = global::Android.App.Application.Context;

			// Get an instance of the notification manager.
			NotificationManager notificationManager = (NotificationManager)context.GetSystemService(global::Android.Content.Context.NotificationService);

			// Ongoing notifications cannot be swiped away, so this cancel is how this notification
			// is removed.
			notificationManager.Cancel(UnpushedRecordsNotificationId);
		}

		/// <summary>
		/// Sets the content intent to activate the app when the notification body is clicked on.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="context">The context.</param>
		/// <param name="notificationId">The notification identifier.</param>
		private void SetContentIntentToActivateApp(NotificationCompat.Builder builder, Context context, int notificationId)
		{
			// Notification intent opens the app as normal
			// See http://developer.android.com/training/notify-user/navigation.html
			Intent intentForAppLaunch = new Intent(context, typeof(SplashActivity));

			// NewTask is required when starting an activity from outside an activity, as from a
			// notification.
			intentForAppLaunch.AddFlags(ActivityFlags.NewTask);
			// MAIN with the LAUNCHER category matches how the launcher starts the app.
			intentForAppLaunch.SetAction("android.intent.action.MAIN");
			intentForAppLaunch.AddCategory("android.intent.category.LAUNCHER");

			// Create a new Android PendingIntent and specify the Activity to assign the Intent to.
			// Intent is then started as the result of calling pendingIntent.Send()
			// Set the intent that will fire when the user taps the notification.
			PendingIntent pendingIntent = PendingIntent.GetActivity(context, 0, intentForAppLaunch, PendingIntentFlags.UpdateCurrent | PendingIntentFlags.Immutable);

			// Both notifications share request code 0 and an equal intent, so UpdateCurrent makes
			// them share one pending intent, and posting one refreshes the other's.
			builder.SetContentIntent(pendingIntent);
		}

		/// <summary>
		/// Adds a dismiss action to the notification
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="context">The context.</param>
		/// <param name="notificationId">The notification identifier.</param>
		private void AddDismissAction(NotificationCompat.Builder builder, Context context, int notificationId)
		{
			// Notification action intent dismisses the notification
			// See http://developer.android.com/training/notify-user/navigation.html#back
			Intent intentForNotificationAction = new Intent(context, typeof(NotificationReceiver));

			// Pass some information to the broadcast receiver: the notification ID
			intentForNotificationAction.PutExtra("notificationId", notificationId);

			// This value must match the action string the receiver checks for.
			intentForNotificationAction.PutExtra("notificationAction", NotificationActions.Dismiss);

			// The extras carry which notification to dismiss; the receiver reads "notificationId"
			// and "notificationAction" under these exact keys.
			PendingIntent pendingIntentForNotificationAction = PendingIntent.GetBroadcast(context, 0, intentForNotificationAction, PendingIntentFlags.Immutable);

			// Because we're sure that we want the receiver of this action to do the right thing,
			// we can make it a background action
			builder.AddAction(Resource.Drawable.ic_cancel, LocalizableStrings.NotificationDismissAction, pendingIntentForNotificationAction);
		}

		/// <summary>
		/// Adds the large icon.
		/// </summary>
		/// <param name="builder">The builder.</param>
		private void AddLargeIcon(NotificationCompat.Builder builder)
		{
			// Get the compound drawable
			Bitmap smallBitmapImage = BitmapFactory.DecodeResource(global::Android.App.Application.Context.Resources, Resource.Drawable.notification_icon_mono);

			// The canvas is twice the small icon's size so a circle of radius Width fits it; for a
			// 24x24 icon this gives a 48x48 bitmap with the circle centred at (24, 24).
			Bitmap largeBitmapImage = Bitmap.CreateBitmap(global::Android.App.Application.Context.Resources.DisplayMetrics, smallBitmapImage.Width * 2, smallBitmapImage.Height * 2, Bitmap.Config.Argb8888);

			// The paint uses AccentColor so the circle matches the small icon tint in Notify.
			Paint colorPaint = new Paint()
			{
				Color = AccentColor,
			};

			// The bitmap from CreateBitmap starts transparent, and clearing it again keeps the
			// corners outside the circle see-through.
			Canvas colorCanvas = new Canvas(largeBitmapImage);
			// The circle centre and radius both use the icon width, so the circle fills the canvas
			// only when the icon is square.
			Int32 height = smallBitmapImage.Width;
			// Half the icon width offsets the small icon so it sits centred inside the doubled
			// canvas; a 24-wide icon is drawn at (12, 12) and ends at 36.
			Int32 margin = (smallBitmapImage.Width / 2);

			colorCanvas.DrawColor(global::Android.Graphics.Color.Transparent);
			// The accent circle is drawn before the icon, so the icon is painted over it rather
			// than hidden beneath it.
			colorCanvas.DrawCircle(height, height, height, colorPaint);
			colorCanvas.DrawBitmap(smallBitmapImage, margin, margin, new Paint()
			{
				Color = global::Android.Graphics.Color.White
			});

			builder.SetLargeIcon(largeBitmapImage);
		}

		/// <summary>
		/// Adds the lights.
		/// </summary>
		/// <param name="builder">The builder.</param>
		/// <param name="context">The context.</param>
		private void AddLights(NotificationCompat.Builder builder, Context context)
		{
			// Set the LED color
			Color accentColor = Resource.Color.colorAccent.ToAndroidColor(context);

			// The LED turns on for 500 ms and off for 2500 ms, one flash every three seconds.
			builder.SetLights((int)accentColor, 500, 2500);
		}

		/// <summary>
		/// Channel names are read from localized strings when the provider is built, so they
		/// reflect the language active at that moment.
		/// </summary>
		public AndroidNotificationProvider()
		{
			// Every ID passed to CreateChannel needs an entry here; a missing one throws
			// KeyNotFoundException on platforms with channels.
			channelNames = new System.Collections.Generic.Dictionary<int, string>
			{
				{ AndroidNotificationProvider.UnpushedRecordsNotificationId, LocalizableStrings.UnpushedRecordsNotificationCategoryName },
				{ AndroidNotificationProvider.RecordsPushedNotificationId, LocalizableStrings.RecordsPushedNotificationCategoryName },
			};
		}
	}
}
