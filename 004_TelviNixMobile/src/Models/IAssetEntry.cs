using System;

namespace TelviNix.Mobile.Models
{
    /// <summary>
    /// An interface that signifies another object is an Asset in an Order
    /// </summary>
    public interface IAssetEntry : ILocatable, IDeliverable, IEnteredAsset
    {
        /// <summary>
        /// When the asset was entered.
        /// </summary>
        DateTime EnteredAt { get; set; }
    }
}
