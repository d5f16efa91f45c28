/*
 * Asks the asset search service whether a tag was used before, and returns the localized
 * barcode-already-used message if it was. A null response, null data or a true PreviouslyUsed flag
 * all count as used, and only an explicit false passes.
 */
using System.Threading.Tasks;

using TelviNix.Mobile.Core.Services;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;

namespace TelviNix.Mobile.Core.Validators;

public class BarcodeUnusedValidator : IBarcodeUnusedValidator
{
    private readonly IAssetsSearchService assetsSearchService;

    public BarcodeUnusedValidator(IAssetsSearchService assetsSearchService)
    {
        this.assetsSearchService = assetsSearchService;
    }

    public async Task<(bool isValid, string message)> ValidateTagAndSerialNumber(string tag)
    {
        var response = await assetsSearchService.CheckAssetTagPreviouslyUsed(tag);
        if (response?.Data?.PreviouslyUsed != false)
        {
            return new(false, LocalizableStrings.BarcodeAlreadyUsed);
        }

        return new(true, null);
    }
}
