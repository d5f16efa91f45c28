/*
 * Decides whether a raw hardware scan is a compound barcode carrying both a product code and a lot
 * number, and if so returns the parts taken from it. The specification factory supplies the
 * compound rule, and CompoundScanResult bundles the parsed item with the two values and the
 * hard-good product code.
 */
using System.Linq;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core
{
    public class CompoundScanValidator : ICompoundScanValidator
    {
        private readonly IScannedItemSpecificationFactory specificationFactory;

        public CompoundScanValidator(IScannedItemSpecificationFactory specificationFactory)
        {
            this.specificationFactory = specificationFactory;
        }

        public (bool isCompound, CompoundScanResult? result) ValidateCompoundScan(string scan)
        {
            if (scan.DoesNotHaveValue())
            {
                return (false, null);
            }

            var item = ScannedItem.FromHardwareScan(scan);
            var compoundSpecification = specificationFactory.SpecificationFor(ScanItemType.ProductCodeWithLotCompound);
            // Short-circuiting means CompoundResult is read only once the specification accepts
            // the item; an empty result list also counts as not compound.
            if (!compoundSpecification.IsSatisfiedBy(item) || item.CompoundResult.None())
            {
                return (false, null);
            }

            var result = new CompoundScanResult
            {
                ScannedItem = item,
                ProductCodeValue = item.CompoundResult.FirstOrDefault(c => c.Type == ScanItemType.ProductCode)?.Value,
                LotNumberValue = item.CompoundResult.FirstOrDefault(c => c.Type == ScanItemType.LotNumber)?.Value,
                HardGoodProductCode = item.Item as HardGoodProductCode,
            };

            // The result is returned only when all three parts were found, so a partial match such
            // as a lot number with no product code yields (false, null).
            var matchFound = result.ProductCodeValue.HasValue()
                && result.LotNumberValue.HasValue()
                && result.HardGoodProductCode is not null;

            return (matchFound, matchFound ? result : null);
        }
    }

    public class CompoundScanResult
    {
        public ScannedItem ScannedItem { get; set; }
        public string ProductCodeValue { get; set; }
        public string LotNumberValue { get; set; }
        public HardGoodProductCode HardGoodProductCode { get; set; }
    }
}
