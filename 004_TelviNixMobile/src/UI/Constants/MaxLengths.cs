/*
 * Character limits for entered values such as tags, serial numbers, names and numbers. As const
 * values they are copied into callers at compile time, so a change needs any other assembly using
 * them rebuilt.
 */
namespace TelviNix.Mobile.UI.Constants
{
    public static class MaxLengths
    {
        public const int CustomerMId = 50;
        public const int PurchaseOrder = 100;
        public const int SignersName = 25;
        public const int OrderNumber = 25;
        public const int MaintenanceWorkOrderNumber = 25;
        public const int Username = 200;
        public const int Tag = 128;
        public const int SerialNumber = 25;
        public const int HostName = 150;
        /// <summary>
        /// Five characters fit the largest TCP port number, 65535.
        /// </summary>
        public const int Port = 5;
        public const int AuditName = 50;
        public const int Email = 2000;
        public const int TripNumber = 16;
        public const int LotNumber = 50;
        public const int RecordCorrelationId = 100;
        public const int CheckNumber = 20;
        public const int CarrierName = 100;
        public const int ProductCode = 52;
    }
}
