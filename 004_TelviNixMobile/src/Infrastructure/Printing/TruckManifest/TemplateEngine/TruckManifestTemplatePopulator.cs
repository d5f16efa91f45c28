/*
 * Fills a TemplateDocument's tags with values for a TruckLoadInventoryAction. Header, body and
 * footer tags are each cloned and filled once from the action. The line-item section repeats its
 * tags once per item in PrintItemsForTemplate. Every value comes from
 * TruckManifestTagValueRetriever, and a tag with fallbacks is replaced by the first one that
 * yields text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.TruckManifest.TemplateEngine
{
	public class TruckManifestTemplatePopulator : IReceiptTemplatePopulator<TruckLoadInventoryAction>
	{
		private readonly TruckManifestTagValueRetriever tagValueRetriever;
		
		public TruckManifestTemplatePopulator(TruckManifestTagValueRetriever tagValueRetriever)
		{
			this.tagValueRetriever = tagValueRetriever;
		}

		public void PopulateTagValues(TemplateDocument document, TruckLoadInventoryAction action)
		{
			document.Header = GetPopulatedTags(document.Header, action);
			document.Body = GetPopulatedTags(document.Body, action);
			document.Footer = GetPopulatedTags(document.Footer, action);
			var truckInventoryLineItems = action.PrintItemsForTemplate;
			// If PrintItemsForTemplate is null or empty, TruckInventoryLineItems keeps its
			// unfilled template tags.
			if(truckInventoryLineItems?.Count > 0)
			{
				document.TruckInventoryLineItems = GetPopulatedTags(
					document.TruckInventoryLineItems, 
					action, 
					() => action.PrintItemsForTemplate);
			}
		}
		
		private TemplateTag GetPopulatedTag(TemplateTag tag, TruckLoadInventoryAction action)
		{
			return GetPopulatedTag(tag, t => tagValueRetriever.GetTagValue(t, action));
		}

		private TemplateTag GetPopulatedTag<T>(TemplateTag tag, TruckLoadInventoryAction action, T context)
		{
			return GetPopulatedTag(tag, t => tagValueRetriever.GetTagValue(t, action, context));
		}
		
		private TemplateTag GetPopulatedTag(TemplateTag tag, Func<TemplateTag, string> getTextToPrint)
		{
			// Tries the tag and its fallbacks in order, storing each text, and returns the first
			// with a value. If none has one, the tag that was passed in is returned.
			foreach(var t in tag.TagsIncludingFallbacks)
			{
				t.TextToPrint = getTextToPrint(t);
				if(t.TextToPrint.HasValue())
					return t;
			}

			return tag;
		}

		private List<TemplateTag> GetPopulatedTags(
			List<TemplateTag> templateTags, 
			TruckLoadInventoryAction action,
			Func<bool> canProcess = null)
		{
			var result = new List<TemplateTag>();
			// An empty tag list, or a canProcess that returns false, gives an empty list, not the
			// original tags.
			if(templateTags.None() || (canProcess != null && !canProcess()))
				return result;
			
			result.AddRange(templateTags
				.Select(tag => tag.Clone())
				.Select(clone => GetPopulatedTag(clone, action))
			);
			return result;
		}

		private List<TemplateTag> GetPopulatedTags<T>(
			List<TemplateTag> templateTags,
			TruckLoadInventoryAction action,
			Func<T> getEnumerableData,
			Func<bool> canProcess = null)
			where T: System.Collections.IEnumerable
		{
			var result = new List<TemplateTag>();
			if(templateTags.None() || (canProcess != null && !canProcess()))
				return result;
			
			// Each item gets its own clones of all tags, grouped item by item, so 3 items and 2
			// tags give 6 tags. AddRange runs the Select at once, so each clone is filled with the
			// current item.
			foreach(var item in getEnumerableData())
			{
				var itemLocal = item;
				result.AddRange(templateTags
					.Select(tag => tag.Clone())
					.Select(clone => GetPopulatedTag(clone, action, itemLocal))
				);
			}
			
			return result;
		}
	}
}
