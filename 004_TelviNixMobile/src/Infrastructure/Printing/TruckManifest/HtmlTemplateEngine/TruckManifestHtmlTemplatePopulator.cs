using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting;
using TelviNix.Mobile.Infrastructure.Printing.HtmlPrinting.HtmlTemplateEngine;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.TruckManifest.HtmlTemplateEngine
{
	//NOTE: there are multiple places that attempt to generically handle this functionality to some degree
	//		as a result this class is using the same basic logic of creating an instance of 
	//		TruckManifestTemplateTagContextRepository and then passing this repository into the base class
	//		BaseHtmlTemplatePopulator class for processing
	public class TruckManifestHtmlTemplatePopulator : BaseHtmlTemplatePopulator
	{
		/// <summary>
		/// The retriever comes from IoC here, unlike the plain-text populator, which receives it
		/// through its constructor.
		/// </summary>
		private readonly TruckManifestTagValueRetriever tagValueRetriever;
		private readonly TruckLoadInventoryAction truckLoadInventoryAction;

		public TruckManifestHtmlTemplatePopulator(string template, TruckLoadInventoryAction action) : 
			base(template, new TruckManifestTemplateTagContextRepository())
		{
			tagValueRetriever = IoC.Resolve<TruckManifestTagValueRetriever>();
			truckLoadInventoryAction = action;
		}

		/// <summary>
		/// Only the line-item tag type is expanded per item. Any other type returns false and is
		/// left for the base class to handle.
		/// </summary>
		protected override bool TryPopulateWithContext(
			Dictionary<HtmlTemplateTag, List<string>> tagMapping, 
			ITemplateTag templateTag, 
			string itemTemplate, 
			out string populatedItemTemplateInternal)
		{
			// The out value must be assigned even when this returns false.
			populatedItemTemplateInternal = string.Empty;
			switch(templateTag.TagType)
			{
				case TemplateTagTypes.TruckInventoryLineItems:
					return TryPopulateWithContextInternal(
						tagMapping,
						truckLoadInventoryAction?.PrintItemsForTemplate?.ToList(),
						itemTemplate, 
						out populatedItemTemplateInternal);
				default:
					return false;
			}
		}

		protected override string GetTagValue(ITemplateTag templateTag)
		{
			return tagValueRetriever.GetTagValue(templateTag, truckLoadInventoryAction);
		}

		protected override string GetTagValue<T>(ITemplateTag templateTag, T data)
		{
			return tagValueRetriever.GetTagValue(templateTag, truckLoadInventoryAction, data);
		}
	}
}
