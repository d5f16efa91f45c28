/*
 * Wraps a container with its entered assets, not-scanned assets and hard goods, plus a settable
 * flag for showing children.
 */
using System.Collections.Generic;

namespace TelviNix.Mobile.Models;

public interface IContainer
{
    Container Container { get; set; }

    bool HasChildren { get; }

    bool ShowChildren { get; set; }

    IList<IEnteredItem> AssetsInContainer { get; }

    IList<IEnteredItem> NotScannedAssetsInContainer { get; }

    IList<IEnteredItem> HardGoodsInContainer { get; }
}
