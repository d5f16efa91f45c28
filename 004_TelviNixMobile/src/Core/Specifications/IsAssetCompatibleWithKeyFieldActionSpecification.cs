/*
 * Decides whether a searched asset can be edited by a given key-field action by sorting the asset
 * into one kind and asking the action whether it supports that kind. The kinds are tried in a
 * fixed order: container, bundle, pack, bulk tank, then regular asset. The first kind that fits
 * decides the result, so the later kinds are never checked.
 */
using TelviNix.Mobile.Core.Validators;
using TelviNix.Mobile.Data.Repositories.Live;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Actions;
using static TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.Core.Specifications;

public class IsAssetCompatibleWithKeyFieldActionSpecification : ISpecification<AssetSearchResult>
{
    private readonly KeyFieldAction action;

    private readonly IProductCodeRepository productCodeRepository;

    public IsAssetCompatibleWithKeyFieldActionSpecification(KeyFieldAction action)
    {
        this.action = action;
        productCodeRepository = IoC.Resolve<IProductCodeRepository>();
    }

    public ValidationResult IsSatisfiedBy(AssetSearchResult assetSearchResult)
    {
        // An asset flagged as both a container and a bundle is judged only as a container.
        if (assetSearchResult.IsContainer)
        {
            return action.SupportsContainers
                ? ValidationResult.Valid()
                : ValidationResult.Invalid(CannotEditContainerMessage);
        }

        if (assetSearchResult.IsBundle)
        {
            return action.SupportsBundles
                ? ValidationResult.Valid()
                : ValidationResult.Invalid(CannotEditBundleMessage);
        }

        if (assetSearchResult.IsPack)
        {
            return action.SupportsPacks
                ? ValidationResult.Valid()
                : ValidationResult.Invalid(CannotEditPackMessage);
        }

        // Bulk tank status comes from the stored product code. When no product code is found for
        // the id, the asset counts as not a bulk tank and falls to the regular-asset rule.
        if (IsBulkTank(assetSearchResult))
        {
            return action.SupportsBulkTanks
                ? ValidationResult.Valid()
                : ValidationResult.Invalid(SelectedBulkAssetErrorMessageX0);
        }

        return action.SupportsRegularAssets
            ? ValidationResult.Valid()
            : ValidationResult.Invalid(action.CannotEditRegularAssetMessage);
    }

    private bool IsBulkTank(AssetSearchResult assetSearchResult)
    {
        var productCode = productCodeRepository.Get(assetSearchResult.ProductCodeId);
        return productCode?.IsBulkTank ?? false;
    }
}
