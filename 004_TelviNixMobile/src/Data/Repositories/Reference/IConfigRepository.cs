/*
 * Supplies the stored user details, device config and custom info config.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface IConfigRepository
{
    UserDetails GetUserDetails();
    DeviceConfig GetDeviceConfig();
    CustomInfoConfig GetCustomInfoConfig();
}
