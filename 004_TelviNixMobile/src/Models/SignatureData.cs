using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Maui.Core.Views;
using TelviNix.Mobile.Infrastructure.Graphics;

namespace TelviNix.Mobile.Models
{
    public class SignatureData
    {
        public byte[] Bytes { get; set; }
        public List<DrawingLine> Lines { get; set; }

        /// <summary>
        /// Both a null array and an empty array count as no signature.
        /// </summary>
        public bool HasContent => Bytes != null && Bytes.Length != 0;

        /// <summary>
        /// Replaces Bytes with the PNG at half size, as photos are by default; does nothing when there
        /// is no content.
        /// </summary>
        public async Task ResizeAndCompress()
        {
            if (!HasContent)
                return;
            
            Bytes = await IoC.Resolve<IBitmapService>().ResizeAndCompressPng(Bytes, 0.5f, 100);
        }
    }
}
