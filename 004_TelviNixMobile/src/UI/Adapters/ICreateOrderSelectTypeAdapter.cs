using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters;

/// <summary>
///     Screen for the user to select the type of order to create.
/// </summary>
public interface ICreateOrderSelectTypeAdapter : IActionAdapter
{
    /// <summary>
    ///     Set the list of order types available for selection.
    /// </summary>
    List<OrderType> OrderTypes { set; }

    /// <summary>
    ///     The action to use when an order type is selected.
    /// </summary>
    Action<OrderType> OrderTypeSelected { set; }

    /// <summary>
    ///     Set the selected order type.
    /// </summary>
    OrderType SelectedOrderType { set; }

    /// <summary>
    ///     Set a text header that is shown above the order types.
    /// </summary>
    string OrderTypeHeader { set; }
}
