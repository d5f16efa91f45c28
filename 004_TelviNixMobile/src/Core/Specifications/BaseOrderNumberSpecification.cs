/*
 * Order-number scan validation that feeds device-config values into the complex-scan base. The
 * patterns come from the control-string validation patterns and the prefix from the accounting
 * system's order-number prefix. Prefixes are stripped from manual entries as well as scans.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Specifications
{
    public class BaseOrderNumberSpecification : BaseValidComplexScanSpecification
	{
		private readonly DeviceConfig deviceConfig;

		public BaseOrderNumberSpecification(PrefixValidationSpecification prefixSpecification,
			Mod43ChecksumSpecification mod43ChecksumSpecification, IDeviceConfigManager deviceConfigManager)
			: base(prefixSpecification, mod43ChecksumSpecification)
		{
			deviceConfig = deviceConfigManager.Current;
		}

		protected override string ComplexValidationPatterns => deviceConfig.ControlStrValidationPatterns;
		protected override string PrefixConstant
		{
			get
			{
				string prefixSetting = PatternMatching.GetOrderNumberPrefix(
					deviceConfig.AccountingSystemAbbrev);
				// A backslash goes before the prefix because the base class puts it into a regex
				// after ^. No prefix gives null, and then MatchesPrefix is false and nothing is
				// stripped.
				if (prefixSetting.HasValue())
					return "\\" + prefixSetting;
				return null;
			}
		}
		protected override bool SkipStripPrefixOnManualEntry => false;

		public override string LocalizedErrorMessageFor(ScannedItem scanned)
		{
            return LocalizableStrings.InvalidDeliveryNumberErrorMessage;
        }
	}
}
