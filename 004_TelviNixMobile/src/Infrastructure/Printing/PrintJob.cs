/*
 * Carries one job's raw bytes, their text form and an optional height; a job with no byte content
 * counts as not valid.
 */
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing;

public class PrintJob
{
	public PrintJob(byte[] byteData, string stringData, int? heightInInches = null)
	{
		ByteData = byteData;
		StringData = stringData;
		HeightInInches = heightInInches;
	}

	public bool IsNotValid => ByteData.HasNoContent();
	public byte[] ByteData { get; }
	public string StringData { get; }
	public int? HeightInInches { get; set; }
}
