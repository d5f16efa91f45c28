/*
 * Pairs lot numbers with quantities, as whole numbers for assets and as decimals for hard goods.
 * It also converts lists of these pairs to and from the REST API models. Each mapping copies the
 * lot number and quantity item by item into a new list and keeps the order. A null list is passed
 * back as null rather than as an empty list.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using TelviNix.RestApi.Interface.Models;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// Shared shape for both forms; T is the quantity type.
    /// </summary>
    public abstract class LotNumberWithQuantityBase<T>
    {
        public string LotNumber { get; set; }
        public T Quantity { get; set; }
    }
    
    /// <summary>
    /// The debugger shows each entry as its lot number and quantity joined by a colon.
    /// </summary>
    [DebuggerDisplay("{LotNumber}:{Quantity}")]
    public class LotNumberWithQuantity : LotNumberWithQuantityBase<int>
    {
        public static List<LotNumberQuantity> MapToApi(List<LotNumberWithQuantity> lotNumberQuantities)
        {
            if (lotNumberQuantities == null)
            {
                return null;
            }

            return lotNumberQuantities
                .Select(q => new LotNumberQuantity
                {
                    LotNumber = q.LotNumber,
                    Quantity = q.Quantity,
                })
                .ToList();
        }

        /// <summary>
        /// Takes decimal-quantity entries even though it is declared on the whole-number class; it
        /// builds the same output as LotNumberWithDecimalQuantity.MapToApi.
        /// </summary>
        public static List<LotNumberDecimalQuantity> MapToApi(List<LotNumberWithDecimalQuantity> lotNumberQuantities)
        {
            if (lotNumberQuantities == null)
            {
                return null;
            }

            return lotNumberQuantities
                .Select(q => new LotNumberDecimalQuantity()
                {
                    LotNumber = q.LotNumber,
                    Quantity = q.Quantity,
                })
                .ToList();
        }

        /// <summary>
        /// Builds new local entries from API quantities, one per item and in the same order.
        /// </summary>
        public static List<LotNumberWithQuantity> MapFromApi(List<LotNumberQuantity> lotNumberQuantities)
        {
            if (lotNumberQuantities == null)
            {
                return null;
            }

            return lotNumberQuantities
                .Select(q => new LotNumberWithQuantity
                {
                    LotNumber = q.LotNumber,
                    Quantity = q.Quantity,
                })
                .ToList();
        }
    }

    [DebuggerDisplay("{LotNumber}:{Quantity}")]
    public class LotNumberWithDecimalQuantity : LotNumberWithQuantityBase<decimal>
    {
        /// <summary>
        /// Decimal quantities are copied unchanged, with no rounding, so fractional hard-good
        /// amounts reach the API intact.
        /// </summary>
        public static List<LotNumberDecimalQuantity> MapToApi(List<LotNumberWithDecimalQuantity> lotNumberQuantities)
        {
            if (lotNumberQuantities == null)
            {
                return null;
            }
        
            return lotNumberQuantities
                .Select(q => new LotNumberDecimalQuantity()
                {
                    LotNumber = q.LotNumber,
                    Quantity = q.Quantity,
                })
                .ToList();
        }
        
        public static List<LotNumberWithDecimalQuantity> MapFromApi(List<LotNumberDecimalQuantity> lotNumberQuantities)
        {
            if (lotNumberQuantities == null)
            {
                return null;
            }

            return lotNumberQuantities
                .Select(q => new LotNumberWithDecimalQuantity
                {
                    LotNumber = q.LotNumber,
                    Quantity = q.Quantity,
                })
                .ToList();
        }
    }
}
