/*
 * Builds one scanned item specification that covers any number of scan item types.
 */
namespace TelviNix.Mobile.Core.Specifications;

public interface IScannedItemSpecificationFactory
{
    IScannedItemSpecification SpecificationFor(params ScanItemType[] types);
}
