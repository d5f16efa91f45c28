/*
 * Builds the rows of the maintenance confirmation summary and hands them to the adapter.
 * InitializeAsync runs the base initialization first. It then adds rows in display order: the
 * asset count, the customer or location, the selected sub-actions, and, when any exist, the assets
 * getting a new product code. A MaintenanceActionDecorator wraps the base Action and supplies the
 * maintenance type, holder, location and product code generation. The adapter receives the
 * finished list in one assignment at the end.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
    public class MaintenanceConfirmationController : BaseActionController<IMaintenanceConfirmationAdapter, PersistedAction, MaintenanceConfirmationController>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly EmptyProductCodeGenerator emptyProductCodeGenerator;
        private readonly IEventTracker eventTracker;
        private readonly MaintenanceActionDecorator maintenanceAction;

        public MaintenanceConfirmationController(IMaintenanceConfirmationAdapter adapter)
            : base(adapter)
        {
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            emptyProductCodeGenerator = IoC.Resolve<EmptyProductCodeGenerator>();
            eventTracker = IoC.Resolve<IEventTracker>();
            // Built from Action in the constructor, so it relies on the base constructor having
            // already set Action.
            maintenanceAction = new MaintenanceActionDecorator(Action);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            // Rows appear in list order, so the location or customer row always comes second,
            // after the asset count.
            var summaryItems = new List<ActionSummaryItem>
            {
                new ActionSummaryItem { LabelText = LocalizableStrings.LabelSummaryNumAssets, AssetCount = Action.AllAssetsCount },
                GetLocationSummaryItem()
            };

            var subActionNames = GetSubActionNames();
            // Header row carries the number of sub-actions; each name then follows as its own row
            // indented one level beneath it.
            summaryItems.Add(new ActionSummaryItem { LabelText = LocalizableStrings.LabelMaintenanceSubActions, SecondaryCount = subActionNames.Count.ToString() });
            summaryItems.AddRange(subActionNames.Select(subActionName => new ActionSummaryItem { LabelText = subActionName, IndentationLevel = 1 }));

            // Called before ReclassificationCounts is read below, so the counts are taken after
            // this code generation has run.
            maintenanceAction.GenerateNewProductCodes();

            // Get number of assets to be reclassified
            var reclassificationCounts = Action.ReclassificationCounts ?? new Dictionary<ProductCode, int>();

            // A null or empty dictionary adds no reclassification rows. For example, {A: 1, B: 3}
            // gives a header of 4, then a singular row for A and a counted row for B.
            if (reclassificationCounts.Any())
            {
                summaryItems.Add(new ActionSummaryItem { LabelText = LocalizableStrings.LabelReclassifyingAssets, SecondaryCount = reclassificationCounts.Sum(kvp => kvp.Value).ToCultureString() });
                summaryItems.AddRange(reclassificationCounts.Select(group => new ActionSummaryItem
                {
                    LabelText = GetReclassificationTextFor(group.Key.Name, group.Value),
                    IndentationLevel = 1
                }));
            }

            Adapter.SummaryData = summaryItems;
        }

        private ActionSummaryItem GetLocationSummaryItem()
        {
            var locationItem = new ActionSummaryItem();

            // Every maintenance type other than AtCustomer shows the location's name rather than
            // the holder's.
            if (maintenanceAction.MaintenanceType == MaintenanceActionType.AtCustomer)
            {
                locationItem.LabelText = LocalizableStrings.LabelCustomer;
                locationItem.ValueText = maintenanceAction.Holder.FullName;
            }
            else
            {
                locationItem.LabelText = LocalizableStrings.LabelLocation;
                locationItem.ValueText = maintenanceAction.Location.Name;
            }

            return locationItem;
        }

        private List<string> GetSubActionNames()
        {
            // Sorted by SortOrder, with Name breaking ties; duplicate names are kept, and the
            // header count includes them.
            return Action
                .SelectedSubActions
                .OrderBy(sa => sa.SortOrder)
                .ThenBy(sa => sa.Name)
                .Select(sa => sa.Name)
                .ToList();
        }

        /// <summary>
        /// A count of exactly 1 uses the singular text with only the name; any other count is
        /// formatted with ToCultureString and placed before the name.
        /// </summary>
        private static string GetReclassificationTextFor(string productCodeName, int count)
        {
            if (count == 1)
                return LocalizableStrings.NewProductCodeForOneAssetX0.FormatUsing(productCodeName);

            return LocalizableStrings.NewProductCodeWithCountX0X1.FormatUsing(count.ToCultureString(), productCodeName);
        }
    }
}
