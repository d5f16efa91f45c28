/*
 * Holds custom asset info type ids as int constants, so they can be used directly in switch cases
 * and comparisons without casting an enum. The values are sparse rather than sequential, so each
 * must match its id exactly; a constant cannot be derived from its neighbours. The first valve's
 * fields use scattered ids (10, 109, 110, 135, 248), while the second to fourth valves share one
 * consecutive range.
 */
namespace TelviNix.Mobile.Models
{
    public static class CustomAssetInfoTypeIds
    {
        public const int PackNumber = 8;
        public const int PackQuantity = 9;
        public const int ValveType = 10;
        public const int MaxCapacity = 13;
        public const int InstallDate = 14;
        public const int LastRetestDate = 99;
        public const int WorkingPressure = 105;
        public const int ValveManufacturer = 109;
        public const int ValveMakeDate = 110;
        public const int RampLot = 130;

        public const int Capacity = 133;
        public const int ConnectionType = 135;
        /// <summary>
        /// From 182 to 196 the ids go in blocks of three, one per valve 2, 3 and 4: serial numbers,
        /// then types, manufacturers, make dates and connection types; for example Valve3Type is
        /// 185 + 1 = 186.
        /// </summary>
        public const int Valve2SN = 182;
        public const int Valve3SN = 183;
        public const int Valve4SN = 184;
        public const int Valve2Type = 185;
        public const int Valve3Type = 186;
        public const int Valve4Type = 187;
        public const int Valve2Manufacturer = 188;
        public const int Valve3Manufacturer = 189;
        public const int Valve4Manufacturer = 190;
        public const int Valve2MakeDate = 191;
        public const int Valve3MakeDate = 192;
        public const int Valve4MakeDate = 193;
        public const int Valve2ConnectionType = 194;
        public const int Valve3ConnectionType = 195;
        public const int Valve4ConnectionType = 196;
        public const int ValveSerialNumber = 248;
        public const int HasStarStamp = 256;
        public const int HasPlusStamp = 257;
        public const int ApprovalCode = 262;
        public const int PackEmpty = 320;
        public const int BundleQuantity = 322;
        public const int RemovedFromLotReason = 333;
        public const int StoppedReason = 390;
        public const int NextLotNumber = 1148;
        public const int NextProductCode = 1149;
        public const int ElectronicGuideNumber = 1298;
        public const int OriginalEnteredProductCode = 1446;
        public const int LastMaintenanceWorkOrderNumber = 1447;
    }
}
