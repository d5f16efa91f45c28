using System;
using TelviNix.Mobile.Extensions;

namespace TelviNix.Mobile.Infrastructure.Printing.Toshiba
{
	public class TpclCommands
	{
		private const int TpclPrintMode = 65; // 65 = 'A'
		/// <summary>
		/// Built from ESC, "M;", the mode letter, a line feed and a NUL byte.
		/// </summary>
		public static string SetPrintMode =>
			"{0}{1};{2}{3}{4}".FormatUsing(
				Char.ConvertFromUtf32(0x1B),
				"M",
				Char.ConvertFromUtf32(TpclPrintMode), //Always expect TPCL Mode from this device
				Char.ConvertFromUtf32(10),
				'\0');
	}
}
