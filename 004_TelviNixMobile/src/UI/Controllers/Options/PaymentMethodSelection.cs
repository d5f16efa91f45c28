using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controllers.Options;

/// <summary>
/// A payment method as an item of the payment method list; the item id is the payment method id.
/// </summary>
public class PaymentMethodSelection : ISelectableItem
{
    public PaymentMethodSelection(PaymentMethod paymentMethod)
    {
        PaymentMethod = paymentMethod;
    }

    public PaymentMethod PaymentMethod { get; }

    [JsonIgnore]
    public int? ItemId => (int)PaymentMethod;

    [JsonIgnore]
    public string ItemDisplayName => PaymentMethod == PaymentMethod.Cash ? LocalizableStrings.Cash : LocalizableStrings.Check;

    [JsonIgnore]
    public string ItemDescription => null;

    /// <summary>
    /// A new list on every read, one item per payment method.
    /// </summary>
    public static List<ISelectableItem> SupportedSelections =>
        Enum.GetValues<PaymentMethod>().Select(m => new PaymentMethodSelection(m)).Cast<ISelectableItem>().ToList();
}
