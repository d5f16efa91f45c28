/*
 * Describes an action that can be printed on a receipt, exposing its holder, signature, signer,
 * receipt email and printed date.
 */
using System;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Actions
{
    public interface IPrintableAction : IAction
    {
        bool SaveStateIfChanged(string key);

        bool SignLater { get; }

        Holder Holder { get; }

        SignatureData SignatureData { get; }

        string ReceiptEmail { get; set; }

        string SignersName { get; }

        DateTime? PrintedDate { get; set; }
    }
}
