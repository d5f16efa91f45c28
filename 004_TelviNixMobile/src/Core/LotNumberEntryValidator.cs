/*
 * Checks lot number text against specifications. ValidateEntry wraps the text as a tag value and
 * tests it with the injected ValidLotNumberSpecification. ProcessCompoundOrLotScan parses the text
 * as a hardware scan and tests it with a specification that accepts a plain lot number or one
 * taken from a compound scan. It returns the parsed item together with the result.
 */
using System.Runtime.CompilerServices;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core;

public class LotNumberEntryValidator
{
    private readonly ValidLotNumberSpecification lotNumberSpec;

    public LotNumberEntryValidator(ValidLotNumberSpecification lotNumberSpec)
    {
        this.lotNumberSpec = lotNumberSpec;
    }

    public bool ValidateEntry(string lotNumber)
    {
        var scannedItemToTest = new ScannedItem { Tag = new Tag { Value = lotNumber } };
        return lotNumberSpec.IsSatisfiedBy(scannedItemToTest);
    }

    public (bool success, ScannedItem scannedItem) ProcessCompoundOrLotScan(string lotNumber)
    {
        // The specification is resolved from the container on every call, not injected.
        var compoundScanSpec = IoC.Resolve<ScannedItemSpecificationFactory>().SpecificationFor(
            ScanItemType.LotNumber, ScanItemType.LotNumberFromCompound);
        var scannedItem = ScannedItem.FromHardwareScan(lotNumber);
        var success = compoundScanSpec.IsSatisfiedBy(scannedItem);

        return (success, scannedItem);
    }
}
