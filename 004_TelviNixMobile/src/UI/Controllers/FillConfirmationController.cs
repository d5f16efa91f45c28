/*
 * Builds the list of summary rows for the fill confirmation screen and hands it to the adapter
 * once base initialization has finished. The filled-asset count row is always first. The product
 * code name, its description and the lot number follow only when they hold text, so a fill with
 * none of them shows a single row.
 */
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers
{
    public class FillConfirmationController : BaseActionController<IFillConfirmationAdapter, FillAction, FillConfirmationController>
    {
        public FillConfirmationController(IFillConfirmationAdapter adapter) : base(adapter)
        {
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            var summaryItems = new[] {new ActionSummaryItem
            {
                LabelText = Localization.LocalizableStrings.LabelSummaryAssetsFilled,
                AssetCount = Action.AllAssetsCount
            }}.ToList();

            var productCode = Action.GetActionData<ProductCode>(ActionDataType.ProductCode);

            // The description row depends on the name row: a product code with a description but
            // no name adds neither row.
            if (productCode != null && productCode.Name.HasValue())
            {
                summaryItems.Add(new ActionSummaryItem
                {
                    LabelText = Localization.LocalizableStrings.LabelProductCode,
                    ValueText = productCode.Name
                });

                if (productCode.Description.HasValue())
                {
                    summaryItems.Add(new ActionSummaryItem
                    {
                        LabelText = Localization.LocalizableStrings.LabelProductCodeDescription,
                        ValueText = productCode.Description
                    });
                }
            }

            var lotNumber = Action.LotNumber;

            // TagValueOrDefault is read twice, once to test for text and once for the row value,
            // so an empty lot adds no row.
            if (lotNumber.TagValueOrDefault().HasValue())
            {
                summaryItems.Add(new ActionSummaryItem
                {
                    LabelText = Localization.LocalizableStrings.LabelLotNumber,
                    ValueText = lotNumber.TagValueOrDefault()
                });
            }

            Adapter.SummaryData = summaryItems;
        }
    }
}
