using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Resolvers;
using Xunit;

namespace TelviNix.Tests.Models;

/// <summary>
/// Product codes split by the configured patterns into core code, capacity, unit and ownership,
/// which decides whether a cylinder counts as company owned.
/// </summary>
public class CompositeProductCodeTests
{
    private static readonly DeviceConfig Settings = new()
    {
        CompositeProductCodeCoreProductCodeNamePattern = "^[A-Z]+",
        CompositeProductCodeCoreProductCodeDescriptionPattern = "^[^,]+",
        CompositeProductCodeCapacityPattern = @"\d+(\.\d+)?",
        CompositeProductCodeUnitOfMeasurePattern = "(L|CF)$",
        CompositeProductCodeCapacityParseCulture = "en-US",
        CompositeProductCodeCompanyOwnershipIdentifier = "CO",
        CompositeProductCodeCustomerOwnershipIdentifier = "CU"
    };

    [Theory]
    [InlineData("OX200CO", "Oxygen, 200 CF", "OX", "Oxygen", 200.0, "CF", AssetOwnership.CompanyOwned)]
    [InlineData("AR50.5CU", "Argon, 50 L", "AR", "Argon", 50.5, "L", AssetOwnership.CustomerOwned)]
    [InlineData("n2", "nitrogen", "n2", "nitrogen", 2.0, "", AssetOwnership.Unknown)]
    public void ProductCodeSplitsIntoItsParts(string name, string description, string core, string coreDescription, double capacity, string unit, AssetOwnership ownership)
    {
        var composite = CompositeProductCodeConfiguration.CreateFrom(Settings)
            .CreateCompositeProductCode(new ProductCode { Id = 1, Name = name, Description = description });

        Assert.Equal(core, composite.CoreProductCodeName);
        Assert.Equal(coreDescription, composite.CoreProductCodeDescription);
        Assert.Equal((decimal)capacity, composite.Capacity);
        Assert.Equal(unit, composite.CapacityUnitOfMeasure);
        Assert.Equal(ownership, composite.AssetOwnership);
    }

    [Theory]
    [InlineData("OX200CO", null, true, true)]
    [InlineData("OX200CU", null, true, false)]
    [InlineData("OX200CU", OwnershipTypes.CompanyOwned, true, true)]
    [InlineData("OX200CO", null, false, false)]
    public void CylinderIsCompanyOwnedByItsOwnershipOrItsProductCode(string name, OwnershipTypes? ownership, bool inferFromCodes, bool expected)
    {
        var settings = new DeviceConfig
        {
            CompositeProductCodeCompanyOwnershipIdentifier = inferFromCodes ? "CO" : null,
            CompositeProductCodeCustomerOwnershipIdentifier = "CU"
        };
        var cylinder = new AssetEntry
        {
            ProductCode = new ProductCode { Id = 1, Name = name },
            Ownership = ownership == null ? null : new Ownership { OwnershipTypeId = ownership.Value }
        };

        Assert.Equal(expected, AssetOwnershipResolver.CreateFrom(settings).IsCompanyOwnedAsset(cylinder));
    }
}
