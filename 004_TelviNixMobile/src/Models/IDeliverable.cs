/*
 * Shared shape for deliverable items: a product code and ship or return flags.
 */
namespace TelviNix.Mobile.Models;

public interface IDeliverable
{
    ProductCode ProductCode { get; }
    bool IsShip { get; }
    bool IsReturn { get; }
}
