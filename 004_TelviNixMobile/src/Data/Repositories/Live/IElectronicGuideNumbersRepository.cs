/*
 * Finds the electronic guide number for one asset on a given trip and truck location.
 */
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.ElectronicGuideNumbers;

namespace TelviNix.Mobile.Data.Repositories.Live;

public interface IElectronicGuideNumbersRepository
{
    public ElectronicGuideNumber GetFor(int assetId, string tripNumber, int truckLocationId);
}
