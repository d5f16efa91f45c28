/*
 * Reports whether a scan string is compound, along with a CompoundScanResult.
 */
namespace TelviNix.Mobile.Core;

public interface ICompoundScanValidator
{
    (bool isCompound, CompoundScanResult result) ValidateCompoundScan(string scan);
}
