/*
 * Returns electronic guide number types in a map keyed by int.
 */
using TelviNix.Mobile.Models.ElectronicGuideNumbers;

namespace TelviNix.Mobile.Data.Repositories.Live;

public interface IElectronicGuideNumberTypeRepository
{
    IDictionary<int, ElectronicGuideNumberType> GetAllAsMap();
}
