/*
 * Returns the full list of temporary tag ranges in one call.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public interface ITemporaryTagRangeRepository
{
    List<TemporaryTagRange> GetAllTemporaryTagRanges();
}
