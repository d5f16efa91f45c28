/*
 * Init-only requirements for ranged tracking numbers, defaulting to any asset class and no family
 * ids.
 */
using System;

using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Core.Validators;

public sealed class RangedTrackNumConstraints
{
    public AssetClass RequiredAssetClass { get; init; } = AssetClass.Any;

    public int[] RequiredAssetFamilyIds { get; init; } = Array.Empty<int>();
}
