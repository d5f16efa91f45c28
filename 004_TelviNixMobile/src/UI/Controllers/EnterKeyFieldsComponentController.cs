using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Extensions.Domain;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Serial number and key field entry. The values are read from and written to the owner
    /// through the options, so the owner keeps them.
    /// </summary>
    public class EnterKeyFieldsComponentController : BaseComponentController<IEnterKeyFieldsComponentAdapter, IAdapter>
    {
        private readonly EnterKeyFieldOptions options;
        private readonly INavigationProvider navigationProvider;
        private readonly CustomAssetInfoTypeRepository customAssetInfoTypeRepository;
        private Input<string> serialNumberInput;
        private List<CustomAssetInfoField> keyFields = new List<CustomAssetInfoField>();
        private List<int> keyFieldIds;

        public EnterKeyFieldsComponentController(IEnterKeyFieldsComponentAdapter adapter, IAdapter parentAdapter, EnterKeyFieldOptions options)
            : base(adapter, parentAdapter)
        {
            this.options = options;
            navigationProvider = IoC.Resolve<INavigationProvider>();
            customAssetInfoTypeRepository = IoC.Resolve<CustomAssetInfoTypeRepository>();
        }

        /// <summary>
        /// Replaces the key fields shown; each starts with the value the owner holds for it.
        /// </summary>
        public List<int> KeyFieldIds
        {
            set
            {
                keyFieldIds = value ?? new List<int>();
                ShowKeyFields();
                Validate();
            }
        }

        public void Initialize()
        {
            Adapter.ShowSerialNumber = options.ShowSerialNumber;
            Adapter.ScanSerialNumber = ScanSerialNumber;
            keyFieldIds = options.KeyFieldIds ?? new List<int>();

            ShowSerialNumber();
            ShowKeyFields();
            Validate();
        }

        /// <summary>
        /// Shows the values the owner holds now, e.g. after another screen changed them.
        /// </summary>
        public void Refresh()
        {
            ShowSerialNumber();
            ShowKeyFields();
            Validate();
        }

        private void ShowSerialNumber()
        {
            serialNumberInput = new Input<string>(options.GetSerialNumber?.Invoke(), serialNumber =>
            {
                options.SetSerialNumber?.Invoke(serialNumber);
                Validate();
            });
            Adapter.SerialNumber = serialNumberInput;
        }

        /// <summary>
        /// Ids without a key field type on the device are left out.
        /// </summary>
        private void ShowKeyFields()
        {
            keyFields = keyFieldIds
                .Select(id => customAssetInfoTypeRepository.Get(id))
                .Where(type => type != null)
                .Select(type => new CustomAssetInfoField
                {
                    CustomAssetInfoType = type,
                    Input = new Input<string>(options.GetKeyFieldValue?.Invoke(type.Id), value =>
                    {
                        // True: the value is the user's own entry.
                        options.SetKeyFieldValue?.Invoke(type.Id, value, true);
                        Validate();
                    })
                })
                .ToList();

            Adapter.KeyFields = keyFields;
        }

        /// <summary>
        /// Continuing needs every shown key field, and the serial number when it is shown.
        /// </summary>
        private void Validate()
        {
            var keyFieldsEntered = keyFields.All(field => field.Value.HasValue());
            var serialNumberEntered = !options.ShowSerialNumber || serialNumberInput.Value.HasValue();

            options.CanContinue?.Invoke(keyFieldsEntered && serialNumberEntered);
        }

        private async Task ScanSerialNumber()
        {
            var scanOptions = new ScanItemsOptions
            {
                Title = LocalizableStrings.ViewTitleScanSerialNumber,
                ItemType = ScanItemType.SerialNumber
            };

            var results = await navigationProvider.ShowModalAsync<List<ScannedItem>>(ParentAdapter, MobileViews.ScanItems, scanOptions);

            // Only the first result is used; a cancelled scan leaves the serial number as it was.
            if (results.HasItems() && results[0].TagValueOrDefault().HasValue())
            {
                serialNumberInput.Value = results[0].TagValueOrDefault().ScrubAsSerialNumber();
            }
        }

        /// <summary>
        /// A scan fills the serial number while it is shown, else the key field when only one is
        /// shown; otherwise it is refused.
        /// </summary>
        public async Task HardwareScanReceived(string value)
        {
            var scannedItem = ScannedItem.FromHardwareScan(value);

            if (options.ShowSerialNumber || keyFields.None())
            {
                var specification = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(ScanItemType.SerialNumber);

                if (specification.IsSatisfiedBy(scannedItem) && scannedItem.TagValueOrDefault().HasValue())
                {
                    serialNumberInput.Value = scannedItem.TagValueOrDefault().ScrubAsSerialNumber();
                    NotifyUser(true);
                }
                else
                {
                    ParentAdapter.ShowToast(specification.LocalizedErrorMessageFor(scannedItem) ?? LocalizableStrings.InvalidSerialNumberErrorMessage);
                    NotifyUser(false);
                }
            }
            else if (keyFields.HasSingleItem() && scannedItem.TagValueOrDefault().HasValue())
            {
                keyFields.Single().Value = scannedItem.TagValueOrDefault();
                NotifyUser(true);
            }
            else
            {
                NotifyUser(false);
            }

            await Task.CompletedTask;
        }
    }
}
