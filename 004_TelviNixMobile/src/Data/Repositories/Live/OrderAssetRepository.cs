/*
 * Reads the assets reserved against an order from the live database and maps each row to an
 * OrderAsset.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
  public class OrderAssetRepository : BaseRepository<OrderAssetsTable, OrderAsset>
  {
    public OrderAssetRepository(IDatabaseManager databaseManager) : base(DatabaseType.Live, databaseManager)
    {
    }

    /// <summary>
    /// Returns every asset row with this order id, with no other filter.
    /// </summary>
    public IEnumerable<OrderAsset> GetReservedAssetsFor(int orderId)
    {
      return GetListAsModels(oa => oa.OrderId == orderId);
    }

    protected override OrderAsset ConvertToModel(OrderAssetsTable table)
    {
      return new OrderAsset
      {
        Id = table.Id,
        OrderId = table.OrderId,
        AssetId = table.AssetId,
        TrackNum = table.TrackNum,
        CrossRef = table.CrossRef,
        ProductCodeId = table.ProductCodeId
      };
    }
  }
}
