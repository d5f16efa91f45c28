namespace TelviNix.Mobile.Core.ProductCodeGeneration
{
    /// <summary>
    /// A parsed "{...}" token of a product code template.
    /// </summary>
    public abstract class ProductCodeToken
    {
    }

    /// <summary>
    /// "{AssetFamilyName}": the asset family's initialization code or name.
    /// </summary>
    public class AssetFamilyNameToken : ProductCodeToken
    {
    }

    /// <summary>
    /// "{CAI:...}": a custom asset info value, as its specifier describes.
    /// </summary>
    public class CustomAssetInfoToken : ProductCodeToken
    {
        public CustomAssetInfoToken(CustomAssetInfoSpecifier specifier)
        {
            Specifier = specifier;
        }

        public CustomAssetInfoSpecifier Specifier { get; }
    }

    /// <summary>
    /// "{Combo:...}": a product code part looked up from a combination of custom asset infos.
    /// </summary>
    public class CombinationToken : ProductCodeToken
    {
        public CombinationToken(CombinationSpecifier specifier)
        {
            Specifier = specifier;
        }

        public CombinationSpecifier Specifier { get; }
    }
}
