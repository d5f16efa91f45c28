/*
 * Turns text typed into a dialog into simulated scans: input starting with "rfid" and in three
 * pipe-separated fields becomes a batch of RFID tags for the parent's OnTagScan, while other input
 * goes to the parent's dialog callback. The dialog is dismissed either way.
 */
using System.Collections.Generic;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Activities
{
    public class HardwareScanSimulatorFragment : EnterTextFragment
    {
        public override void SuccessAndDismiss(object returnValue)
        {
            bool handled = false;

            if (Parent?.DialogResultCallback != null && Parent.ActivityValid)
            {
                if (IsRfidSimulation)
                {
                    string[] parts = EnteredText.Split('|');

                    // The first field is only the prefix already checked, as in "rfid|3|ABC".
                    if (parts.Length == 3)
                    {
                        string count = parts[1];
                        string simulatedTag = parts[2];

                        // Zero, negative or non-numeric counts and an empty tag fall through to
                        // the plain callback.
                        if (int.TryParse(count, out int tags) && tags > 0
                            && simulatedTag.HasValue())
                        {
                            var tagList = new List<Tag>();

                            for (int i = 0; i < tags; i++)
                            {
                                // Values count from 1, so "rfid|3|ABC" yields ABC1, ABC2 and ABC3.
                                tagList.Add(new RfidTag
                                {
                                    EntryMethod = EntryMethod.Scanned,
                                    RSSI = 1,
                                    Value = $"{simulatedTag}{i + 1}"
                                });
                            }

                            Parent.OnTagScan(tagList);

                            handled = true;
                        }
                    }
                }

                // A malformed RFID string is passed on as ordinary input.
                if (!handled)
                {
                    Parent.DialogResultCallback(returnValue);
                }
            }

            FragmentDialog.Dismiss();
        }

        /// <summary>
        /// Null text counts as no simulation.
        /// </summary>
        private bool IsRfidSimulation => EnteredText?
            .StartsWith("rfid", System.StringComparison.OrdinalIgnoreCase) ?? false;
    }
}
