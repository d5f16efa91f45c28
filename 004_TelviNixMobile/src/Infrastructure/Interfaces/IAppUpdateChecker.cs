/*
 * Decides from update info whether an app update is required.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Infrastructure.Interfaces;

public interface IAppUpdateChecker
{
    bool IsUpdateRequired(UpdateInfo updateInfo);
}
