/*
 * Validates a scanned asset against a physical inventory audit, by tag when one is present and by
 * serial number otherwise. The audit selections come from the action's AuditStatusInfo, which must
 * be a PhysicalInventoryAuditStatusInfo.
 */
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Responses;
using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.UI.Controllers.Services.OnlineAssetLookupStrategies
{
    public class PhysicalInventoryLookupStrategy : IOnlineAssetLookupStrategy
    {
        private readonly PhysicalInventoryService physicalInventoryService;

        public PhysicalInventoryLookupStrategy()
        {
            // Set once here and never changed, so this strategy always requires an online lookup.
            OnlineLookupRequired = true;
            physicalInventoryService = IoC.Resolve<PhysicalInventoryService>();
        }

        public bool OnlineLookupRequired { get; }

        public async Task<ApiResponse<List<AssetSearchResult>>> Execute(Tag tag, string serialNumber, IAction action, bool fetchContainerChildren, bool isShip)
        {
            var physInvAction = action.CastAs<PhysicalInventoryAction>();

            // A null tag or an empty tag value falls through to the serial-number validation with
            // the same selections.
            if (tag != null && tag.Value.HasValue())
            {
                return await physicalInventoryService.ValidateAssetByTag(physInvAction.AuditStatusInfo.CastAs<PhysicalInventoryAuditStatusInfo>().Selections, tag.Value, fetchContainerChildren);
            }

            return await physicalInventoryService.ValidateAssetBySerial(physInvAction.AuditStatusInfo.CastAs<PhysicalInventoryAuditStatusInfo>().Selections, serialNumber, fetchContainerChildren);
        }
    }
}
