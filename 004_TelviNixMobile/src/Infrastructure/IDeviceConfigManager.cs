/*
 * Exposes the current device configuration through one read-only property.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure;

public interface IDeviceConfigManager
{
    DeviceConfig Current { get; }
}
