using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Registries;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
    /// <summary>
    /// Collects the custom asset info values asked for in the workflow's options (CollectCai) and
    /// hands them back as a CollectCustomAssetInfoResult.
    /// </summary>
    public class SecondaryMaintenanceEnterCustomAssetInfoController : BaseSecondaryWorkflowController<ISecondaryMaintenanceEnterCustomAssetInfoAdapter, SecondaryMaintenanceEnterCustomAssetInfoController>
    {
        private readonly List<CustomAssetInfoField> customAssetInfoFields;
        private readonly ICustomAssetInfoTypeRepository customAssetInfoTypeRepository;
        private readonly ICustomAssetInfoFieldValidatorRegistry validatorRegistry;
        private readonly ICollectCaiOptions options;

        public SecondaryMaintenanceEnterCustomAssetInfoController(ISecondaryMaintenanceEnterCustomAssetInfoAdapter adapter)
            : base(adapter)
        {
            customAssetInfoFields = new List<CustomAssetInfoField>();
            customAssetInfoTypeRepository = IoC.Resolve<ICustomAssetInfoTypeRepository>();
            validatorRegistry = IoC.Resolve<ICustomAssetInfoFieldValidatorRegistry>();
            options = Workflow.GetData<ICollectCaiOptions>(Workflow.WorkflowOptionsKey);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            CreateFields();

            Adapter.CustomAssetInfoFields = customAssetInfoFields;

            Validate();
        }

        private void CreateFields()
        {
            // Each requested type starts from the value it was asked with; types that are not
            // stored get no field.
            foreach (var customAssetInfo in options?.CustomAssetInfos ?? new List<CollectCustomAssetInfo>())
            {
                var customAssetInfoType = customAssetInfoTypeRepository.Get(customAssetInfo.CustomAssetInfoTypeId);
                if (customAssetInfoType == null)
                    continue;

                customAssetInfoFields.Add(new CustomAssetInfoField
                {
                    CustomAssetInfoType = customAssetInfoType,
                    Input = new Input<string>(customAssetInfo.Value, _ => Validate())
                });
            }
        }

        /// <summary>
        /// Continue is allowed once every value passes its validators; the first failure's message
        /// is shown as the warning.
        /// </summary>
        private void Validate()
        {
            var failure = customAssetInfoFields
                .SelectMany(field => validatorRegistry.GetValidatorsFor(field.CustomAssetInfoType).Select(validator => validator.Validate(field)))
                .FirstOrDefault(result => result.IsInvalid);

            Adapter.WarningMessage = failure?.ErrorMessage;
            Adapter.CanContinue = failure == null;
        }

        protected override object GetResult()
        {
            return new CollectCustomAssetInfoResult
            {
                CustomAssetInfos = customAssetInfoFields.Select(field => new CollectCustomAssetInfo
                {
                    CustomAssetInfoTypeId = field.CustomAssetInfoType.Id,
                    Value = field.Value,
                    OptionId = field.SelectedOption?.Id
                }).ToList()
            };
        }
    }
}
