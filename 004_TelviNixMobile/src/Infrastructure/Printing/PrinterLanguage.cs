/*
 * Printer command languages: Toshiba and Zebra.
 */
namespace TelviNix.Mobile.Infrastructure.Printing;

public enum PrinterLanguage
{
    Toshiba,
    Zebra
}
