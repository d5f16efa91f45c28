/*
 * Reads one of two bundled Android assets as text, chosen by the SharedAsset value. It returns an
 * empty string when the asset manager is missing or the value has no case.
 */
using Android.Content.Res;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.UI.Droid.Infrastructure;

public class AndroidAppAssetReader : IAppAssetReader
{
    public string GetAssetAsString(SharedAsset sharedAsset)
    {
        switch (sharedAsset)
        {
            case SharedAsset.PagedJs:
                if (Android.App.Application.Context.Assets != null)
                {
                    // Disposing the reader on return also closes the asset stream it wraps.
                    using (var sr = new StreamReader(Android.App.Application.Context.Assets.Open("paged.polyfill.min.js")))
                    {
                        return sr.ReadToEnd();
                    }
                }

                break;

            case SharedAsset.PagedJsFix:
                if (Android.App.Application.Context.Assets != null)
                {
                    using (var sr = new StreamReader(Android.App.Application.Context.Assets.Open("pagedjs.fix.min.js")))
                    {
                        return sr.ReadToEnd();
                    }
                }
                break;


        }

        return string.Empty;
    }
}
