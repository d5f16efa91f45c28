/*
 * Works out and stores the product code for an asset being added by an add-new action, and reports
 * failures through the adapter's warning message. When the device config turns on asset-family
 * generation and the generator has a template map for the action and asset, it generates an empty
 * product code. It then either stores that code or maps it to full product codes: one match is
 * stored directly, and several matches open a modal picker. In every other case it only checks
 * that the action already holds a product code with a positive Id. The constructor resolves its
 * services from IoC.
 */
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.ProductCodeGeneration;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
	public class ProductCodeGenerationSubController
	{
		private readonly IBaseAssetDetailsReviewAdapter adapter;
		private readonly BaseAddNewAction action;
		private readonly EmptyProductCodeGenerator emptyProductCodeGenerator;
		private readonly ProductCodeRepository productCodeRepository;
		private readonly INavigationProvider navigationProvider;
		private readonly DeviceConfig deviceConfig;

		/// <summary>
		/// Initializes a new instance of the <see cref="ProductCodeGenerationSubController"/> class.
		/// </summary>
		/// <param name="adapter">The adapter.</param>
		/// <param name="action">Action.</param>
		public ProductCodeGenerationSubController(IBaseAssetDetailsReviewAdapter adapter, BaseAddNewAction action)
		{
			this.adapter = adapter;
			this.action = action;

			emptyProductCodeGenerator = IoC.Resolve<EmptyProductCodeGenerator>();
			productCodeRepository = IoC.Resolve<ProductCodeRepository>();
			navigationProvider = IoC.Resolve<INavigationProvider>();
			deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
		}

		/// <summary>
		/// Generates the product code for the current asset, optionally mapping it to a full product code.
		/// </summary>
		/// <param name="mapToFullProductCode">Whether the empty product code is mapped to a full product code.</param>
		/// <returns>True when a valid product code is set on the action.</returns>
		public async Task<bool> GenerateProductCode(bool mapToFullProductCode)
		{
			// Null when nothing is selected, or for a bundle or pack action with a temporary tag.
			// The null is passed on to the generator as it is.
			var asset = GetAssetForProductCodeGeneration();

			if (deviceConfig.GenerateEmptyProductCodeUsingAssetFamily && emptyProductCodeGenerator.HasProductCodeTemplateMap(action, asset))
			{
				// When the action does not collect an asset family, the template path succeeds
				// without setting any product code.
				if (!action.CollectAssetFamily)
					return true;

				var (success, emptyProductCode, errorMessage) = emptyProductCodeGenerator.GenerateEmptyProductCode(action, asset);

				if (!success)
				{
					// The generator's error text is appended to the support message, so the user
					// sees the reason.
					adapter.WarningMessage = LocalizableStrings.SendSupportScreenshotMessage + errorMessage;
					return false;
				}

				if (mapToFullProductCode)
				{
					var assetFamily = action.GetActionData<AssetFamily>(ActionDataType.AssetFamily);

					// Candidates are narrowed by the empty code, by the asset family Id (null when
					// no family is stored) and by the action Id.
					var fullProductCodes = productCodeRepository.GetFullProductCodesFor(emptyProductCode, assetFamily?.Id, action.ActionId).ToList();

					// Zero matches fails with a warning, one match is stored without asking, and
					// two or more open a picker.
					switch (fullProductCodes.Count)
					{
						case 0:
						{
							adapter.WarningMessage = LocalizableStrings.FullProductCodeNotFoundMessage.FormatUsing(emptyProductCode.Name);

							return false;
						}
						case 1:
						{
							action.SetActionData(ActionDataType.ProductCode, fullProductCodes.Single());

							break;
						}
						default:
						{
							var label = LocalizableStrings.LabelTag;
							// The picker shows the scanned tag value for context. When there is
							// none, it falls back to the action's serial number under a
							// serial-number label.
							var serialNumber = action.GetActionData<ScannedItem>(ActionDataType.CurrentTag)?.TagValueOrDefault();

							if (serialNumber.DoesNotHaveValue())
							{
								label = LocalizableStrings.LabelSerialNumber;
								serialNumber = action.CurrentSerialNumber;
							}

							var searchOptions = SearchOptions.ActiveFullProductCodes(action.ActionId);

							searchOptions.EmptyProductCodeIdFilter = emptyProductCode.Id;
							searchOptions.AssetFamilyIdFilter = assetFamily?.Id;
							searchOptions.Label =  LocalizableStrings.ViewTitleSelectFullProductCode;
							searchOptions.Required = true;
							searchOptions.OnlyShowSelectedItem = false;
							// Preselecting the current product code lets the picker open on an
							// earlier choice.
							searchOptions.SelectedItem = action.GetActionData<ProductCode>(ActionDataType.ProductCode);
							searchOptions.Data = new()
							{
								(label, serialNumber)
							};

							var productCode = (await navigationProvider.ShowModalAsync<SelectItemResult<ProductCode>>(adapter, MobileViews.SelectProductCodeForAsset, searchOptions))?.Item;

							if (productCode is null)
							{
								// A cancelled or empty selection clears any earlier product code
								// so no stale code is kept, and then fails.
								action.SetActionData(ActionDataType.ProductCode, (ProductCode) null);

								adapter.WarningMessage = LocalizableStrings.ProductCodeSelectionRequiredMessage;

								return false;
							}

							action.SetActionData(ActionDataType.ProductCode, productCode);

							break;
						}
					}
				}
				else
				{
					// Without mapping, the empty product code itself becomes the action's product
					// code.
					action.SetActionData(ActionDataType.ProductCode, emptyProductCode);

				}

				return true;
			}

			// A missing product code is treated as Id 0, so a missing code or a code with
			// Id 0 or below fails this check.
			if ((action.GetActionData<ProductCode>(ActionDataType.ProductCode)?.Id ?? 0) <= 0)
			{
				adapter.WarningMessage = LocalizableStrings.ProductCodeSelectionRequiredMessage;
				return false;
			}

			return true;
		}

		/// <summary>
		/// Returns null when there is no selection, or when a bundle or pack action has scanned a
		/// temporary tag. Otherwise it converts the selected search result, passing false.
		/// </summary>
		private AssetEntry GetAssetForProductCodeGeneration()
		{
			if (action.SelectedAsset is null)
				return null;

			if (action.TemporaryTypeTagScanned != TemporaryTagType.None && action is BaseMakeBundleOrPackAction)
				return null;

			return AssetEntry.FromAssetSearchResult(action.SelectedAsset, false);
		}
	}
}
