using TelviNix.Mobile.UI.Controllers;

namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
/// Vendor receive asset entry in generated product code mode; each entered row can show extra
/// lines such as the capacity.
/// </summary>
public interface IVendorReceiveEnterAssetsWithProductCodeGenerationAdapter : IBaseEnterAssetsAdapter
{
    EnteredItemFormatter EnteredItemFormatter { set; }
}
