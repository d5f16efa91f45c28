namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// These are the ids in the MOBILE TableNote table and the order of these fields does not matter
    /// </summary>
    public static class FormFieldIds
    {
        /// <summary>
        /// The values must match the ids on the server, while the order in this list does not
        /// matter.
        /// </summary>
        public const int AltOrderNumber = 5000025;
        /// <summary>
        /// These ids are not sorted, so check for duplicates by value before adding one.
        /// </summary>
        public const int TripNumber = 5000012;
        public const int ReturnedAssetsElectronicGuideNumber = 5000027;
        public const int ReturnedAssetsContingencyNumber = 5000028;
        public const int VoiceEntryMetrics = 5000029;
        public const int IsTransferAction = 5000030;
        public const int TruckId = 5000057;
        public const int ComplaintCustomer = 5000130;
        public const int StoppedReason = 5000129;
        public const int ValveType = 5000073;
        public const int ValveManufacturer = 5000074;
        public const int ValveMakeDate = 5000075;
        public const int ValveSerialNumber = 5000076;
        public const int AssetFamily = 5000079;
        public const int ConnectionType = 5000089;
        public const int ReprintReason = 5000099;
        public const int Valve2Type = 5000102;
        public const int Valve3Type = 5000103;
        public const int Valve4Type = 5000104;
        public const int Valve2Manufacturer = 5000105;
        public const int Valve3Manufacturer = 5000106;
        public const int Valve4Manufacturer = 5000107;
        public const int Valve2MakeDate = 5000108;
        public const int Valve3MakeDate = 5000109;
        public const int Valve4MakeDate = 5000110;
        public const int Valve2SN = 5000111;
        public const int Valve3SN = 5000112;
        public const int Valve4SN = 5000113;
        public const int Valve2ConnectionType = 5000114;
        public const int Valve3ConnectionType = 5000115;
        public const int Valve4ConnectionType = 5000116;
        public const int SavedInOfflineMode = 5000127;

        // 5000128 is for old ERGuideNumbers (deprecated)
        public const int Reason = 5000077;

        // Required for temp tag support in SMS-2487
        public const int TemporaryTag = 5000031;

        // Required for PAUSE RECORD feature added in SMS-2533
        public const int IsRecordPaused = 5000032;

        // Required for CAI fiscal invoice and receipt printing
        public const int DpyCdc = 5000144;
        /// <summary>
        /// The Dpy fields are consecutive from 5000144 to 5000148.
        /// </summary>
        public const int DpyQrUrl = 5000145;
        public const int DpyNumeroComprobante = 5000146;
        public const int DpyTimbrado = 5000147;
        public const int DpyXmlContent = 5000148;
    }
}
