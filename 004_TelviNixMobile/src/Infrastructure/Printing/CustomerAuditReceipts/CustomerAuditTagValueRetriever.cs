/*
 * Resolves the text printed for each tag of a customer audit receipt template, choosing the lookup
 * by the kind of row being printed. The constructor loads the receipt logo for the session's
 * default location once, and every later Logo tag returns that cached value. GetTagValue<T> sends
 * asset rows to GetAssetTagValue and product-quantity rows to GetProductQuantityTagValue. Each of
 * those handles only its own tag types and passes the rest to the action-level GetTagValue, which
 * falls back to the tag's own TextToPrint.
 */
using System.Globalization;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting;
using TelviNix.Mobile.Infrastructure.Printing.ReceiptPrinting.TemplateEngine;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;

namespace TelviNix.Mobile.Infrastructure.Printing.CustomerAuditReceipts;

public class CustomerAuditTagValueRetriever
{
	/// <summary>
	/// Stays null when the repository returns no logo or throws, so Logo tags then return null.
	/// </summary>
	private readonly string logoBase64;

	public CustomerAuditTagValueRetriever(IPreferencesManager preferencesManager, ReceiptLogoRepository receiptLogoRepository, IEventTracker eventTracker)
	{
		// A missing default location becomes 0, and that 0 is still looked up and logged.
		var locationId = preferencesManager.AuthenticationSession.DefaultLocationTId ?? 0;

		// A failed logo lookup is only tracked and not rethrown, so it never stops the retriever
		// from being built.
		try
		{
			logoBase64 = receiptLogoRepository.GetForLocation(locationId)?.ConvertedLogoBase64;
		}
		catch (Exception e)
		{
			eventTracker.TrackException(e, new Dictionary<string, string> { { "locationId", locationId.ToString() } });
		}
	}

	public string GetTagValue<T>(TemplateDetails templateDetails, ITemplateTag templateTag, CustomerAuditAction action, T context)
	{
		if (templateDetails == null || templateTag == null)
		{
			return string.Empty;
		}

		if (context == null)
		{
			return GetTagValue(templateDetails, templateTag, action);
		}

		// The asset pattern is tested first, so a context that is both an AssetEntryBase and an
		// IProductCodeQuantity is printed as an asset. Any other type gets action-level values.
		return context switch
		{
			AssetEntryBase asset => GetAssetTagValue(templateDetails, templateTag, action, asset),
			IProductCodeQuantity productQuantity => GetProductQuantityTagValue(templateDetails, templateTag, action, productQuantity),
			_ => GetTagValue(templateDetails, templateTag, action)
		};
	}

	public string GetTagValue(TemplateDetails templateDetails, ITemplateTag templateTag, CustomerAuditAction action)
	{
		if (templateDetails == null || templateTag == null || action == null)
		{
			return string.Empty;
		}

		switch (templateTag.TagType)
		{
			// Structural and literal tags carry no action data. They break out and return their
			// own TextToPrint, as do tag types this switch does not list.
			case TemplateTagTypes.Template:
			case TemplateTagTypes.Head:
			case TemplateTagTypes.Foot:
			case TemplateTagTypes.Body:
			case TemplateTagTypes.Linespacing:
			case TemplateTagTypes.Cr:
			case TemplateTagTypes.SectionHeaderCr:
			case TemplateTagTypes.ReverseLinefeed:
			case TemplateTagTypes.Font:
			case TemplateTagTypes.PrinterFont:
			case TemplateTagTypes.PrinterLineHeight:
			case TemplateTagTypes.CodePage:
			case TemplateTagTypes.Items:
			case TemplateTagTypes.DeliveredItems:
			case TemplateTagTypes.ReturnedItems:
			case TemplateTagTypes.AssetItems:
			case TemplateTagTypes.UniqueAssetItems:
			case TemplateTagTypes.NotScannedAssetItems:
			case TemplateTagTypes.HardGoodItems:
			case TemplateTagTypes.Literal:
				break;
			case TemplateTagTypes.Space:
				// Only a TemplateTag carries Size. Another ITemplateTag, or a size of 0 or less,
				// prints nothing, while Size 3 yields three spaces.
				var tag = templateTag as TemplateTag;
				if (tag == null || tag.Size <= 0)
				{
					return string.Empty;
				}

				return new string(' ', tag.Size);
			case TemplateTagTypes.Logo:
				return logoBase64;
			case TemplateTagTypes.HolderStr:
				if (action.Holder == null)
				{
					return string.Empty;
				}

				var holderMessage = action.Holder.Name;

				// For example, name "North" with MId "12" gives "North (12)", and with no MId it
				// gives just "North".
				if (action.Holder.MId.HasValue())
				{
					holderMessage += $" ({action.Holder.MId})";
				}

				return holderMessage;
			case TemplateTagTypes.Signature:
				// The image travels on the tag: the signature bytes are written onto the
				// SignatureTemplateTag, or null when there is no signature, while the returned
				// text is the signer's name.
				var signatureTag = templateTag as SignatureTemplateTag;
				if (signatureTag != null)
				{
					signatureTag.ImageBytes = action.SignatureData?.Bytes;
				}

				return action.SignersName;
			case TemplateTagTypes.TotalAssetCount:
				return action.AllAssetsCount;
			case TemplateTagTypes.SignerName:
				var signersName = action.SignersName;

				return !signersName.HasValue() ? string.Empty : $"{LocalizableStrings.SignerName}: {signersName}";
		}

		return templateTag.TextToPrint;
	}

	public string GetAssetTagValue(TemplateDetails templateDetails, ITemplateTag templateTag, CustomerAuditAction action,
			AssetEntryBase asset)
	{
		// Barcode and serial number tags resolve only for a concrete AssetEntry. For other
		// AssetEntryBase rows they reach the action-level lookup and print the tag's TextToPrint.
		if (asset is AssetEntry assetEntry)
		{
			switch (templateTag.TagType)
			{
				case TemplateTagTypes.Barcode:
				case TemplateTagTypes.AssetBarcode:
					return assetEntry.TagForDisplay;

				case TemplateTagTypes.AssetSerialNumber:
					return assetEntry.SerialNumber;
			}
		}

		// Unlike GetTagValue<T>, this method does not check templateTag or asset for null, so
		// callers must pass both.
		switch (templateTag.TagType)
		{
			case TemplateTagTypes.AssetProductCode:
				return asset.ProductCode.Name;
			case TemplateTagTypes.AssetProductCodeShortDesc:
				return asset.ProductCode.ShortDescription;
			default:
				return GetTagValue(templateDetails, templateTag, action);
		}
	}

	public string GetProductQuantityTagValue(TemplateDetails templateDetails, ITemplateTag templateTag,
			CustomerAuditAction action, IProductCodeQuantity productQuantity)
	{
		switch (templateTag.TagType)
		{
			case TemplateTagTypes.PCode:
				return productQuantity.ProductCode.Name;

			case TemplateTagTypes.PDesc:
				return productQuantity.ProductCode.GetDescription();

			case TemplateTagTypes.ItemQuantity:
				// Invariant culture keeps the quantity text the same whatever the device's culture
				// setting.
				return productQuantity.Quantity.ToString(CultureInfo.InvariantCulture);

			default:
				return GetTagValue(templateDetails, templateTag, action);
		}
	}
}
