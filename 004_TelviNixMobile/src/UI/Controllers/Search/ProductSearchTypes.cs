/*
 * Flags choosing which product codes a search includes; each member is one bit, so values combine
 * with bitwise OR, e.g. ActiveProductCodes | HardGoods gives 0x0A.
 */
using System;

namespace TelviNix.Mobile.UI.Controllers.Search
{
    [Flags]
    public enum ProductSearchTypes
    {
        None = 0x00,
        AllProductCodes = 0x01,
        ActiveProductCodes = 0x02,
        FullProductCodes = 0x04, 
        HardGoods = 0x08,
        ContainerProductCodes = 0x10,
        BulkProductCodes = 0x20,
        InitializableProductCodes = 0x40,
        ServiceProductCodes = 0x80,
        AssetAdvancedSearch = 0x100,
        CompleteAdvancedSearch = 0x200
    }
}
