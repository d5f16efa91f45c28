using TelviNix.Mobile;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Tests.Support;
using ProductCodeTable = TelviNix.Mobile.Data.Tables.Live.ProductCodeTable;

namespace TelviNix.Tests.UI;

/// <summary>
/// What the UI jobs start from: the app of <see cref="AppHost"/> with a user of branch 3 signed in
/// who scans with the device's scanner, the rows the jobs scan, an action started on its screen as
/// the home screen starts it, and the records the device keeps.
/// </summary>
public static class ActionScreens
{
    extension(AppHost app)
    {
        /// <summary>The app wired again with a signed-in user of branch 3 (English) and the given device config.</summary>
        public void SignedIn(DeviceConfig config = null)
        {
            app.Reset(config);
            app.Reference(c =>
            {
                c.Insert(new LocationTable { Id = 3, Str = "B3", Name = "Branch 3" });
                c.Insert(new LocaleTable { Id = 1, Name = "en-US", Description = "English" });
            });
            app.Preferences.PreferredScanMethod = "hardware";
            app.SignIn();
        }

        /// <summary>The completed records waiting on the device to be sent.</summary>
        public List<ActionState> QueuedRecords => IoC.Resolve<ActionCache>().Load().ToList();

        /// <summary>Adds a product code of the cylinder type to the live file.</summary>
        public void ProductCode(int id, string name) => app.Live(c =>
        {
            c.InsertOrReplace(new AssetCategoryTable { Id = 1, Name = "Gases" });
            c.InsertOrReplace(new AssetGroupTable { Id = 1, Name = "Cylinders", AssetCategoryId = 1 });
            c.InsertOrReplace(new AssetTypeTable { Id = 1, Name = "Cylinder", AssetGroupId = 1 });
            c.Insert(new ProductCodeTable { Id = id, Name = name, Description = name + " cylinder", AssetTypeId = 1 });
        });

        /// <summary>Adds a known asset to the live file.</summary>
        public void Asset(int id, string tag, int productCodeId, int holderId = 0) =>
            app.Live(c => c.Insert(new AssetTable { Id = id, TrackNum = tag, CrossRef = "SN" + id, ProductCodeId = productCodeId, HolderId = holderId }));

        /// <summary>
        /// Starts an action of the given type as the home screen does once the workflow names it: the
        /// device's action (from the reference file) built from its workflow entry (the views given), on
        /// its first step, as the current action.
        /// </summary>
        public TAction Start<TAction>(int actionId, ActionSubType subType, params MobileViews[] steps) where TAction : BaseAction
        {
            app.Reference(c => c.InsertOrReplace(new ActionTable { Id = actionId, Name = typeof(TAction).Name.Replace("Action", string.Empty) }));
            var mobileAction = IoC.Resolve<LookupRepository>().GetMobileActionById(actionId);
            var config = new ActionConfig { ActionId = actionId, ActionType = typeof(TAction).AssemblyQualifiedName, Steps = steps, SubType = subType };
            var action = (TAction)Activator.CreateInstance(typeof(TAction), mobileAction, config, null, null);
            action.CurrentStep = action.WorkflowSteps.First(action.CanNavigateTo);
            action.Started = DateTime.UtcNow;
            AppData.CurrentAction = action;
            return action;
        }

        /// <summary>The stored record read back into its action, as the sync does before sending it.</summary>
        public static TAction Restore<TAction>(ActionState state) where TAction : BaseAction =>
            (TAction)Activator.CreateInstance(typeof(TAction), state.MobileAction, null, state, null);
    }
}
