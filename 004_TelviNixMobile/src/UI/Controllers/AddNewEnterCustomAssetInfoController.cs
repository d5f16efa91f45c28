/*
 * Builds one text input for each custom asset info type whose id appears in the device config's
 * AddNewCustomAssetInfoCollected setting and lets the adapter proceed only when the values satisfy
 * a validation specification. Each input is seeded from the current add-new action, and each edit
 * goes back through StoreValue, which writes the value, saves crash recovery and revalidates.
 * InitializeAsync fills the list before giving it to the adapter and validating, so the first
 * validation sees every field.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
	public class AddNewEnterCustomAssetInfoController : BaseActionController<IAddNewEnterCustomAssetInfoAdapter, AddNewAction, AddNewEnterCustomAssetInfoController>
	{
		/// <summary>
		/// Filled once by CreateFields; the adapter and the specification both work on this same
		/// list instance.
		/// </summary>
		private readonly List<CustomAssetInfoField> customAssetInfoFields;
		private readonly ValidCustomAssetInfoValuesSpecification validCustomAssetInfoValuesSpecification;
		private readonly DeviceConfig deviceConfig;
		private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;

		public AddNewEnterCustomAssetInfoController(IAddNewEnterCustomAssetInfoAdapter adapter) : base(adapter)
		{
			customAssetInfoFields = new List<CustomAssetInfoField>();
			validCustomAssetInfoValuesSpecification = IoC.Resolve<ValidCustomAssetInfoValuesSpecification>();
			deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
			customAssetInfoTypeRepository = IoC.Resolve<CustomAssetInfoTypeRepository>();
		}

		protected override async Task InitializeAsync()
		{
			await base.InitializeAsync();

			CreateFields();
			Adapter.CustomAssetInfoFields = customAssetInfoFields;
			Validate();

			await InitializeVoiceEntryAsync(Adapter);
		}

		private void CreateFields()
		{
			// With no configured ids no fields are made, and Validate then runs the specification
			// on an empty list.
			if (deviceConfig.AddNewCustomAssetInfoCollected.DoesNotHaveValue())
			{
				return;
			}

			var ids = deviceConfig.AddNewCustomAssetInfoCollected.ToIntegerList();
			foreach (var id in ids)
			{
				// Ids with no stored type are skipped, so fewer fields than configured ids can
				// appear.
				if (!customAssetInfoTypeRepository.Exists(id))
				{
					continue;
				}

				var type = customAssetInfoTypeRepository.Get(id);
				customAssetInfoFields.Add(new CustomAssetInfoField
				{
					CustomAssetInfoType = type,
					Input = new Input<string>(
						Action.GetAdditionalCustomAssetInfoValue(type.Id),
						s =>
						{
							StoreValue(type, s);
						})
				});
			}
		}

		private void StoreValue(CustomAssetInfoType customAssetInfoType, string value)
		{
			// The value is stored before crash recovery is saved so the snapshot includes the
			// edit, then the continue flag is recomputed.
			Action.SetAdditionalCustomAssetInfoValue(customAssetInfoType.Id, value);
			SaveCrashRecovery();
			Validate();
		}

		private void Validate()
		{
			Adapter.CanContinue = validCustomAssetInfoValuesSpecification.IsSatisfiedBy(customAssetInfoFields);
		}
	}
}
