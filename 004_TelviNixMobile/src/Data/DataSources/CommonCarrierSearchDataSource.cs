/*
 * Feeds common carriers from the reference repository into a search list. Search relies on the
 * repository's matching and then drops entries whose id is zero or below. Default items are every
 * carrier ordered by CarrierName. GetByMId always returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Data.Repositories.Reference;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;

namespace TelviNix.Mobile.Data.DataSources
{
    public class CommonCarrierSearchDataSource : ISearchDataSource<CommonCarrier>
    {
        private readonly CommonCarrierRepository repository;

        public CommonCarrierSearchDataSource()
        {
            repository = IoC.Resolve<CommonCarrierRepository>();
        }

        public async Task<CommonCarrier> Initialize(IAdapter adapter)
        {
            return await Task.FromResult((CommonCarrier)null);
        }

        public IList<CommonCarrier> Search(string filter, Action cancellationCheckpoint = null)
        {
            return repository.SearchCommonCarriers(filter)
                .Where(cc => cc.Id > 0) // Don't show "On File"
                .ToList();
        }

        public int TotalItemsAvailable()
        {
            // The repository's count is used, which may include entries that Search leaves out.
            return repository.CountCommonCarriers();
        }

        public IList<CommonCarrier> GetDefaultItems()
        {
            // Unlike Search, this keeps carriers with ids of zero or below, and it sorts with the
            // default string comparer.
            return repository.GetAll()
                .OrderBy(cc => cc.CarrierName)
                .ToList();
        }

        public CommonCarrier GetById(int id)
        {
            return repository.Get(id);
        }

        public CommonCarrier GetByMId(string mId)
        {
            return null;
        }
    }
}
