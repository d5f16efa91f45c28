/*
 * Settings for an asset entry screen: the rows to show, the prompt text, the scan options, which
 * view performs scanning (ScanAssets unless changed) and whether photo capture is enabled.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.UI.ViewModels;

namespace TelviNix.Mobile.UI.Controllers.Options
{
    public class EnterAssetsOptions : IControllerOptions
    {
        public IEnumerable<IValueRow> Rows { get; set; }
        public string EnterItemsPrompt { get; set; }
        public AssetsEntryOptions ScanOptions { get; set; } = new AssetsEntryOptions();
        public MobileViews ScanAssetsView { get; set; } = MobileViews.ScanAssets;
        public bool PhotoCaptureEnabled { get; set; }
    }
}
