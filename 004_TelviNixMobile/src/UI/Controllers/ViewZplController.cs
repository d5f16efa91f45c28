using System;
using System.Threading.Tasks;

using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers
{
    public class ViewZplController : BaseModalController<IViewZplAdapter, ViewZplController>
    {
        #region CONSTANTS AND PRIVATE FIELDS

        /// <summary>
        /// The format slot takes the label height in inches, so a height of 6 gives a 4x6 label
        /// path.
        /// </summary>
        private const string ZplViewerUrl = "https://api.labelary.com/v1/printers/8dpmm/labels/4x{0}/0/";

        // A reference to the options that were passed to this controller; stored so the values can be used during initialization.
        private readonly ViewZplOptions viewZplOptions;

        #endregion

        #region CONSTRUCTORS AND INITIALIZERS

        public ViewZplController(IViewZplAdapter adapter, ViewZplOptions options)
            : base(adapter)
        {
            viewZplOptions = options;
        }

        /// <summary>
        /// The created instance is not kept here, so the base constructor must wire up the adapter.
        /// </summary>
        public static void Create(IViewZplAdapter adapter, ViewZplOptions options)
        {
            new ViewZplController(adapter, options);
        }

        protected override async Task InitializeAsync()
        {
            await base.InitializeAsync();

            Adapter.Done = Done;

            Adapter.Instructions = viewZplOptions.Instructions;
            Adapter.ViewTitle = viewZplOptions.ViewTitle;
            // Width is fixed at 4 inches; only the height comes from the options.
            var url = string.Format(ZplViewerUrl, viewZplOptions.HeightInInches);

            // The url is configured with labelary.com to show the zpl. Data format cannot be url so it is sent as Post body.
            Adapter.PostUrl(url, viewZplOptions.PostData);
        }

        private void Done()
        {
            Adapter.CancelAndDismiss();
        }

        #endregion
    }
}
