/*
 * Scan prefixes. Location, ProductCodeName, AssetFamily, AssetFamilyCollection, Rack and Pressure
 * hold regular-expression escapes, so they match a literal dot or dollar only when used as
 * patterns.
 */
namespace TelviNix.Mobile.Core.Specifications;

public static class PrefixConstants
{
    public const string Location = @"\.";
    public const string ProductCodeId = "P";
    public const string ProductCodeName = @"\$";
    public const string Ownership = "/";
    public const string Trip = "TR";
    public const string AssetFamily = @"AF\.";
    public const string AssetFamilyCollection = @"AC\.";
    public const string Rack = @"RN\.";
    public const string Pressure = @"P\.";
}
