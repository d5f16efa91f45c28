/*
 * Customer-id scan validation built on the complex-scan base. The patterns come from the
 * holder-string validation patterns and the prefix from the accounting system's customer-id
 * prefix. Prefixes are stripped from manual entries as well as scans.
 */
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Core.Specifications
{
    public class BaseValidCustomerIdSpecification : BaseValidComplexScanSpecification
	{
		private readonly DeviceConfig deviceConfig;

		public BaseValidCustomerIdSpecification(PrefixValidationSpecification prefixSpecification,
			Mod43ChecksumSpecification mod43ChecksumSpecification,
			IDeviceConfigManager deviceConfigManager)
			: base(prefixSpecification, mod43ChecksumSpecification)
		{
			deviceConfig = deviceConfigManager.Current;
		}

		public override string LocalizedErrorMessageFor(ScannedItem scanned)
        {
            return LocalizableStrings.InvalidCustomerErrorMessage;
        }

		protected override string ComplexValidationPatterns => deviceConfig.HolderStrValidationPatterns;

		protected override string PrefixConstant
		{
			get
			{
				string prefixSetting = PatternMatching.GetCustomerIdPrefix(
					deviceConfig.AccountingSystemAbbrev);
				// A backslash goes before the prefix because the base class places it in a regex
				// after ^. An empty setting yields null, which turns off prefix matching and
				// stripping.
				if (prefixSetting.HasValue())
					return "\\" + prefixSetting;
				return null;
			}
		}
		protected override bool SkipStripPrefixOnManualEntry => false;
	}
}
