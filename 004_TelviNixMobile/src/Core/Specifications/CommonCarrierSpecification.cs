/*
 * Accepts a scanned value only if it names a known common carrier, and stores the matched carrier
 * on the scanned item for later steps.
 */
using System;
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class CommonCarrierSpecification : BaseValidScanSpecification
    {
        private CommonCarrierRepository _commonCarrierRepository;

        public CommonCarrierSpecification(CommonCarrierRepository commonCarrierRepository)
        {
            _commonCarrierRepository = commonCarrierRepository;
        }

        public override bool IsSatisfiedBy(ScannedItem scanned)
        {
            // Matching ignores case under the current culture and takes the first carrier with
            // that name. Item is always overwritten, and is null when nothing matches.
            scanned.Item = _commonCarrierRepository.GetAll().FirstOrDefault(cc => cc.CarrierName.Equals(scanned.TagValueOrDefault(), StringComparison.CurrentCultureIgnoreCase));
            return scanned.Item != null;
        }

        public override string LocalizedErrorMessageFor(ScannedItem scanned)
        {
            return LocalizableStrings.InvalidCommonCarrierErrorMessage;
        }
    }
}
