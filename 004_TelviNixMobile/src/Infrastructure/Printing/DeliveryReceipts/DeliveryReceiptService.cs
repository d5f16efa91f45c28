/*
 * Builds a printable Receipt for a delivery action. A template is chosen for the action, its tags
 * are filled from the action, and the layout engine's lines are turned one by one into signature,
 * logo, barcode or text elements. The logo repository and session only decide whether the layout
 * includes a logo for the user's default location.
 */
using System.Linq;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts.TemplateEngine;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.DeliveryReceipts
{
	public class DeliveryReceiptService
	{
		private readonly DeliveryReceiptTemplateFactory templateFactory;
		private readonly TemplatePopulator templatePopulator;
		private readonly DeliveryReceiptLogoRepository deliveryReceiptLogoRepository;
		private readonly AuthenticationSession authenticationSession;

		public DeliveryReceiptService()
		{
			templateFactory = IoC.Resolve<DeliveryReceiptTemplateFactory>();
			templatePopulator = IoC.Resolve<TemplatePopulator>();
			deliveryReceiptLogoRepository = IoC.Resolve<DeliveryReceiptLogoRepository>();
			authenticationSession = IoC.Resolve<AuthenticationSession>();
		}

		/// <summary>
		/// Returns null when the factory has no template for the action, so callers must handle a
		/// missing receipt. Tags are populated before layout so that the printed lines carry the
		/// action's values.
		/// </summary>
		public Receipt CreateReceipt(BaseDeliveryAction action, bool textOnly = false)
		{
			var template = templateFactory.CreateTemplate(action);

			if (template == null)
			{
				return null;
			}

			templatePopulator.PopulateTagValues(template, action);

			return CreateReceipt(template, textOnly);
		}

		private Receipt CreateReceipt(TemplateDocument template, bool textOnly)
		{
			var layoutEngine = new PrintLayoutEngine();
			
			var receipt = new Receipt(template.CodePage, template.LineSpacing, template.Fonts);

			// Get all the printable tokens from the logo
			var logo = deliveryReceiptLogoRepository.GetForLocation(authenticationSession.DefaultLocationTId.GetValueOrDefault());
			// False when no logo exists for the location or it has no converted data. A session
			// with no default location looks up location 0.
			var logoTemplatePresent = logo?.ConvertedLogoBase64.HasValue() == true;

			// Print all the receipt templates
			var lines = layoutEngine.GetPrintableLines(template, logoTemplatePresent, template.LineSpacing, textOnly).ToArray();

			// Each line becomes at most one element, checked in the order signature, logo,
			// barcode, text. A line matching none of these adds nothing.
			foreach (var line in lines)
			{
				if (line.Signature != null)
				{
					receipt.AddSignature(line.Signature);
				}
				else if (line.LogoPrintCommand.HasValue())
				{
					// When printing bitmaps in ZPL, they are in base64 format rather than plain JBIG.
					// We still need to keep JBIG format so that other printers can leverage the logo image.
					var logoBytes = System.Convert.FromBase64String(line.LogoPrintCommand);
					receipt.AddLogo(logoBytes);
				}
				else if (line.BarcodedText.HasValue())
				{
					receipt.AddBarcode(line.BarcodedText, line.BarcodeHeight, line.AbsolutePositionX);
				}
				else if (line.Text != null)
				{
					receipt.AddText(line.Text);
				}
			}

			return receipt;
		}
	}
}
