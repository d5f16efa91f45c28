/*
 * Loads the application configuration from the bundled config.json asset and exposes the API key,
 * Sentry DSN and app key from its Android section.
 */
using System.IO;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidPropertiesReader : BasePropertiesReader
{
    public AndroidPropertiesReader(AppData appData)
        : base(appData)
    {
    }

    /// <summary>
    /// Reads and deserializes the whole asset on each call; if the asset is missing, Assets.Open
    /// throws.
    /// </summary>
    protected override ApplicationConfig ReadAppConfig()
    {
        using (var sr = new StreamReader(Android.App.Application.Context.Assets.Open("config.json")))
        {
            string json = sr.ReadToEnd();
            return json.DeserializeToObject<ApplicationConfig>();
        }
    }

    public override string TelviNixApiKey => Config.Android.TelvinixApiKey;
    public override string SentryDsn => Config.Android.SentryDsn;
    public override string EvsanixAppKey => Config.Android.EvsanixAppKey;
}
