/*
 * Answers whether any blocked asset matches a given string identifier.
 */
namespace TelviNix.Mobile.Data.Repositories.Live;

public interface IBlockedAssetsRepository
{
    bool ContainsAssetWith(string identifier);
}
