/*
 * Validates a scan that may hold a lot number and a product code together. Without a match on the
 * config's compound pattern, the whole tag is checked as a lot number. With a match, the
 * lot_number and product_code groups are checked and each valid part is added to the scan's
 * compound result. The three specification properties must be assigned before IsSatisfiedBy runs,
 * since they are used without null checks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Models;
using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Core.Specifications;

public class LotNumberFromCompoundSpecification : BaseValidScanSpecification
{

    private readonly DeviceConfig deviceConfig;

    public ValidLotNumberSpecification LotNumberSpecification { get; set; }

    public ValidProductCodeSpecification ProductCodeSpecification { get; set; }

    public ValidHardGoodProductCodeSpecification HardGoodProductCodeSpecification { get; set; }

    public LotNumberFromCompoundSpecification(DeviceConfigManager deviceConfigManager)
    {
        deviceConfig = deviceConfigManager.Current;
    }

    public override bool IsSatisfiedBy(ScannedItem scanned)
    {
        var compoundResult = new List<CompoundPatternResult>();
        // The list is attached to the scan before any check, so the scan ends with a compound
        // result even when validation fails. The entries added below appear in it.
        scanned.CompoundResult = compoundResult;

        var regex = new Regex(deviceConfig.CompoundProductCodeLotPattern);
        var match = regex.Match(scanned.Tag.Value);

        if (!match.Success)
        {
            return LotNumberSpecification.IsSatisfiedBy(scanned);
        }

        var isValidLotNumber = false;
        // Group names are unique, so this list holds zero or one name. With no lot_number group
        // the lot check never runs and the result is false.
        var lotNumberGroup = regex.GetGroupNames().Where(m => m == "lot_number").ToList();

        lotNumberGroup.ForEach(group =>
        {
            var lotNumber = match.Groups[group].Value;
            // The scan's tag is overwritten with just the lot number, so the caller sees the
            // trimmed value afterwards.
            scanned.Tag.Value = lotNumber;

            isValidLotNumber = LotNumberSpecification.IsSatisfiedBy(scanned);
            if (isValidLotNumber)
            {
                compoundResult.Add(new CompoundPatternResult
                {
                    Type = ScanItemType.LotNumber,
                    Value = lotNumber
                });
            }
        });

        var productCodeGroup = regex.GetGroupNames().Where(m => m == "product_code").ToList();
        if (productCodeGroup.None())
        {
            return isValidLotNumber;
        }

        var isValidProductCode = false;
        var isValidHardGood = false;
        productCodeGroup.ForEach(group =>
        {
            var productCode = match.Groups[group].Value;
            var productCodeScan = new ScannedItem
            {
                Tag = new Tag
                {
                    Value = productCode,
                    EntryMethod = scanned.Tag.EntryMethod,
                    TagType = scanned.Tag.TagType
                }
            };

            isValidProductCode = ProductCodeSpecification.IsSatisfiedBy(productCodeScan);
            if (isValidProductCode)
            {
                compoundResult.Add(new CompoundPatternResult
                {
                    Type = ScanItemType.ProductCode,
                    Value = productCode
                });
            }

            // A product code can be recorded both as ProductCode and as HardGood. Either one being
            // valid is enough, alongside a valid lot number.
            isValidHardGood = HardGoodProductCodeSpecification.IsSatisfiedBy(productCodeScan);
            if (!isValidHardGood)
            {
                return;
            }

            compoundResult.Add(new CompoundPatternResult
            {
                Type = ScanItemType.HardGood,
                Value = productCode
            });
        });

        return isValidLotNumber && (isValidProductCode || isValidHardGood);
    }

    public override string LocalizedErrorMessageFor(ScannedItem scanned)
    {
        return InvalidHardGoodProductCodeLotNumber;
    }
}
