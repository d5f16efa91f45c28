/*
 * Used by the factory when geolocation is off. Every call completes at once, registered actions
 * are dropped and never run, and GetLast always reports NotSet.
 */
namespace TelviNix.Mobile.Infrastructure
{
    public class NoOpGeolocationService : Interfaces.IGeolocationService
    {
        public Task StartAsync()
        {
            // Task.FromResult(true) serves as an already completed Task.
            return Task.FromResult(true);
        }

        public Task StopAsync()
        {
            return Task.FromResult(true);
        }

        public Task PauseAsync()
        {
            return Task.FromResult(true);
        }

        public Task ResumeAsync()
        {
            return Task.FromResult(true);
        }

        public void AddOnFirstUpdateAction(Action<Models.Geolocation> onUpdateAction)
        {
            
        }

        public Models.Geolocation GetLast()
        {
            return Models.Geolocation.NotSet;
        }
    }
}
