/*
 * Provides a base for persisted actions with an asset-entry step, deciding whether the user may
 * continue by checking how many items were entered against optional scan limits.
 */
using System;
using System.Threading.Tasks;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.Extensions;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions;

public abstract class BaseAnalyzeAction : PersistedAction, IEnterAssetsAction
{
    public abstract EnterAssetsOptions EnterAssetsOptions { get; }

    protected BaseAnalyzeAction(Models.MobileAction action, ActionConfig config, ActionState state, IGeolocationService geolocationService) : base(action, config, state, geolocationService)
    {
    }

    public bool DoesNotRequireAssets => false;

    public virtual IEnumerable<(string, Func<IActionAdapter, EnterAssetsComponentController, Task>)> AdditionalMenuItems => null;
    
    public bool CanContinueFromEnterAssets
    {
        get
        {
            if (DoesNotRequireAssets)
            {
                return true;
            }

            // When options or limits are absent, the range falls back to 0 through int.MaxValue
            // and effectively stops restricting the count.
            var min = EnterAssetsOptions?.ScanOptions?.MinEntryQuantity ?? 0;
            var max = EnterAssetsOptions?.ScanOptions?.MaxEntryQuantity ?? int.MaxValue;

            // Both conditions must hold: with limits 2 and 5, three entered items pass, but no
            // entered items fail whatever the limits.
            return HasEnteredItems && AllEnteredItems.Count().IsBetween(min, max);
        }
    }
}
