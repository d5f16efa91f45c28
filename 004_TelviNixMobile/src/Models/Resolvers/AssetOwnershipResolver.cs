namespace TelviNix.Mobile.Models.Resolvers
{
    public class AssetOwnershipResolver
    {
        private CompositeProductCodeConfiguration eds;

        /// <summary>
        /// Keeps the configuration used to infer ownership from product codes.
        /// </summary>
        public AssetOwnershipResolver(CompositeProductCodeConfiguration compositeProductCodeConfiguration)
        {
            this.eds = compositeProductCodeConfiguration;
        }

        public static AssetOwnershipResolver CreateFrom(DeviceConfig deviceConfig)
        {
            return new AssetOwnershipResolver(CompositeProductCodeConfiguration.CreateFrom(deviceConfig));
        }

        /// <summary>
        /// Returns true or false depending on whether the given asset/track number is considered owned by the company or not, utilizing an EDS ruleset if necessary.
        /// </summary>
        /// <param name="assetEntry">The asset/track number to check.</param>
        public bool IsCompanyOwnedAsset(AssetEntry assetEntry)
        {
            // A null entry is treated as not company owned.
            if (assetEntry == null)
            {
                return false;
            }

            // Ownership recorded on the asset is checked first and wins over any product code
            // rule.
            if (assetEntry.Ownership?.OwnershipTypeId == OwnershipTypes.CompanyOwned)
            {
                return true;
            }

            // When product-code inference is off, only explicit company ownership counts; any
            // other recorded ownership type gives false.
            if (this.eds.CanInferOwnershipFromProductCodes == false)
            {
                //EDS not enabled, so don't allow check to continue using product codes. Return result.
                return false;
            }

            // Inference uses only the product code, so it can mark as company owned an asset whose
            // own ownership is missing or set to another type.
            return this.eds.CreateCompositeProductCode(assetEntry.ProductCode).AssetOwnership == AssetOwnership.CompanyOwned;
        }

        /// <summary>
        /// Returns true or false depending on whether the given asset/track number is NOT owned by the company or not, utilizing an EDS ruleset if necessary.
        /// </summary>
        /// <param name="assetEntry">The asset/track number to check.</param>
        public bool IsNonCompanyOwnedAsset(AssetEntry assetEntry)
        {
            // Exactly the negation, so a null entry counts as non-company owned.
            return !this.IsCompanyOwnedAsset(assetEntry);
        }

        /// <summary>
        /// Returns true or false depending on whether the given asset/track number has the ownership type specified.
        /// </summary>
        /// <param name="assetEntry">The asset/track number to check.</param>
        /// <param name="assetOwnership">The ownership type to check for.</param>
        public bool AssetMatchesOwnership(AssetEntry assetEntry, AssetOwnership assetOwnership)
        {
            // Every value other than CompanyOwned is handled as non-company owned, so finer
            // ownership types are not told apart.
            if (assetOwnership != AssetOwnership.CompanyOwned)
            {
                return this.IsNonCompanyOwnedAsset(assetEntry);
            }

            return this.IsCompanyOwnedAsset(assetEntry);
        }
    }
}
