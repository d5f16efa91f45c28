/*
 * Looks up asset notes in the live database by asset id, track number or serial number, and picks
 * one of these keys from an AssetEntry to return the note text.
 */
using TelviNix.Mobile.Data.Tables.Live;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.Data.Repositories.Live
{
    public class AssetNoteRepository : BaseRepository<AssetNoteTable, AssetNote>
    {
        public AssetNoteRepository(IDatabaseManager databaseManager)
            : base(DatabaseType.Live, databaseManager)
        {
        }

        /// <summary>
        /// Takes the first row whose TrackNum equals the already scrubbed value, or null when none
        /// matches.
        /// </summary>
        public AssetNote? GetByTrackNum(string scrubbedTrackNum)
        {
            return GetFirstItemAsModel(a => a.TrackNum == scrubbedTrackNum);
        }

        public AssetNote? GetBySerialNumber(string scrubbedSerialNumber)
        {
            return GetFirstItemAsModel(a => a.CrossRef == scrubbedSerialNumber);
        }

        /// <summary>
        /// Matches on the AssetId column, not on the note row's own id.
        /// </summary>
        public AssetNote? GetById(int assetId)
        {
            return GetFirstItemAsModel(a => a.AssetId == assetId);
        }

        /// <summary>
        /// Tries the identifiers in a fixed order, and only the first one present is used: asset
        /// id, then tag, then serial number. The lookup does not fall through to the next key when
        /// the chosen one finds no note, and the result is null if no identifier is present or no
        /// note is found.
        /// </summary>
        public string GetAssetNote(AssetEntry assetEntry)
        {
            AssetNote? assetNote = null;
            // A null AssetId makes this comparison false, so control moves to the tag check.
            if (assetEntry.AssetId > 0)
            {
                assetNote = GetById(assetEntry.AssetId.Value);
            }
            else if (assetEntry.Tag?.Value.HasValue() == true)
            {
                assetNote = GetByTrackNum(assetEntry.Tag.Value);
            }
            else if (assetEntry.SerialNumber.HasValue())
            {
                assetNote = GetBySerialNumber(assetEntry.SerialNumber);
            }

            return assetNote?.Note;
        }

        protected override AssetNote ConvertToModel(AssetNoteTable table)
        {
            return new AssetNote
            {
                AssetId = table.AssetId,
                TrackNum = table.TrackNum,
                CrossRef = table.CrossRef,
                Note = table.Note
            };
        }
    }
}
