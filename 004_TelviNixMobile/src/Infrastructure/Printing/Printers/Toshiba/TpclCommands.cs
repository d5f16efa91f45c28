/*
 * Supplies the escape sequence that switches the printer into TPCL print mode. It is ESC, "M;",
 * the mode character, a newline and a NUL, which TpclPrinterWriter.SetPrintMode encodes and
 * writes.
 */
using System;

namespace TelviNix.Mobile.Infrastructure.Printing.Printers.Toshiba
{
  public class TpclCommands
  {
    private const Int32 TpclPrintMode = '\u0041';

    public static String SetPrintMode
    {
      get
      {
        var tpclSwitchingInitialCommand = "M;" + (Char)TpclPrintMode;

        return '\u001B' +
               tpclSwitchingInitialCommand +
               '\n' +
               '\0';
      }
    }
  }
}
