/*
 * Holds fixed per-language printer defaults: line heights, fonts and image settings for Zebra and
 * Toshiba.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Zebra;

public static class PrinterDefaults
{
	public static class Zebra
	{
		public const int LineHeightInDots = 24;

		/// <summary>
		/// Builds a new font on each read, so changing one copy affects no other caller.
		/// </summary>
		public static PrinterFont Font
			=> new()
			{
				Code = "D",
				Scale = 18,
				PrinterType = PrinterLanguage.Zebra
			};
	}

	public static class Toshiba
	{
		public const int LineHeightInDecimillimeters = 40;

		/// <summary>
		/// One shared instance, so any change to it is seen by every later reader.
		/// </summary>
		public static PrinterFont Font = new()
		            	{
		            		Code = "Q",
		            		Scale = 5,
		            		PrinterType = PrinterLanguage.Toshiba
		            	};

		public static PrintImageSettings ImageSettings
			=> new()
			{
				SizeConversionFactor = 1.25M,
				AdditionalBottomMargin = 20
			};
	}
}
