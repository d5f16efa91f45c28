/*
 * Settings for an RFID screen: its power level as a percentage.
 */
namespace TelviNix.Mobile.Infrastructure
{
    public class RfidScreenSettings
    {
        public int PowerPercentage { get; set; }
    }
}
