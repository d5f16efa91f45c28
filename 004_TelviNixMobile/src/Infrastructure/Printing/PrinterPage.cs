/*
 * Collects one page's command bytes and tracks its running height from the top margin; the bottom
 * margin is added only when the total height is read.
 */
using Newtonsoft.Json;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing;

public class PrinterPage
{
	private readonly int bottomPageMargin;
	private readonly int maxPageHeight;
	private readonly List<byte> bytes;

	public PrinterPage(int topMargin, int bottomMargin, int maxPageHeight)
	{
		bottomPageMargin = bottomMargin;
		this.maxPageHeight = maxPageHeight;
		bytes = new List<byte>();
		CurrentHeight = topMargin;
	}

	public int CurrentHeight { get; set; }

	/// <summary>
	/// The comparison is strict: with a total of 9900 and a maximum of 9999, content of 99 does not
	/// fit.
	/// </summary>
	public bool HasRoomForContent(int contentHeight) => TotalHeight + contentHeight < maxPageHeight;

	[JsonIgnore] public bool HasContent => bytes.Any();

	public void AddCommand(byte[] commandBytes) => bytes.AddRange(commandBytes);

	public byte[] Body => bytes.ToArray();

	public int TotalHeight => CurrentHeight + bottomPageMargin;
}
