/*
 * Collects custom asset info values for a scanned asset during a maintenance work order. It
 * gathers the custom asset info type ids configured for the sub-action of each selected service
 * product code. It then opens a secondary workflow prefilled with the asset's current values. Each
 * entered value is written both onto the asset and into the action's values to send, together with
 * the default unit of measure for that type. When no types apply, no workflow is shown and true is
 * returned; a null workflow result returns false and writes nothing.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.SecondaryWorkflows;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Core.Processors.AssetEntryProcessors;

public class SetCustomAssetInfoForMaintenanceAssetEntryProcessor : IAssetEntryProcessor
{
	private readonly INavigationProvider navigationProvider;

	private readonly ISubActionCustomAssetInfoTypeRepository subActionCustomAssetInfoTypeRepository;

	private readonly UnitOfMeasureRepository unitOfMeasureRepository;

	private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;

	public RfidScanAcceptance? AcceptRfidScansOverride => RfidScanAcceptance.SingleScanOnly;

	public SetCustomAssetInfoForMaintenanceAssetEntryProcessor()
	{
		navigationProvider = IoC.Resolve<INavigationProvider>();
		subActionCustomAssetInfoTypeRepository = IoC.Resolve<ISubActionCustomAssetInfoTypeRepository>();
		customAssetInfoTypeRepository = IoC.Resolve<CustomAssetInfoTypeRepository>();
		unitOfMeasureRepository = IoC.Resolve<UnitOfMeasureRepository>();
	}

	public async Task<bool> ProcessAsync(AssetEntryProcessorParameters parameters)
	{
		MaintenanceWorkOrderAction maintenanceWorkOrderAction = AppData.CurrentAction as MaintenanceWorkOrderAction;
		// Falls back to an empty list when the current action is not a maintenance action or has
		// no selection. The inner method then collects no types and returns true without touching
		// the null action.
		List<ServiceProductCode> selectedServiceProductCodes = maintenanceWorkOrderAction?.SelectedServiceProductCodes;
		if (selectedServiceProductCodes == null)
		{
			selectedServiceProductCodes = new List<ServiceProductCode>();
		}
		return await ProcessAsync(maintenanceWorkOrderAction, parameters.Adapter, parameters.ItemEntryResult, selectedServiceProductCodes);
	}

	private async Task<bool> ProcessAsync(MaintenanceWorkOrderAction maintenanceWorkOrderAction, IAdapter adapter, ItemEntryResult itemEntryResult, IEnumerable<ServiceProductCode> selectedServiceProductCodes)
	{
		// Flattens the type ids across all selected codes, and `Distinct` makes a type shared by
		// several sub-actions appear once. For example, sub-actions giving {3,5} and {5,7} produce
		// 3, 5 and 7. Each entry is prefilled with the asset's existing value for that type, or
		// null if it has none.
		List<CollectCustomAssetInfo> list = (from cai in (from s in selectedServiceProductCodes.SelectMany((ServiceProductCode s) => GetCustomAssetInfo(s.SubActionId))
				select s).Distinct().ToList()
			select new CollectCustomAssetInfo
			{
				CustomAssetInfoTypeId = cai,
				Value = itemEntryResult.Asset.GetCustomAssetInfo(cai)?.Value
			}).ToList();
		if (list.Any())
		{
			CollectCaiOptions args = new CollectCaiOptions
			{
				CustomAssetInfos = list
			};
			// A null result is treated as cancellation, so the scan is rejected and the asset is
			// left unchanged.
			CollectCustomAssetInfoResult result = await navigationProvider.StartSecondaryWorkflow<CollectCustomAssetInfoResult>(adapter, SecondaryWorkflowType.CollectCai, args);
			if (result == null)
			{
				return false;
			}
			foreach (CollectCustomAssetInfo item in result.CustomAssetInfos)
			{
				// Entries with a zero type id or a null value are skipped, so they never clear or
				// overwrite a value the asset already holds.
				if (item.CustomAssetInfoTypeId != 0 && item.Value != null)
				{
					itemEntryResult.Asset.UpdateOrAddCustomAssetInfoValue(item.CustomAssetInfoTypeId, item.Value);
					maintenanceWorkOrderAction.UpdateCustomAssetInfoToSend(itemEntryResult.Asset, item.CustomAssetInfoTypeId, item.Value, GetDefaultUnitOfMeasureId(item.CustomAssetInfoTypeId));
				}
			}
		}
		return true;
	}

	/// <summary>
	/// Follows the chain from the info type to its unit-of-measure type to that type's default
	/// unit. It returns null at the first missing link: an unknown type, a type without a
	/// unit-of-measure type, or no default unit.
	/// </summary>
	private int? GetDefaultUnitOfMeasureId(int customAssetInfoTypeId)
	{
		CustomAssetInfoType customAssetInfoType = customAssetInfoTypeRepository.Get(customAssetInfoTypeId);
		if (customAssetInfoType == null || !customAssetInfoType.UnitOfMeasureTypeId.HasValue)
		{
			return null;
		}
		UnitOfMeasure defaultUnitOfMeasure = unitOfMeasureRepository.GetDefaultUnitOfMeasure(customAssetInfoType.UnitOfMeasureTypeId.Value);
		if (defaultUnitOfMeasure == null)
		{
			return null;
		}
		return defaultUnitOfMeasure.Id;
	}

	/// <summary>
	/// Returns no ids when the service product code has no sub-action. Types flagged
	/// `AppliesToAllAssets` are excluded, so only the sub-action's asset-specific types are
	/// collected.
	/// </summary>
	private IEnumerable<int> GetCustomAssetInfo(int? subActionId)
	{
		if (!subActionId.HasValue)
		{
			return new List<int>();
		}
		return subActionCustomAssetInfoTypeRepository.GetBySubActionId(subActionId.Value).Where((SubActionCustomAssetInfoType s) => !s.AppliesToAllAssets)?.Select((SubActionCustomAssetInfoType s) => s.CustomAssetInfoTypeId) ?? new List<int>();
	}
}
