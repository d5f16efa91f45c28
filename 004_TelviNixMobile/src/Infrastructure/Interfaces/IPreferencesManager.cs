using Newtonsoft.Json;
using TelviNix.Mobile.HttpClient;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.User;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Infrastructure.Interfaces
{
    /// <summary>
    /// Values for the "preferred scan method" setting.
    /// </summary>
    public static class PreferredScanMethods
    {
        public const string Camera = "camera";
        public const string Hardware = "hardware";

        /// <summary>
        /// Lists every allowed value, so a new method must be added here too.
        /// </summary>
        public static readonly string[] All = { Camera, Hardware  };
    }

    /// <summary>
    /// static enumeration that help define Font sizese.
    /// </summary>
    public static class FontSizes
    {
        public const string Normal = "normal";
        public const string Large = "large";
        public const string ExtraLarge = "extra_large";

        /// <summary>
        /// Lists every allowed size, so a new size must be added here too.
        /// </summary>
        public static readonly string[] AllSizes = { Normal, Large, ExtraLarge };
    }

    public static class DistanceUnitOfMeasures
    {
        public const string Kilometers = "kilometers";
        public const string Miles = "miles";
        /// <summary>
        /// Lists every allowed unit, so a new unit must be added here too.
        /// </summary>
        public static readonly string[] All = { Kilometers, Miles };
    }
}
