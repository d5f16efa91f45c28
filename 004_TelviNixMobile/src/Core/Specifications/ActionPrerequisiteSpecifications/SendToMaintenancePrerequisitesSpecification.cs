/*
 * Allows sending to maintenance only when at least one dynamic form registered under the fixed
 * reference form id accepts the action. That action is built from the mobile action with a new
 * geolocation service. Dependencies come from the IoC container, so it must be set up before this
 * class is constructed.
 */
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications.ActionPrerequisiteSpecifications
{
    public class SendToMaintenancePrerequisitesSpecification : IActionPrerequisitesSpecification
    {
        private const int SendToMaintenanceReferenceFormId = 5504;
        
        private readonly DynamicFormRepository dynamicFormRepository;
        private readonly IGeolocationServiceFactory geolocationServiceFactory;
        
        public SendToMaintenancePrerequisitesSpecification()
        {
            this.dynamicFormRepository = IoC.Resolve<DynamicFormRepository>();
            this.geolocationServiceFactory = IoC.Resolve<IGeolocationServiceFactory>();
        }
        
        public int ActionId { get; set; }

        public bool IsSatisfied(MobileAction mobileAction, TransferActionRequest transferRequest)
        {
            var forms = dynamicFormRepository.GetFormsFor(SendToMaintenanceReferenceFormId);
            // A new action and geolocation service are created on every call.
            var action = ActionFactory.Create(mobileAction, geolocationServiceFactory.Create());
            // An empty form list yields false, which shows the fixed message.
            return forms.Any(f => f.IsValidFor(action));
        }

        public string LocalizedErrorMessage => LocalizableStrings.DynamicFormRequiredForSendToMaintenance;
    }
}
