/*
 * Looks up a single order item owner flag by id.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Reference;

public interface IOrderItemOwnerFlagRepository
{
    OrderItemOwnerFlag Get(int id);
}
