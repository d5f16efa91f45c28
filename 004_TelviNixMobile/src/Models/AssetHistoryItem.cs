/*
 * Holds one history entry for an asset: the action as both text and Id, the date, and location,
 * origin, invoice and holder as display strings.
 */
using System;

namespace TelviNix.Mobile.Models
{
    public class AssetHistoryItem
    {
        public string? Action { get; set; }

        public int ActionId { get; set; }

        public DateTime Date { get; set; }

        public string? Location { get; set; }

        public string? Origin { get; set; }

        public string? Invoice { get; set; }

        public string? HolderStr { get; set; }
    }
}
