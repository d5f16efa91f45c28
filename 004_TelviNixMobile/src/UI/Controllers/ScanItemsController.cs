/*
 * Presents a modal barcode-scanning view that checks each scanned tag against a specification
 * built from the options' item types, and collects the accepted items until a maximum count is
 * reached or the user cancels. InitializeAsync sets the adapter's texts and callbacks.
 * RefreshAsync attaches the scan hook and then starts the scanner. Hardware scans and simulated
 * scans both go through ScanItem, which drops a repeat of the same value within five seconds, and
 * then through AddItem, which either sets an error message or appends the item. Done stops the
 * scanner and hands the collected list to the options' OnDismiss callback and then to the adapter.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using TelviNix.Mobile.Core.Specifications;
using TelviNix.Mobile.Enums;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Localization;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class ScanItemsController : BaseModalController<IScanItemsAdapter, ScanItemsController>
{
    private readonly IPreferencesManager preferencesManager;
    private readonly IBarcodeScanner barcodeScanner;
    private readonly ICapabilities capabilities;
    private readonly IEventTracker eventTracker;
    private readonly ScannedItemSpecificationFactory specificationFactory;
    private readonly ScanItemsOptions options;
    private readonly List<ScannedItem> scannedItems;

    /// <summary>
    /// Holds the time and value of the last scan that passed the repeat check. Because it starts at
    /// DateTime.MinValue, no first scan can fall inside the five-second window.
    /// </summary>
    private (DateTime, string) lastScan = (DateTime.MinValue, "");

    public ScanItemsController(IScanItemsAdapter adapter, ScanItemsOptions options) : base(adapter)
    {
        preferencesManager = IoC.Resolve<IPreferencesManager>();
        barcodeScanner = IoC.Resolve<IBarcodeScanner>();
        capabilities = IoC.Resolve<ICapabilities>();
        eventTracker = IoC.Resolve<IEventTracker>();
        specificationFactory = IoC.Resolve<ScannedItemSpecificationFactory>();
        
        this.options = options;
        scannedItems = new List<ScannedItem>();
    }

    public static void Create(IScanItemsAdapter adapter, ScanItemsOptions options)
    {
        _ = new ScanItemsController(adapter, options);
    }

    protected override async Task InitializeAsync()
    {
        await base.InitializeAsync();

        Adapter.ViewTitle = options.Title;
        Adapter.Instructions = options.Instructions;
        Adapter.ErrorMessage = null;
        Adapter.LastScannedValue = null;
        Adapter.ActivateTorch = ActivateTorch;
        Adapter.ZoomChange = ZoomChange;
        // Cancel shares Done with the automatic dismissal, so cancelling still returns the items
        // collected so far.
        Adapter.CancelAsync = Done;
        Adapter.ShowTorchButton = capabilities.HasTorch;
        
        Adapter.OnSimulatedScan = ScanItem;
    }

    private void ConfigureScanner()
    {
        // The hook is stored on the adapter and also run once right away, which points the
        // scanner's callback at ScanItem.
        Adapter.SetBarcodeScanHook = () =>
        {
            barcodeScanner.OnBarcodeScan = ScanItem;
        };
        Adapter.SetBarcodeScanHook();
    }

    protected override async Task RefreshAsync()
    {
        await base.RefreshAsync();

        Adapter.ShowTorchButton = capabilities.HasTorch;

        // The hook is attached before Initialize and Start, so scans delivered once the scanner
        // runs already reach ScanItem.
        ConfigureScanner();
        
        await barcodeScanner.Initialize(Adapter);
        await barcodeScanner.Start();
    }

    private async Task ScanItem(string scan)
    {
        // For example, the same value scanned at 0 s and again at 3 s is ignored the second time.
        // Scanned again at 6 s, it is processed and the timestamp moves to 6 s.
        if (lastScan.Item2 == scan)
        {
            if (lastScan.Item1 > DateTime.Now.AddSeconds(-5))
                return;
        }
        
        // The timestamp is updated before validation, so a rejected value is also held back for
        // five seconds.
        lastScan = (DateTime.Now, scan);
        
        Adapter.ErrorMessage = null;

        var item = new ScannedItem
        {
            Tag = new Tag { Value = scan, EntryMethod = EntryMethod.Scanned }
        };
        
        await AddItem(item);
    }

    private async Task AddItem (ScannedItem scanned)
    {
        // An empty tag always triggers the failure notification, whatever NotifyUserOnError says.
        if (scanned.TagValueOrDefault().DoesNotHaveValue())
        {
            NotifyUser(false);
            Adapter.ErrorMessage = LocalizableStrings.InvalidTagErrorMessage;
            Adapter.LastScannedValue = null;
            return;
        }
        
        var specification = specificationFactory.SpecificationFor(options.ItemTypes);
        // The options are set on the specification for each scan, before the check runs.
        specification.Options = options;
            
        if (!specification.IsSatisfiedBy(scanned))
        {
            if (options.NotifyUserOnError)
                NotifyUser(false);
                    
            // If the specification offers no message for this item, the generic invalid-tag
            // message is used.
            Adapter.ErrorMessage = specification.LocalizedErrorMessageFor(scanned) ?? LocalizableStrings.InvalidTagErrorMessage;
            Adapter.LastScannedValue = null;
            return;
        }
            
        if (options.NotifyUserOnSuccess)
            NotifyUser(true);

        scannedItems.Add(scanned);

        // With MaxEntryQuantity 3, the third accepted item brings Count to 3 and closes the view.
        // With a null maximum, only cancelling closes it.
        if (ShouldDismiss())
        {
            await Done();
        }
        else
        {
            // The last value is shown only while the view stays open for more scans.
            Adapter.LastScannedValue = scanned.TagValueOrDefault();
        }
    }

    private bool ShouldDismiss()
    {
        if (options.MaxEntryQuantity is not null && scannedItems.Count >= options.MaxEntryQuantity)
        {
            return true;
        }

        return false;
    }

    private async Task Done()
    {
        await barcodeScanner.Stop();
        options.OnDismiss?.Invoke(scannedItems);
        Adapter.SuccessAndDismiss(scannedItems);
    }

    private void ActivateTorch()
    {
        barcodeScanner.ToggleTorch();

        var isTorchActive = barcodeScanner.IsTorchActive;
        Adapter.IsTorchActive = isTorchActive;
        // The new torch state is saved to preferences so it carries over to the next scan session.
        preferencesManager.EnableTorchOnNewScan = isTorchActive;
        
        eventTracker.TrackEvent($"Toggled Torch{(isTorchActive ? "On" : "Off")}");
    }

    private void ZoomChange(float zoom)
    {
        barcodeScanner.ZoomChange(zoom);
        
        eventTracker.TrackEvent($"Zoom Changed to: {zoom}");
    }
}
