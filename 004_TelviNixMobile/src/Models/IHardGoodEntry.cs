using System;

namespace TelviNix.Mobile.Models;

/// <summary>
/// Defines an entity used to describe a Hard Good object that is present in an Order
/// </summary>
public interface IHardGoodEntry : ILocatable, IDeliverable, IEnteredHardGood
{
    /// <summary>
    /// When the hard good was entered.
    /// </summary>
    DateTime EnteredAt { get; set; }
}
