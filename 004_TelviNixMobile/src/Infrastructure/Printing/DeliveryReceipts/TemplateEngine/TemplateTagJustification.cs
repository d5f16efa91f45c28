/*
 * Horizontal alignment values that template tags parse from the letters L, R and C.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine
{
    public enum TemplateTagJustification
    {
        Left,
        Right,
        Center
    }
}
