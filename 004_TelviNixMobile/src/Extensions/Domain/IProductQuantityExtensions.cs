/*
 * Finds the quantity entries that belong to a product and sums those going in one direction, ship
 * or return.
 */
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Extensions.Domain;

public static class IProductQuantityExtensions
{
    public static decimal DirectionQuantity(this IEnumerable<IProductQuantity> quantities, Product product, bool isShip)
    {
        if (quantities == null) return 0;
        
        return quantities.ForProduct(product).Where(pq => pq.IsShip == isShip).Sum(pq => pq.Quantity);
    }

    public static IEnumerable<IProductQuantity> ForProduct(this IEnumerable<IProductQuantity> quantities, Product product)
    {
        // An entry matches only when its product code, hard good code and service code Ids all
        // equal the product's; a missing code equals another missing code. For example, a product
        // with product code Id 5 and no other codes matches entries with Id 5 and no other codes,
        // but not an entry that also has a hard good code.
        return quantities
               ?.Where(pq =>
                   // ReSharper disable RedundantNullableFlowAttribute
                   pq.Product?.ProductCode?.Id == product.ProductCode?.Id
                   && pq.Product?.HardGoodProductCode?.Id == product.HardGoodProductCode?.Id
                   && pq.Product?.ServiceProductCode?.Id == product.ServiceProductCode?.Id
                   // ReSharper restore RedundantNullableFlowAttribute
               ) ?? Enumerable.Empty<IProductQuantity>();
    }

}
