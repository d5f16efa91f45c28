/*
 * File names of the JSON settings documents for update info and feature toggles.
 */
namespace TelviNix.Mobile.Data.Repositories.Reference;

public static class Settings
{
    public const string UpdateInfo = "updateinfo.json";
    public const string FeatureToggles = "featuretoggles.json";
}
