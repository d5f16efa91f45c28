/*
 * Wraps the raw bytes of one printer command for callers to concatenate.
 */
namespace TelviNix.Mobile.Infrastructure.Printing;

public class PrinterCommand
{
	public PrinterCommand(byte[] bytes)
	{
		Bytes = bytes;
	}

	public byte[] Bytes { get; }
}
