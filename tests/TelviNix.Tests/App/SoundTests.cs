using TelviNix.Mobile.Enums;
using TelviNix.Mobile.UI.Droid;
using TelviNix.Tests.Support;
using Xunit;

namespace TelviNix.Tests.App;

[Collection(AndroidAppCollection.Name)]
public class SoundTests
{
    public SoundTests(AndroidApp app)
    {
    }

    /// <summary>
    /// The started app has a sound loaded for each one the screens and controllers ask for.
    /// </summary>
    [Fact]
    public void EverySoundOfTheAppPlays()
    {
        foreach (var sound in Enum.GetValues<Sound>())
        {
            TelviNixApp.PlaySound(sound);
        }
    }
}
