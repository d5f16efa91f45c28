/*
 * Kind of print job, a receipt or a label, with Receipt as zero.
 */
namespace TelviNix.Mobile.Infrastructure;

public enum PrintJobType
{
    Receipt,
    Label
}
