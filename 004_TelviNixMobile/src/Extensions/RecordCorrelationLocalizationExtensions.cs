using System;
using System.Text.Json.Nodes;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Extensions
{
    public static class RecordCorrelationLocalizationExtensions
    {
        /// <summary>
        /// Every method here handles only MaintenanceGroup and throws ArgumentOutOfRangeException
        /// for any other type.
        /// </summary>
        public static string ScanViewTitle(this RecordCorrelationType recordCorrelationType)
        {
            return recordCorrelationType switch
            {
                RecordCorrelationType.MaintenanceGroup => LocalizableStrings.ViewTitleScanMaintenanceGroup,
                _ => throw new ArgumentOutOfRangeException(nameof(recordCorrelationType)),
            };
        }

        /// <summary>
        /// Inserts correlationId into the localized no-match template.
        /// </summary>
        public static string NoExactMatchText(this RecordCorrelationType recordCorrelationType, string correlationId)
        {
            return recordCorrelationType switch
            {
                RecordCorrelationType.MaintenanceGroup => LocalizableStrings.NoExactMaintenanceGroupX0.FormatUsing(correlationId),
                _ => throw new ArgumentOutOfRangeException(nameof(recordCorrelationType)),
            };
        }

        public static string LabelText(this RecordCorrelationType recordCorrelationType)
        {
            return recordCorrelationType switch
            {
                RecordCorrelationType.MaintenanceGroup => LocalizableStrings.LabelMaintenanceGruop,
                _ => throw new ArgumentOutOfRangeException(nameof(recordCorrelationType)),
            };
        }

        public static string PlaceholderText(this RecordCorrelationType recordCorrelationType)
        {
            return recordCorrelationType switch
            {
                RecordCorrelationType.MaintenanceGroup => LocalizableStrings.PlaceholderSearchMaintenanceGroup,
                _ => throw new ArgumentOutOfRangeException(nameof(recordCorrelationType)),
            };
        }

        public static string NoDataMessage(this RecordCorrelationType recordCorrelationType)
        {
            return recordCorrelationType switch
            {
                RecordCorrelationType.MaintenanceGroup => LocalizableStrings.SearchMaintenanceGroupsNoDataMessage,
                _ => throw new ArgumentOutOfRangeException(nameof(recordCorrelationType)),
            };
        }

        public static string RetrievingDataProgressMessage(this RecordCorrelationType recordCorrelationType)
        {
            return recordCorrelationType switch
            {
                RecordCorrelationType.MaintenanceGroup => LocalizableStrings.RetrievingMaintenanceGroupDataProgressMessage,
                _ => throw new ArgumentOutOfRangeException(nameof(recordCorrelationType)),
            };
        }

        public static string RetrieveDetailsOfflineMessage(this RecordCorrelationType recordCorrelationType)
        {
            return recordCorrelationType switch
            {
                RecordCorrelationType.MaintenanceGroup => LocalizableStrings.RetrieveMaintenanceGroupDetailsOfflineMessage,
                _ => throw new ArgumentOutOfRangeException(nameof(recordCorrelationType)),
            };
        }

        public static string RetrieveDetailsErrorMessage(this RecordCorrelationType recordCorrelationType)
        {
            return recordCorrelationType switch
            {
                RecordCorrelationType.MaintenanceGroup => LocalizableStrings.RetrieveMaintenanceGroupDetailsErrorMessage,
                _ => throw new ArgumentOutOfRangeException(nameof(recordCorrelationType)),
            };
        }
    }
}
