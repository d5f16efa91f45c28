/*
 * Shows a ZPL preview. The source builds a PrintJob behind a progress indicator, and a valid job
 * opens the ViewZpl modal with its bytes, instructions and title.
 */
namespace TelviNix.Mobile.Infrastructure.Printing.Printers.Zebra
{
    using System;
    using System.Threading.Tasks;
    using Enums;
    using Interfaces;
    using UI.Adapters;
    using UI.Controllers.Options;

    public class ZplPreviewService
    {
        private IAdapter adapter;
        private IZplPreviewSource zplPreviewSource;
        private const int DefaultHeightInInches = 6;
        private readonly INavigationProvider navigationProvider;

        public ZplPreviewService(IAdapter adapter, IZplPreviewSource source)
        {
            this.adapter = adapter;
            this.zplPreviewSource = source;
            // The navigation provider comes from the IoC container rather than from the
            // constructor arguments.
            this.navigationProvider = IoC.Resolve<INavigationProvider>();
        }

        public async Task PreviewZpl()
        {
            PrintJob zplPreviewData = adapter.ShowProgressIndicatorFor(zplPreviewSource.GetZplPreviewData);
            // A null or invalid job plays the failure sound and shows the source's error message
            // instead of opening the view.
            if (zplPreviewData == null || zplPreviewData.IsNotValid)
            {
                adapter.PlaySound(Sound.OperationFailed);
                await adapter.ShowErrorMessageAsync(zplPreviewSource.UnableToGenerateZplPreviewMessage);
                return;
            }

            // Jobs without a height are shown as 6 inches tall in the modal.
            await navigationProvider.ShowModalAsync(
                adapter,
                MobileViews.ViewZpl,
                new ViewZplOptions
                    {
                        HeightInInches = zplPreviewData.HeightInInches.GetValueOrDefault(DefaultHeightInInches), 
                        Instructions = zplPreviewSource.ZplPreviewInstructions, 
                        PostData = zplPreviewData.ByteData, 
                        ViewTitle = zplPreviewSource.ZplMenuLabel
                    });
        }
    }
}
