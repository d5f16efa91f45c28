/*
 * Stores newly recorded bulk tanks in the live database and finds them again by track number or
 * serial number. When a row holds a product code id or a capacity unit id, it fills in that
 * product code or unit through the reference repositories.
 */
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Data.Tables;
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
  public class NewBulkTanksRepository : BaseRepository<NewBulkTanksTable, BulkTank>
  {
    private readonly ProductCodeRepository productCodeRepository;
    private readonly UnitOfMeasureRepository unitOfMeasureRepository;

    public NewBulkTanksRepository(IDatabaseManager databaseManager, ProductCodeRepository productCodeRepository,
      UnitOfMeasureRepository unitOfMeasureRepository)
      : base(DatabaseType.Live, databaseManager)
    {
      this.productCodeRepository = productCodeRepository;
      this.unitOfMeasureRepository = unitOfMeasureRepository;
    }

    public void Insert(BulkTank bulkTank)
    {
      Insert(NewBulkTanksTable.From(bulkTank));
    }

    /// <summary>
    /// The match is exact equality on TrackNum, so the caller must pass the value in the form it
    /// was stored.
    /// </summary>
    public BulkTank GetByTrackNum(string scrubbedTrackNum)
    {
      return GetFirstItemAsModel(nbt => nbt.TrackNum == scrubbedTrackNum);
    }

    /// <summary>
    /// The serial number is compared with the CrossRef column, and the first matching row is
    /// returned.
    /// </summary>
    public BulkTank GetBySerialNumber(string scrubbedSerialNumber)
    {
      return GetFirstItemAsModel(nbt => nbt.CrossRef == scrubbedSerialNumber);
    }

    /// <summary>
    /// When an id is missing, ProductCode or MaxCapacityUnitOfMeasure stays null; when ids are
    /// present, each conversion runs up to two extra lookups.
    /// </summary>
    protected override BulkTank ConvertToModel(NewBulkTanksTable table)
    {
      ProductCode productCode = table.ProductCodeId.HasValue ? productCodeRepository.Get(table.ProductCodeId.Value) : null;
      UnitOfMeasure maxCapacityUom = table.MaxCapacityUnitOfMeasure.HasValue ? unitOfMeasureRepository.Get(table.MaxCapacityUnitOfMeasure.Value) : null;

      return new BulkTank
      {
        TrackNum = table.TrackNum,
        CrossRef = table.CrossRef,
        HolderStr = table.HolderStr,
        MaxCapacity = table.MaxCapacity,
        MaxCapacityUnitOfMeasure = maxCapacityUom,
        ProductCode = productCode
      };
    }
  }
}
