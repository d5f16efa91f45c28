/*
 * Looks up a single asset by its numeric id.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public interface IAssetRepository
{
    Asset GetById(int assetId);
}
