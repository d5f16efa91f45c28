/*
 * A media file tied to an action by a media association id and stored by file name.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using ServiceStack;
using TelviNix.Mobile.Infrastructure.Interfaces;

namespace TelviNix.Mobile.Models
{
    public class ActionMediaFile
    {
        public Guid MediaAssociationId { get; set; }
        public string FileName { get; set; }

        public static ActionMediaFile Empty => new ActionMediaFile();

        /// <summary>
        /// A null or empty FileName is returned as it is. Any other name is joined to the photos
        /// folder from the resolved IFileSystem, so IoC must be initialized first.
        /// </summary>
        [JsonIgnore] public string FullPath =>
            (FileName.IsNullOrEmpty()
                ? FileName
                : Path.Combine(IoC.Resolve<IFileSystem>().PhotosPath, FileName));

        [JsonIgnore] public bool IsEmpty => MediaAssociationId == Guid.Empty;
    }
}
