/*
 * Result of choosing a printer: either the chosen printer, or WasCanceled set with Printer left at
 * its default; the parameterless constructor leaves both at their defaults.
 */
namespace TelviNix.Mobile.Infrastructure
{
    public class PrinterSelection<T>
    {
        public PrinterSelection()
        {
            
        }

        public PrinterSelection(T selectedPrinter)
        {
            Printer = selectedPrinter;
        }

        public T Printer { get; set; }
        public bool WasCanceled { get; set; }

        public static PrinterSelection<T> Canceled()
        {
            return new()
            {
                WasCanceled = true,
            };
        }
    }
}
