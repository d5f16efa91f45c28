namespace TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

/// <summary>
/// Interface to format a receipt to Zpl or Tpcl commands.
/// </summary>
public interface IReceiptFormatter
{
    /// <summary>
    /// Format the receipt.
    /// </summary>
    /// <param name="receipt">The receipt to format.</param>
    /// <returns>The formatted receipt.</returns>
    IEnumerable<PrintJob> Format(Receipt receipt);

    /// <summary>
    ///     The minimum font size.
    ///     If the font size defined in the text is smaller than this, then this value will be used instead.
    /// </summary>
    int MinimumFontScale { get; }

    /// <summary>
    ///     The maximum font size.
    ///     If the font size defined in the text is larger than this, then this value will be used instead.
    /// </summary>
    int MaximumFontScale { get; }
}
