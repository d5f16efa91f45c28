/*
 * Connects a Cognex MX barcode reader and turns its read results into trimmed strings passed to
 * ScanReceived. CreateReaderDevice gets the device for an activity or dialog fragment, starts
 * availability listening once, registers the host as the SDK listener and connects. The public
 * On... methods take the SDK callbacks. On a Connected state, ReaderConnected enables the mapped
 * symbologies and asks for both string and XML results, which ParseReadResult then reads. The
 * readerDevice field and the listeningForUsb flag are shared by every method, and OnStop clears
 * the flag so the next CreateReaderDevice starts listening again.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using Android.Content;
using Android.Runtime;
using AndroidX.Fragment.App;
using Com.Cognex.Mobile.Barcode.Sdk;
using Java.Util;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.Models.Constants;
using TelviNix.Mobile.UI.Droid.Activities;
using Xamarin.Essentials;

namespace TelviNix.Mobile.UI.Droid.Infrastructure
{
    public class AndroidCognexScanner
    {
        /// <summary>
        /// Maps the app's symbology values to SDK values; ReaderConnected skips any supported
        /// symbology with no entry here, so it is never enabled on the reader.
        /// </summary>
        private readonly Dictionary<ScannerSymbologies, ReaderDevice.Symbology> symbologyMappings;

        private ReaderDevice readerDevice;
        /// <summary>
        /// Set on the first CreateReaderDevice and cleared by OnStop, so recreating the device
        /// within one session does not start availability listening a second time.
        /// </summary>
        private bool listeningForUsb;
        private readonly ILogger logger;

        /// <summary>
        /// Only code outside the class can set this; while it is null, OnReadResultReceived drops
        /// every result.
        /// </summary>
        public Action<string> ScanReceived { private get; set; }

        public AndroidCognexScanner(ILogger logger)
        {
            this.logger = logger;
            symbologyMappings = new Dictionary<ScannerSymbologies, ReaderDevice.Symbology>()
            {
                { ScannerSymbologies.Code128, ReaderDevice.Symbology.C128 },
                { ScannerSymbologies.Code39, ReaderDevice.Symbology.C39 },
                { ScannerSymbologies.DataMatrix, ReaderDevice.Symbology.Datamatrix },
                { ScannerSymbologies.QRCode, ReaderDevice.Symbology.Qr },
                { ScannerSymbologies.Interleaved2Of5, ReaderDevice.Symbology.I2o5 }
            };
        }

        public void OnConnectionStateChanged(ReaderDevice reader)
        {
            if (reader.ConnectionState == Com.Cognex.Dataman.Sdk.ConnectionState.Connected)
            {
                ReaderConnected();
            }
        }

        public void OnReadResultReceived(ReadResults results)
        {
            if (ScanReceived == null)
            {
                return;
            }

            // Sub-results take precedence: when there is at least one, the top-level results are
            // not parsed at all.
            if (results.SubResults != null && results.SubResults.Count > 0)
            {
                foreach (ReadResult toParse in results.SubResults)
                {
                    ParseReadResult(toParse);
                }
            }
            else if (results.Count > 0)
            {
                for (var i = 0; i < results.Count; i++)
                {
                    var toParse = results.GetResultAt(i);
                    ParseReadResult(toParse);
                }
            }
        }

        private void ParseReadResult(ReadResult result)
        {
            // The plain read string is preferred; the XML path is used only when the read is not
            // good or its string is empty or blank.
            if (result.IsGoodRead && !string.IsNullOrEmpty(result.ReadString) && result.ReadString.Trim().HasValue())
            {
                var toSend = result.ReadString?.Trim();
                ScanReceived?.Invoke(toSend);
            }
            else if (result.Xml.HasValue())
            {
                var doc = new XmlDocument();
                doc.LoadXml(result.Xml);
                XmlNodeList statusNode = doc.GetElementsByTagName("status");

                if (statusNode.Count > 0)
                {
                    // Only an exact "GOOD READ" in the first status element is reported. The
                    // full_string text is Base64 for the UTF-8 bytes, e.g. "IEFCQyA=" decodes to "
                    // ABC " and is sent as "ABC".
                    if (statusNode.Item(0)?.InnerText == "GOOD READ")
                    {
                        var byteString = Convert.FromBase64String(doc.GetElementsByTagName("full_string").Item(0).InnerText);
                        var stringToSend = Encoding.UTF8.GetString(byteString).Trim();

                        ScanReceived?.Invoke(stringToSend);
                    }
                }
            }
        }

        /// <summary>
        /// Connects the stored readerDevice rather than the reader argument, and the listener
        /// passed in receives the completion callback.
        /// </summary>
        public void OnAvailabilityChanged(ReaderDevice reader, ReaderDevice.IOnConnectionCompletedListener baseActivityOrFragment)
        {
            if (reader != null && reader.GetAvailability() == ReaderDevice.Availability.Available)
            {
                readerDevice.Connect(baseActivityOrFragment);
            }
        }

        /// <summary>
        /// A connection error is only logged as a warning, and nothing here tries again.
        /// </summary>
        public void OnConnectionCompleted(string error)
        {
            if (error.HasValue())
            {
                logger.Warn(error);
            }
        }

        /// <summary>
        /// Runs from OnConnectionStateChanged each time the state becomes Connected.
        /// </summary>
        private void ReaderConnected()
        {
            var supportedSymbologies = BarcodeScannerUtil.GetSupportedSymbologies();

            foreach (var symbology in supportedSymbologies)
            {
                if (symbologyMappings.ContainsKey(symbology))
                {
                    readerDevice.SetSymbologyEnabled(symbologyMappings[symbology], true, null);
                }
            }

            // ReadXml must be requested alongside ReadString, or the XML fallback in
            // ParseReadResult would have nothing to parse.
            readerDevice.DataManSystem.ResultTypes = EnumSet.Of(Com.Cognex.Dataman.Sdk.ResultType.ReadString, Com.Cognex.Dataman.Sdk.ResultType.ReadXml);
        }

        /// <summary>
        /// The activity serves as both the device listener and the connection-completed listener,
        /// and the new device replaces whatever readerDevice held before.
        /// </summary>
        public void CreateReaderDevice(BaseActivity activity)
        {
            readerDevice = ReaderDevice.GetMXDevice(activity);

            if (!listeningForUsb)
            {
                readerDevice.StartAvailabilityListening();
                listeningForUsb = true;
            }

            readerDevice.SetReaderDeviceListener(activity);
            readerDevice.Connect(activity);
        }

        public void CreateReaderDevice(BaseDialogFragment fragment)
        {
            // Builds the device from the fragment's Context, while the fragment itself takes the
            // SDK callbacks.
            readerDevice = ReaderDevice.GetMXDevice(fragment.Context);

            if (!listeningForUsb)
            {
                readerDevice.StartAvailabilityListening();
                listeningForUsb = true;
            }

            readerDevice.SetReaderDeviceListener(fragment);
            readerDevice.Connect(fragment);
        }

        public void DisconnectReaderDevice()
        {
            this.readerDevice?.Disconnect();
        }

        /// <summary>
        /// Errors from stopping are swallowed, and the flag is cleared in every case, so the next
        /// CreateReaderDevice restarts availability listening.
        /// </summary>
        public void OnStop()
        {
            if (readerDevice != null)
            {
                try
                {
                    this.readerDevice.StopAvailabilityListening();
                }
                catch (Exception)
                {

                }
            }

            listeningForUsb = false;
        }
    }
}
