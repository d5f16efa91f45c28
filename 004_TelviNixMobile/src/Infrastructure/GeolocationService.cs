/*
 * Tracks the device's position while the app is in the foreground and keeps the best fix so far,
 * as chosen by the injected selector. The constructor subscribes once to the platform source's
 * LocationChanged event. StartAsync requests permission if needed and listens at best accuracy
 * every second; StopAsync and PauseAsync both stop listening. Start and Stop reset the kept fix to
 * NotSet and Pause does not, so first-update actions run again after a Start but not after a Pause
 * and Resume.
 */
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Devices.Sensors;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure
{
    public class GeolocationService : IGeolocationService
    {
        /// <summary>
        /// Decides which of the kept fix and a newly arrived fix becomes the kept one.
        /// </summary>
        private readonly IGeolocationSelector geolocationSelector;
        /// <summary>
        /// Best fix since the last Start or Stop; NotSet means no fix has arrived yet, and the next
        /// fix then triggers the first-update actions.
        /// </summary>
        private Models.Geolocation lastBest = Models.Geolocation.NotSet;
        private IGeolocation geolocation;
        /// <summary>
        /// Callbacks are never removed, so each one runs again after every reset of the kept fix.
        /// </summary>
        private readonly List<Action<Models.Geolocation>> onFirstUpdateActions;

        public static TimeSpan SampleInterval => TimeSpan.FromSeconds(1);

        public GeolocationService(IGeolocationSelector geolocationSelector, IGeolocation geolocation)
        {
            this.geolocationSelector = geolocationSelector;
            onFirstUpdateActions = new List<Action<Models.Geolocation>>();
            InitGeolocation(geolocation);
        }

        public virtual async Task StartAsync()
        {
            // A running session is left alone, so a second Start neither resets the kept fix nor
            // asks for permission again.
            if (geolocation.IsListeningForeground)
            {
                return;
            }

            lastBest = Models.Geolocation.NotSet;
            try
            {
                // Permission is requested only here; ResumeAsync just checks it and gives up when
                // it is missing.
                if (await HasNotGrantedLocationPermission())
                {
                    var status = await Permissions.RequestAsync<Permissions.LocationWhenInUse>();
                    if (status != PermissionStatus.Granted)
                    {
                        return;
                    }
                }
                // A denied request has already returned above, and platform failures to start are
                // caught below; both leave the service idle without an error.
                await geolocation.StartListeningForegroundAsync(CreateListeningRequest()).ConfigureAwait(false);
            }
            catch (FeatureNotSupportedException)
            {
                //swallow silently
            }
            catch (InvalidOperationException)
            {
                //This can happen if we are already listening or the user doesn't have location services enabled
                //swallow silently in this case
            }
        }

        private GeolocationListeningRequest CreateListeningRequest()
        {
            return new GeolocationListeningRequest(GeolocationAccuracy.Best, SampleInterval);
        }

        public virtual async Task StopAsync()
        {
            // The reset comes before the permission check, so even when stopping is skipped the
            // next fix counts as a first update.
            lastBest = Models.Geolocation.NotSet;
            if (geolocation == null || await HasNotGrantedLocationPermission())
            {
                return;
            }

            if (geolocation.IsListeningForeground)
            {
                geolocation.StopListeningForeground();
            }
        }

        /// <summary>
        /// Stops listening like StopAsync but keeps the kept fix, so GetLast still answers and no
        /// first-update actions fire after resuming.
        /// </summary>
        public async Task PauseAsync()
        {
            if (geolocation == null || await HasNotGrantedLocationPermission())
            {
                return;
            }

            if (geolocation.IsListeningForeground)
            {
                geolocation.StopListeningForeground();
            }
        }

        public async Task ResumeAsync()
        {
            if (await HasNotGrantedLocationPermission())
            {
                return;
            }

            if (!geolocation.IsListeningForeground)
            {
                try
                {
                    await geolocation.StartListeningForegroundAsync(CreateListeningRequest()).ConfigureAwait(false);
                }
                catch (FeatureNotSupportedException)
                {
                    //swallow silently
                }
                catch (InvalidOperationException)
                {
                    //This can happen if we are already listening or the user doesn't have location services enabled
                    //swallow silently in this case
                }
            }
        }

        public void AddOnFirstUpdateAction(Action<Models.Geolocation> onUpdateAction)
        {
            onFirstUpdateActions.Add(onUpdateAction);
        }

        public Models.Geolocation GetLast()
        {
            return lastBest;
        }

        private void InitGeolocation(IGeolocation newGeolocation)
        {
            newGeolocation.LocationChanged += OnLocationChange;
            geolocation = newGeolocation;
        }

        /// <summary>
        /// Runs on each platform LocationChanged event once the fix has been converted to the app's
        /// model.
        /// </summary>
        private void OnLocationChange(object sender, GeolocationLocationChangedEventArgs e)
        {
            var geo = e.Location.ToGeolocation();

            UpdateLastLocation(geo);
        }

        private void UpdateLastLocation(Models.Geolocation updated)
        {
            // Actions receive the raw new fix before the selector has compared it with anything.
            if (lastBest.IsNotSet())
            {
                //for the first one, always trigger on update
                onFirstUpdateActions.Each(action => action.Invoke(updated));
            }
            lastBest = geolocationSelector.Best(lastBest, updated);
        }

        private async Task<bool> HasNotGrantedLocationPermission()
        {
            // An Unknown device type counts as granted without asking the platform, so Stop, Pause
            // and Resume go ahead.
            if (DeviceInfo.DeviceType == DeviceType.Unknown)
            {
                return false;
            }

            var status = await Permissions.CheckStatusAsync<Permissions.LocationWhenInUse>();
            
            return status != PermissionStatus.Granted;
        }
    }
}
