/*
 * Supplies the minimum date for custom asset key fields: the device configuration's value when
 * set, otherwise a fixed fallback.
 */
using System;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core
{
    public class CustomAssetInfoMinimumDate : ICustomAssetInfoMinimumDate
    {
        private readonly DeviceConfig deviceConfig;
        public static readonly DateTime Fallback = DateTimeExtensions.DefaultMinimumDate;

        public CustomAssetInfoMinimumDate(IDeviceConfigManager deviceConfigManager)
        {
            // The configuration object is taken once here, so Default reads the one held since
            // construction.
            deviceConfig = deviceConfigManager.Current;
        }

        public DateTime Default => deviceConfig.DefaultKeyFieldMinimumDate ?? Fallback;
    }

    public interface ICustomAssetInfoMinimumDate
    {
        DateTime Default { get; }
    }
}
