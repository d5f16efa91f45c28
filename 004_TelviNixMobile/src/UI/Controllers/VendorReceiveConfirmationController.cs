/*
 * Builds the label/value rows shown on the vendor-receive confirmation summary and hands them to
 * the adapter. The device configuration is read once in the constructor. After base
 * initialization, each optional piece of action data adds a row only when it holds a non-empty
 * value. The finished list is then assigned to the adapter in one step.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers;

public class VendorReceiveConfirmationController : BaseActionController<IVendorReceiveConfirmationAdapter, VendorReceiveAction, VendorReceiveConfirmationController>
{
	/// <summary>
	/// Read once at construction; only the owner-holder setting is used, in the last check of
	/// InitializeAsync.
	/// </summary>
	private readonly DeviceConfig deviceConfig;

	public VendorReceiveConfirmationController(IVendorReceiveConfirmationAdapter adapter) : base(adapter)
	{
		deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
	}

	protected override async Task InitializeAsync()
	{
		await base.InitializeAsync();

		// The asset-count row is added unconditionally, so the list is never empty and always
		// starts with the count.
		List<ActionSummaryItem> viewModels = new List<ActionSummaryItem>
		{
			new ActionSummaryItem{ LabelText = LocalizableStrings.LabelSummaryNumAssets, AssetCount = Action.AllAssetsCount }
		};

		ProductCode productCode = Action.GetActionData<ProductCode>(ActionDataType.ProductCode);

		if (productCode != null && productCode.Name.HasValue())
		{
			viewModels.Add(new ActionSummaryItem { LabelText = LocalizableStrings.LabelProductCode, ValueText = productCode.Name });

			// A description is shown only under a named product code; a description without a name
			// is dropped.
			if (productCode.Description.HasValue())
			{
				viewModels.Add(new ActionSummaryItem { LabelText = LocalizableStrings.LabelProductCodeDescription, ValueText = productCode.Description });
			}
		}

		Ownership ownership = Action.GetActionData<Ownership>(ActionDataType.Ownership);

		if (ownership != null && ownership.Name.HasValue())
		{
			viewModels.Add(new ActionSummaryItem { LabelText = LocalizableStrings.LabelOwnership, ValueText = ownership.Name });
		}

		ScannedItem lotNumber = Action.GetActionData<ScannedItem>(ActionDataType.LotNumber);

		if (lotNumber.TagValueOrDefault().HasValue())
		{
			viewModels.Add(new ActionSummaryItem { LabelText = LocalizableStrings.LabelLotNumber, ValueText = lotNumber.TagValueOrDefault() });
		}

		string purchaseOrder = Action.GetActionData<string>(ActionDataType.PurchaseOrder);

		if (purchaseOrder.HasValue())
		{
			viewModels.Add(new ActionSummaryItem { LabelText = LocalizableStrings.LabelPurchaseOrder, ValueText = purchaseOrder });
		}

		// All three must hold: customer-owned ownership, owner-holder setting not Disabled, and
		// owner-holder data present. A null ownership fails the first test through the
		// null-conditional.
		if (ownership?.OwnershipTypeId == OwnershipTypes.CustomerOwned && 
			deviceConfig.OwnerHolderSetting != OwnedByCustomerType.Disabled && 
			Action.HasActionData(ActionDataType.OwnerHolder.Key))
		{
			Holder holder = Action.GetActionData<Holder>(ActionDataType.OwnerHolder);
			viewModels.Add(new ActionSummaryItem { LabelText = LocalizableStrings.LabelOwnedByHolder, ValueText = holder?.DisplayName });
		}

		// The rows keep the order they were added: count, product code, description, ownership,
		// lot, purchase order, holder.
		Adapter.SummaryData = viewModels;
	}
}
