/*
 * Immutable parsed product code whose equality and hash use only name, capacity and unit, so codes
 * that differ only in description or ownership compare equal.
 */
namespace TelviNix.Mobile.Models;

public class CompositeProductCode : IEquatable<CompositeProductCode>
{
    public CompositeProductCode(string coreProductCodeName, string coreProductCodeDescription, decimal? capacity, string capacityUnitOfMeasure, AssetOwnership assetOwnership)
    {
        // Nulls become empty strings and a missing capacity becomes 0, which keeps GetHashCode and
        // the formatted text from hitting null.
        CoreProductCodeName = coreProductCodeName ?? string.Empty;
        CoreProductCodeDescription = coreProductCodeDescription ?? string.Empty;
        Capacity = capacity.GetValueOrDefault();
        CapacityUnitOfMeasure = capacityUnitOfMeasure ?? string.Empty;
        AssetOwnership = assetOwnership;
    }

    public string CoreProductCodeDescription { get; }
    public string CoreProductCodeName { get; }
    public decimal Capacity { get; }
    public string CapacityUnitOfMeasure { get; }
    public string NameDescriptionCapacityFormatted => $"{CoreProductCodeName} {CoreProductCodeDescription} {Capacity:F3} {CapacityUnitOfMeasure}";
    public AssetOwnership AssetOwnership { get; }

    public bool Equals(CompositeProductCode other)
    {
        if (other == null) return false;
        return CoreProductCodeName == other.CoreProductCodeName
            && Capacity == other.Capacity
            && CapacityUnitOfMeasure == other.CapacityUnitOfMeasure;
    }

    public override bool Equals(object obj)
    {
        if (obj == null) return false;
        // Requires exactly the same runtime type, so a subclass instance never equals a base
        // instance.
        if (GetType() != obj.GetType()) return false;
        return Equals(obj as CompositeProductCode);
    }

    public override int GetHashCode()
    {
        // Mixes the same three fields that Equals compares, so equal codes produce equal hashes.
        return ((unchecked((17 * 23) + CoreProductCodeName.GetHashCode()) * 23) + Capacity.GetHashCode()) * 23 + CapacityUnitOfMeasure.GetHashCode();
    }
}
