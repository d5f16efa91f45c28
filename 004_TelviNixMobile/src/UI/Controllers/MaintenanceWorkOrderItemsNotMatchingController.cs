/*
 * Controller for a maintenance work order action that pairs an
 * IMaintenanceWorkOrderItemsNotMatchingAdapter with BaseActionController and declares no members
 * of its own, so every behaviour it has comes from the base class. Its constructor takes the
 * adapter and hands it to the base without further setup.
 */
using TelviNix.Mobile.UI.Actions;
using zenmeRel.Core.Extensions;
using TelviNix.Mobile.Core;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.DependencyResolution;
using TelviNix.Mobile.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Core.Specifications.LocationAssigned;
using TelviNix.Mobile.Core.Specifications.EnteredAssetSpecifications;
using TelviNix.Mobile.Data.Repositories;
using TelviNix.Mobile.Core.Specifications.SecondaryWorkflow;
using TelviNix.Mobile.Core.GlobalProperty;
using zenmeRel.Core.Strings;
using Microsoft.Maui.Controls.PlatformConfiguration;
using ServiceStack;
using TelviNix.Mobile.Localization;
using Newtonsoft.Json;
using FuzzySharp;
using static TelviNix.Mobile.UI.Controllers.EquipmentOnboardingController;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// The class passes its own type as the third type argument of its base.
    /// </summary>
    public class MaintenanceWorkOrderItemsNotMatchingController : BaseActionController<
        IMaintenanceWorkOrderItemsNotMatchingAdapter,
        MaintenanceWorkOrderAction,
        MaintenanceWorkOrderItemsNotMatchingController>
    {
        public MaintenanceWorkOrderItemsNotMatchingController(
            IMaintenanceWorkOrderItemsNotMatchingAdapter adapter
        ) : base(adapter)
        {

        }

    }
}
