/*
 * Lists the template tag types that this repository marks as enumerable.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;

public interface ITemplateTagContextRepository
{
	List<TemplateTagTypes> EnumerableTemplateTagTypes { get; }
}
