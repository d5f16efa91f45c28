/*
 * Enumerates two asset entry quantity modes; Single comes first, so it is the zero default.
 */
using System;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public enum AssetEntryQuantity { Single, Multiple }
}
