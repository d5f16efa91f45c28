// Stand-in for the Zebra barcode scanner SDK (ZebraBarcodeScannerSDK). No Zebra scanner is paired with
// the host: the list of available scanners is empty and the manager raises no scanner or barcode event.
using System.Collections.Generic;

namespace ZebraBarcodeScannerSDK
{
    public partial class ScannerSDK
    {
        public Scanners ScannerManager { get; } = new Scanners();
    }

    public sealed partial class OpMode
    {
        private readonly string name;

        private OpMode(string name)
        {
            this.name = name;
        }

        public static OpMode OPMODE_MFI { get; } = new OpMode("OPMODE_MFI");

        public override string ToString() => name;
    }

    /// <summary>
    /// The scanner manager: the app subscribes to its events, which fire when a scanner appears,
    /// connects or reads a barcode.
    /// </summary>
    public partial class Scanners
    {
        public event Action<Scanner> Appeared;
        public event Action<int> Disappeared;
        public event Action<Scanner> Connected;
        public event Action<int> Disconnected;
        public event Action<BarcodeEventData, int> BarcodeData;

        public void SetOperationMode(OpMode mode)
        {
        }

        public void EnableAvailableScannersDetection(bool enable)
        {
        }

        public IList<Scanner> GetAvailableScanners() => new List<Scanner>();

        public void SubscribeForEvents(int eventMask)
        {
        }
    }

    public partial class Scanner
    {
        public Scanner(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; }

        public string Name { get; }

        /// <summary>
        /// The scanner is not in reach of the host, so connecting fails.
        /// </summary>
        public void Connect() => throw new InvalidOperationException($"Scanner {Name} ({Id}) is not available");

        public void Disconnect()
        {
        }
    }

    public partial class BarcodeEventData
    {
        public BarcodeEventData(string barcode)
        {
            Barcode = barcode;
        }

        public string Barcode { get; }
    }
}
