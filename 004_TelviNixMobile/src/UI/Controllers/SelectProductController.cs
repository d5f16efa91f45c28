/*
 * Checks and packages a product choice for a product-entry workflow, using ProductEntryOptions
 * read from the workflow data in the constructor. IsInvalidProductCodeSelection rejects a code
 * with no Id or one in the excluded list. When the options ask for it, it also rejects a code that
 * the not-fully-tracked specification fails at the current action's working location. The last two
 * cases play a sound and show a toast. GetResult builds entries of quantity one from the product's
 * regular, hard good and service codes and returns them in one ProductEntryResult.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Models;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class SelectProductController : BaseSelectProductController<SelectProductController>
    {
        private readonly IsNotFullyTrackedProductCodeSpecification isNotFullyTrackedProductCodeSpecification;
        private readonly ProductEntryOptions options;

        public SelectProductController(ISelectProductAdapter adapter)
            : base(adapter)
        {
            isNotFullyTrackedProductCodeSpecification = IoC.Resolve<IsNotFullyTrackedProductCodeSpecification>();
            options = Workflow.GetData<ProductEntryOptions>(Workflow.WorkflowOptionsKey);
        }

        protected override bool IsInvalidProductCodeSelection(ProductCode productCode)
        {
            if (productCode?.Id is null)
            {
                return true;
            }

            // A null exclusion list becomes empty, so no code is excluded.
            var excludedProductCodeIds = options.ExcludedProductCodeIds?.ToList() ?? new();

            if (excludedProductCodeIds.Contains(productCode.Id))
            {
                Adapter.PlaySound(Sound.SelectionNeeded);
                Adapter.ShowToast(options.ExcludedProductCodeErrorMessage);
                return true;
            }

            if (options.ExcludeFullyTrackedProductCodes)
            {
                // The working location is taken from the current action and is null when there is
                // no current action.
                var result = isNotFullyTrackedProductCodeSpecification.IsSatisfiedBy(productCode, AppData.CurrentAction?.WorkingLocationId);
                if (result.IsInvalid)
                {
                    Adapter.PlaySound(Sound.SelectionNeeded);
                    Adapter.ShowToast(result.ErrorMessage);
                    return true;
                }
            }

            return false;
        }

        protected override object GetResult()
        {
            // The regular product code becomes a not-scanned asset entry with quantity 1 and the
            // current UTC time. It carries the owner flag, and IsShip comes from the entry mode.
            var nsAssetEntry = Product.ProductCode.NullOr(pc =>
                new NotScannedAssetEntry
                {
                    ProductCode = pc,
                    OrderItemOwnerFlag = OwnerFlag,
                    Quantity = 1,
                    EnteredAt = DateTime.UtcNow,
                    IsShip = options.EntryMode.CanShip()
                });

            // The hard good entry stores only the owner flag's Id, which is null without a flag,
            // and a decimal quantity of one.
            var hardGoodEntry = Product.HardGoodProductCode.NullOr(hg =>
                new HardGoodEntry
                {
                    HardGoodProductCode = hg,
                    OrderItemOwnerFlagId = OwnerFlag?.Id,
                    Quantity = decimal.One
                });

            var serviceItemEntry = Product.ServiceProductCode.NullOr(si =>
                new ServiceItemEntry
                {
                    ServiceProductCode = si
                });

            return new ProductEntryResult
            {
                NotScannedEntryResult = nsAssetEntry.NullOr(ns => new NotScannedEntryResult
                {
                    Assets = new List<NotScannedAssetEntry> { nsAssetEntry }
                }),
                HardGoodEntry = hardGoodEntry,
                ServiceItemEntry = serviceItemEntry
            };
        }
    }
}
