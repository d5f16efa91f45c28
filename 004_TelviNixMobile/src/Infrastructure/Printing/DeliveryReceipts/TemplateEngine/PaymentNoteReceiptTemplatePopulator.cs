/*
 * Fills a parsed payment-notes receipt document for a DeliveryAction by replacing its header, body
 * and footer with populated clones of their tags. PopulateTagValues must set templateDetails
 * first, because every tag lookup passes it to PaymentNotesTagValueRetriever. Each tag is resolved
 * through its fallback chain, keeping the first candidate that produces text.
 */
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine;

public class PaymentNoteReceiptTemplatePopulator(PaymentNotesTagValueRetriever tagValueRetriever)
	: IReceiptTemplatePopulator<DeliveryAction>
{
	private readonly PaymentNotesTagValueRetriever tagValueRetriever = tagValueRetriever;

	private TemplateDetails templateDetails;

	public void PopulateTagValues(TemplateDocument document, DeliveryAction action)
	{
		templateDetails = TemplateDetails.For(action, new StandardAssetFormatter(), false);
		document.Header = GetPopulatedTags(document.Header, action);
		document.Body = GetPopulatedTags(document.Body, action);
		document.Footer = GetPopulatedTags(document.Footer, action);
	}

	private List<TemplateTag> GetPopulatedTags(List<TemplateTag> templateTags, DeliveryAction action, Func<bool> canProcess = null)
	{
		var tags = new List<TemplateTag>();

		// An empty section, or a canProcess check that returns false, yields an empty list rather
		// than null.
		if (templateTags.None() || (canProcess != null && !canProcess()))
		{
			return tags;
		}

		// Tags are cloned first, so the text set here lands on the copies and not on the tags
		// passed in.
		tags.AddRange(templateTags.Select(tag => tag.Clone()).Select(clone => GetPopulatedTag(clone, action)));

		return tags;
	}

	private TemplateTag GetPopulatedTag(TemplateTag tag, Func<TemplateTag, string> getTextToPrint)
	{
		// Tries each entry of TagsIncludingFallbacks in order. Each candidate's TextToPrint is
		// overwritten, and the first non-empty one is returned. If none yields text, the tag
		// passed in is returned.
		foreach (var current in tag.TagsIncludingFallbacks)
		{
			current.TextToPrint = getTextToPrint(current);

			if (current.TextToPrint.HasValue())
			{
				return current;
			}
		}

		return tag;
	}

	private TemplateTag GetPopulatedTag(TemplateTag tag, DeliveryAction action)
	{
		return GetPopulatedTag(tag, t => tagValueRetriever.GetTagValue(templateDetails, t, action));
	}
}
