/*
 * Finds a holder by its numeric id or by its string value.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live;

public interface IHolderRepository
{
    Holder Get(int holderTId);
    Holder GetByHolderStr(string holderStr);
}
