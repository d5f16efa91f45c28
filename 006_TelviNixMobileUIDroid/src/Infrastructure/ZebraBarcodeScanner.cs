/*
 * Holds the single process-wide wrapper around the Zebra scanner SDK. The constructor sets MFi
 * mode, turns on detection, seeds a list with the available scanners whose names start with
 * "RFD8500", picks an active one and hooks the SDK events. Appeared and Connected events add
 * unseen scanners by Id and may switch the active one, and Disappeared removes them from the list.
 * A non-empty barcode becomes a one-element Tag list handed to the handler given to
 * SetBarcodeScanHandle. The isConnected flag, set only from the SDK events, decides what Connect
 * and Disconnect do.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZebraBarcodeScannerSDK;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public class ZebraBarcodeScanner
    {
        /// <summary>
        /// Created on the first GetInstance call and reused for the rest of the process.
        /// </summary>
        private static ZebraBarcodeScanner instance;

        private readonly ScannerSDK sdkInstance;
        private readonly Scanners scannerManager;
        private readonly List<Scanner> discoveredScannerList;
        private readonly ILogger logger;

        private Action<List<Tag>> onTagScan;
        private bool isConnected;
        public Scanner ActiveScanner { get; private set; }

        private ZebraBarcodeScanner(ILogger logger)
        {
            this.logger = logger;

            sdkInstance = new ScannerSDK();
            scannerManager = this.sdkInstance.ScannerManager;
            scannerManager.SetOperationMode(OpMode.OPMODE_MFI);
            scannerManager.EnableAvailableScannersDetection(true);
            // The name filter applies only to this initial list, because AddScanner later accepts
            // scanners of any name.
            discoveredScannerList = scannerManager.GetAvailableScanners().Where(p => p.Name.StartsWith("RFD8500")).ToList();
            SetActiveScanner();

            scannerManager.SubscribeForEvents(121);

            scannerManager.Appeared += ScannerAppeared;
            scannerManager.Disappeared += ScannerDisappeared;

            scannerManager.Connected += scannerInfo =>
            {
                logger.Verbose("Zebra Barcode Scanner connected");
                AddScanner(scannerInfo);
                // A connected scanner is also added to the list, in case it never raised Appeared.
                isConnected = true;
            };

            scannerManager.Disconnected += id =>
            {
                logger.Verbose("Zebra Barcode Scanner disconnected");
                isConnected = false;
            };

            scannerManager.BarcodeData += (data, t) =>
            {
                if (data.Barcode.HasValue())
                {
                    logger.Verbose($"Zebra scan data received: {data.Barcode}. Has onTagScan? {onTagScan != null}");
                    // Each barcode event delivers a list holding exactly one Tag, marked as
                    // scanned.
                    onTagScan?.Invoke(new List<Tag>()
                    {
                        new Tag()
                        {
                            TagType = TagType.Barcode,
                            Value = data.Barcode,
                            EntryMethod = EntryMethod.Scanned
                        }
                    });
                }
            };
        }

        public static ZebraBarcodeScanner GetInstance()
        {
            // The first call resolves an ILogger from IoC to build the instance, and every later
            // call returns that same instance.
            return instance ?? (instance = new ZebraBarcodeScanner(IoC.Resolve<ILogger>()));
        }

        /// <summary>
        /// Replaces any earlier handler; passing null stops barcode delivery without unsubscribing
        /// from the SDK.
        /// </summary>
        public void SetBarcodeScanHandle(Action<List<Tag>> onTagScanArg)
        {
            onTagScan = onTagScanArg;
        }

        public void Connect()
        {
            // Re-picks the active scanner before connecting. If no scanner was ever found,
            // ActiveScanner stays null, and the exception from Connect is caught and logged below.
            SetActiveScanner();

            logger.Verbose("Connecting to Zebra hardware barcode scanner");

            try
            {
                if (!isConnected)
                {
                    ActiveScanner.Connect();
                }
            }
            catch (Exception ex)
            {
                logger.Error("Error connecting to scanner", ex);
            }
        }

        public void Disconnect()
        {
            // Disconnect does nothing unless the SDK last reported a connection.
            if (ActiveScanner != null && isConnected)
            {
                logger.Verbose("Disconnecting Zebra hardware barcode scanner");

                try
                {
                    ActiveScanner.Disconnect();
                }
                catch (Exception ex)
                {
                    logger.Error("Error connecting to scanner", ex);
                }
            }
        }

        private void SetActiveScanner()
        {
            // The first list entry always wins. The method returns early only when it switches, so
            // the "No active" log line also appears when that entry is already active.
            if (this.discoveredScannerList.Any())
            {
                var newScanner = this.discoveredScannerList.First();

                if (ActiveScanner == null || newScanner.Id != ActiveScanner.Id)
                {
                    ActiveScanner = newScanner;
                    return;
                }
            }

            logger.Verbose("No active Zebra bluetooth hardware scanner found");
        }

        private void ScannerDisappeared(int scannerId)
        {
            logger.Verbose("Zebra Scanner disappeared " + scannerId.ToString());
            // ActiveScanner is not cleared here, so it can still point to a scanner that has left
            // the list.
            discoveredScannerList.RemoveAll(p => p.Id == scannerId);
        }

        private void AddScanner(Scanner scannerInfo)
        {
            // Scanners are deduplicated by Id, so repeated Appeared or Connected events for one
            // scanner add it once.
            bool isNewScanner = discoveredScannerList.All(p => p.Id != scannerInfo.Id);
            if (isNewScanner)
            {
                discoveredScannerList.Add(scannerInfo);
                SetActiveScanner();
            }
        }

        private void ScannerAppeared(Scanner scannerInfo)
        {
            logger.Verbose("Zebra Scanner appeared : " + scannerInfo.Name);
            AddScanner(scannerInfo);
        }
    }
}
