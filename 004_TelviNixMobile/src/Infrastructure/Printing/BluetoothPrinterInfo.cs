/*
 * Describes a Bluetooth printer as a device name and address plus the command language used to
 * drive it.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Devices;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Infrastructure.Printing;

public class BluetoothPrinterInfo : BluetoothDeviceInfo, IPrinterInfo
{
	public BluetoothPrinterInfo(string name, string address, PrinterLanguage printerType)
		: base(name, address)
	{
		PrinterLanguage = printerType;
	}
	
	public PrinterLanguage PrinterLanguage { get; set; }
	
	/// <summary>
	/// Falls back to the address when Name lacks a value, so the label still shows something.
	/// </summary>
	public string DisplayName => Name.HasValue() ? Name.Trim() : Address;

	public override string Description => $"{DisplayName} ({PrinterLanguage})";
}
