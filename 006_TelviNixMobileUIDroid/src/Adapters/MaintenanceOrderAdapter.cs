/*
 * Fills list rows for maintenance orders with holder and order details, delivery and invoice notes
 * with a "more" link, a priority tag and colour bar, and address, phone and delivery-window blocks
 * gated by device configuration. CreateViewModel finds each row's views once and routes every
 * click through a delegate on the ViewModel. PopulateViewModel reassigns those delegates on every
 * bind, so a recycled row acts on the order now shown in it. Planned orders can expand: the toggle
 * flips the order's ShowOrderDetails flag and invalidates the ListView, and the next bind inflates
 * a line-item grid.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Net;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Extensions;
using TelviNix.Mobile.UI.Droid.Widgets;
using Math = System.Math;
using Uri = Android.Net.Uri;
using LocalizableStrings = TelviNix.Mobile.Localization.LocalizableStrings;

namespace TelviNix.Mobile.UI.Droid.Adapters
{
    public class MaintenanceOrderAdapter : BaseListAdapter<MaintenanceOrder, MaintenanceOrderAdapter.ViewModel>
    {
        private readonly DeviceConfig deviceConfig;
        private readonly ListView listView;
        private readonly Func<MaintenanceOrder, List<OrderLineItem>> getOrderDetails;
        private readonly Func<string, string, Task> openNotesScreen;
        /// <summary>
        /// Estimated characters per note line for the user's font size: 40 for large, 31 for extra
        /// large, and 55 otherwise. Lazy means the preference is read on the first ShowMoreLink
        /// call and kept for the adapter's lifetime. It is a decimal so the division in
        /// ShowMoreLink is not integer division.
        /// </summary>
        private readonly Lazy<decimal> orderNoteMaxCharacters = new Lazy<decimal>(() =>
        {
            var fontSize = IoC.Resolve<IPreferencesManager>().FontSize;

            return fontSize switch
            {
                "large" => 40,
                "extra_large" => 31,
                _ => 55
            };
        });

        public MaintenanceOrderAdapter(Activity context, ListView listView, List<MaintenanceOrder> data,
            Func<MaintenanceOrder, List<OrderLineItem>> getOrderDetails, Func<string, string, Task> openNotesScreen)
            : base(context, data, Resource.Layout.listItem_maintenance_order)
        {
            // Read once here, so configuration changes after construction are not seen by this
            // adapter.
            deviceConfig = IoC.Resolve<IDeviceConfigManager>().Current;
            this.listView = listView;
            this.getOrderDetails = getOrderDetails;
            this.openNotesScreen = openNotesScreen;
        }

        protected override ViewModel CreateViewModel(View? view)
        {
            ImageView? toggleIcon = view?.FindViewById<ImageView>(Resource.Id.OrderLineItemToggleIcon);
            ImageView? addressIcon = view?.FindViewById<ImageView>(Resource.Id.OrderDetailAddressIcon);
            ImageView? phoneIcon = view?.FindViewById<ImageView>(Resource.Id.OrderDetailPhoneIcon);
            TextView? deliveryNotesMoreLink = view?.FindViewById<TextView>(Resource.Id.MaintenanceOrderAdapterDeliveryMoreLink);
            TextView? invoiceNotesMoreLink = view?.FindViewById<TextView>(Resource.Id.MaintenanceOrderAdapterInvoiceMoreLink);

            view!.FindViewById<TextView>(Resource.Id.MaintenanceOrderAdapterModifiedDate).Visibility = ViewStates.Gone;

            var viewModel = new ViewModel()
            {
                HolderName = view.FindViewById<TextView>(Resource.Id.MaintenanceOrderAdapterHolderName),
                OrderContainer = view.FindViewById<LinearLayout>(Resource.Id.maintenanceOrderAdapterContainer),
                HolderStr = view.FindViewById<TextView>(Resource.Id.MaintenanceOrderAdapterHolderStr),
                OrderNumber = view.FindViewById<TextView>(Resource.Id.MaintenanceOrderAdapterNumber),
                Ordered = view.FindViewById<TextView>(Resource.Id.MaintenanceOrderAdapterOrdered),
                DeliveryNotes = view.FindViewById<TextView>(Resource.Id.MaintenanceOrderAdapterDeliveryNotes),
                DeliveryNotesMoreLink = deliveryNotesMoreLink,
                InvoiceNotes = view.FindViewById<TextView>(Resource.Id.MaintenanceOrderAdapterInvoiceNotes),
                InvoiceNotesMoreLink = invoiceNotesMoreLink,
                OrderDetails = view.FindViewById<LinearLayout>(Resource.Id.OrderDetails),
                AddressLayout = view.FindViewById<RelativeLayout>(Resource.Id.OrderDetailAddressLayout),
                Address = view.FindViewById<TextView>(Resource.Id.OrderDetailAddress),
                PhoneLayout = view.FindViewById<RelativeLayout>(Resource.Id.OrderDetailPhoneLayout),
                Phone = view.FindViewById<TextView>(Resource.Id.OrderDetailPhone),
                DeliveryWindowLayout = view.FindViewById<RelativeLayout>(Resource.Id.OrderDetailDeliveryWindowLayout),
                DeliveryWindow = view.FindViewById<TextView>(Resource.Id.OrderDetailDeliveryWindow),
                ToggleIcon = toggleIcon,
                Priority = view.FindViewById<TextView>(Resource.Id.MaintenanceOrderAdapterPriority),
                PriorityColorView = view.FindViewById<View>(Resource.Id.MaintenanceOrderAdapterPriorityColor),
                PurchaseOrderNumber = view.FindViewById<TextView>(Resource.Id.MaintenanceOrderAdapterPONumber),
                InProgressIcon = view.FindViewById<ImageView>(Resource.Id.MaintenanceOrderAdapterInProgressIcon),
            };

            // Each handler calls whatever delegate the ViewModel holds at click time, so
            // PopulateViewModel can retarget or clear a click without touching the view's events.
            toggleIcon!.Click += (_, _) => viewModel.ToggleOrderDetailsClick?.Invoke();
            addressIcon!.Click += (_, _) => viewModel.AddressClick?.Invoke();
            phoneIcon!.Click += (_, _) => viewModel.PhoneClick?.Invoke();
            deliveryNotesMoreLink!.Click += async (_, _) => await viewModel.DeliveryNotesMoreLinkClick.SafeInvokeAsync();
            invoiceNotesMoreLink!.Click += async (_, _) => await viewModel.InvoiceNotesMoreLinkClick.SafeInvokeAsync();

            deliveryNotesMoreLink.Text = " " + LocalizableStrings.LinkElipsis + LocalizableStrings.MoreLink;
            invoiceNotesMoreLink.Text = " " + LocalizableStrings.LinkElipsis + LocalizableStrings.MoreLink;

            return viewModel;
        }

        /// <summary>
        /// Line items can be shown only when a getOrderDetails callback was supplied and the order
        /// is planned.
        /// </summary>
        private bool ShowOrderLineItems(MaintenanceOrder order) => getOrderDetails != null && order.IsPlanned;

        /// <summary>
        /// Urgent maps to red, high to orange and normal to gray; any other priority maps to
        /// transparent, which hides the colour bar.
        /// </summary>
        private static Color GetBgColorForPriority(SearchItemPriority priority) => priority switch
        {
            SearchItemPriority.Urgent => Color.Red,
            SearchItemPriority.High => Color.Orange,
            SearchItemPriority.Normal => Color.Gray,
            _ => Color.Transparent
        };

        /// <summary>
        /// Urgent and high share red text, normal is gray, and any other value is transparent.
        /// </summary>
        private static Color GetTextColorForPriority(SearchItemPriority priority) => priority switch
        {
            SearchItemPriority.Urgent => Color.Red,
            SearchItemPriority.High => Color.Red,
            SearchItemPriority.Normal => Color.Gray,
            _ => Color.Transparent
        };

        private static TypefaceStyle GetFontWeightForPriority(SearchItemPriority priority) => priority switch
        {
            SearchItemPriority.Urgent => TypefaceStyle.Bold,
            SearchItemPriority.High => TypefaceStyle.Bold,
            SearchItemPriority.Normal => TypefaceStyle.Normal,
            _ => TypefaceStyle.Normal
        };

        protected override void PopulateViewModel(ViewModel viewModel, MaintenanceOrder data)
        {
            if (viewModel == null)
                return;

            // Each note string includes its label prefix, so the label's length counts toward the
            // more-link estimate.
            var deliveryNotes = $"{LocalizableStrings.LabelDeliveryNotes}: {data.DeliveryNotes.StripAnchorAndConvertBreakTags()}";
            var invoiceNotes = $"{LocalizableStrings.LabelInvoiceNotes}: {data.InvoiceNotes.StripAnchorAndConvertBreakTags()}";

            // Clears any grid added when this recycled row last showed an expanded order, before
            // deciding whether to add one again.
            viewModel.OrderDetails.RemoveAllViews();

            viewModel.HolderName.Text = data.HolderName;
            viewModel.HolderStr.Text = data.HolderStr;
            viewModel.OrderNumber.Text = data.OrderNumber;
            viewModel.PurchaseOrderNumber.Text = data.PurchaseOrderNumber;
            viewModel.DeliveryNotes.Text = deliveryNotes;
            viewModel.DeliveryNotes.SetVisibility(data.DeliveryNotes.HasValue());
            viewModel.DeliveryNotesMoreLink.SetVisibility(ShowMoreLink(deliveryNotes));
            viewModel.InvoiceNotes.Text = invoiceNotes;
            // Visibility here comes from InvoiceNotes, the same field the displayed text is built
            // from.
            viewModel.InvoiceNotes.SetVisibility(data.InvoiceNotes.HasValue());
            viewModel.InvoiceNotesMoreLink.SetVisibility(ShowMoreLink(invoiceNotes));

            var priorityVerbiage = Order.GetVerbiageForPriority(data.Priority);
            var searchItemPriority = Order.MapToSearchItemPriority(data.Priority);
            var bgColor = GetBgColorForPriority(searchItemPriority);

            viewModel.PriorityColorView.SetVisibility(bgColor != Color.Transparent);
            viewModel.PriorityColorView.SetBackgroundColor(bgColor);
            viewModel.Priority.SetVisibility(priorityVerbiage.HasValue());

            // The text colour, text and weight are only set when there is priority wording;
            // otherwise the view is hidden and its previous values stay.
            if (priorityVerbiage.HasValue())
            {
                var textColor = GetTextColorForPriority(searchItemPriority);

                viewModel.Priority.SetTextColor(textColor);
                viewModel.Priority.Text = priorityVerbiage;
                viewModel.Priority.SetTypeface(null, GetFontWeightForPriority(searchItemPriority));
            }

            if (ShowOrderLineItems(data))
            {
                // An arrow at 90 degrees marks an expanded order and -90 degrees a collapsed one.
                viewModel.ToggleIcon!.Rotation = data.ShowOrderDetails ? 90f : -90f;

                viewModel.ToggleOrderDetailsClick = () =>
                {
                    // The flag lives on the order object, not the row, so the expanded state
                    // follows the order through scrolling and recycling. InvalidateViews rebinds
                    // the visible rows, and that bind adds or omits the grid.
                    data.ShowOrderDetails = !data.ShowOrderDetails;
                    listView.InvalidateViews();
                };

                viewModel.ToggleIcon!.SetVisibility(true);
            }
            else
            {
                // Clearing the delegate keeps a recycled row from toggling the order it showed
                // earlier.
                viewModel.ToggleOrderDetailsClick = null;
                viewModel.ToggleIcon!.SetVisibility(false);
            }

            // The note links are set on every bind so recycled rows open the current order's notes.
            viewModel.DeliveryNotesMoreLinkClick = async () => await openNotesScreen(LocalizableStrings.LabelDeliveryNotes, data.DeliveryNotes);
            viewModel.InvoiceNotesMoreLinkClick = async () => await openNotesScreen(LocalizableStrings.LabelInvoiceNotes, data.InvoiceNotes);

            if (data.ShowOrderDetails)
                PopulateOrderDetails(viewModel, data);

            // Manually entered orders show the ad hoc label; other orders show the ordered service
            // count and get the archive background.
            if (data.IsManuallyEntered)
            {
                viewModel.Ordered.Text = LocalizableStrings.LabelAdHocOrder;
            }
            else
            {
                viewModel.Ordered.Text = $"{LocalizableStrings.LabelOrderedServices}: {data.OrderedServiceQuantity}";
                viewModel.OrderContainer.SetBackgroundResource(Resource.Drawable.archive_button);
            }

            viewModel.InProgressIcon.SetVisibility(data.IsInProgress);


            PopulateAddress(viewModel, data.ShipToAddress, data.DistanceAndDirection);
            PopulatePhone(viewModel, data.ShipToPhone);
            PopulateDeliveryWindow(viewModel, data.DeliveryTimeWindow);
        }

        /// <summary>
        /// Inflates a fresh read-only asset grid on every expanded bind and fills it from the
        /// getOrderDetails callback. For branch transfer receipts the ordered column is relabelled
        /// as sent.
        /// </summary>
        private void PopulateOrderDetails(ViewModel viewModel, MaintenanceOrder order)
        {
            var orderDetailsView = Context.LayoutInflater.Inflate(Resource.Layout.maintenance_pod_work_view, null, false);
            var assetGrid = orderDetailsView.FindViewById<DeliveryPodAssetGridComponent>(Resource.Id.MaintenanceOrderAdapterAssetGridComponent);

            assetGrid.DisableClickability = true;
            assetGrid.EditEnabled = false;
            assetGrid.ShowActualColumn = false;
            if (order.IsBranchTransferReceive)
                assetGrid.OrderedLabel = LocalizableStrings.LabelSent;

            assetGrid.LineItems = getOrderDetails(order);

            viewModel.OrderDetails.AddView(orderDetailsView);
        }

        private void PopulateAddress(ViewModel viewModel, Address address, string distanceAndDirection)
        {
            // The address block is hidden and its click cleared when the configuration list is
            // null, the list omits the ship-to address, the address is null, or its display lines
            // are empty or all without value.
            if (deviceConfig.OrderDetailsToShowOnSelectOrder == null || !deviceConfig.OrderDetailsToShowOnSelectOrder.Contains(OrderDetailDisplayItems.ShipToAddress) ||
                address == null || address.PodDisplayAddress.None() || address.PodDisplayAddress.All(a => a.DoesNotHaveValue()))
            {
                viewModel.AddressClick = null;
                viewModel.AddressLayout.SetVisibility(false);
                return;
            }

            // Display lines are stacked one per line, and the distance and direction, when
            // present, go on a final line of their own.
            viewModel.Address.Text = string.Join('\n', address.PodDisplayAddress) + (distanceAndDirection.HasValue() ? "\n" + distanceAndDirection : string.Empty);
            viewModel.AddressClick = () =>
            {
                // Builds a geo query from the address lines. For example, "1 Main St" and
                // "Springfield" are joined to "1 Main St+Springfield", and the spaces then become
                // "+", giving "geo:0,0?q=1+Main+St+Springfield".
                var mapLink = "geo:0,0?q=" + string.Join('+', address.PodDisplayAddress).Replace(' ', '+');
                var intent = new Intent(Intent.ActionView, Uri.Parse(mapLink));
                Context.StartActivity(intent);
            };
            viewModel.AddressLayout.SetVisibility(true);
        }

        private void PopulatePhone(ViewModel viewModel, string phoneNumber)
        {
            // Same gating as the address block: null configuration, the phone item not configured,
            // or no number hides the block and clears its click.
            if (deviceConfig.OrderDetailsToShowOnSelectOrder == null ||
                !deviceConfig.OrderDetailsToShowOnSelectOrder.Contains(OrderDetailDisplayItems.ShipToPhone) || phoneNumber.DoesNotHaveValue())
            {
                viewModel.PhoneClick = null;
                viewModel.PhoneLayout.SetVisibility(false);
                return;
            }

            viewModel.Phone.Text = phoneNumber;
            viewModel.PhoneClick = () =>
            {
                // ActionDial opens the dialer with the number filled in, without placing the call.
                var telLink = "tel:" + phoneNumber.SanitizePhoneNumber();
                var intent = new Intent(Intent.ActionDial, Uri.Parse(telLink));
                Context.StartActivity(intent);
            };
            viewModel.PhoneLayout.SetVisibility(true);
        }

        private void PopulateDeliveryWindow(ViewModel viewModel, string deliveryWindow)
        {
            // The delivery window is display-only, so only its layout visibility needs resetting
            // for recycled rows.
            if (deviceConfig.OrderDetailsToShowOnSelectOrder == null ||
                !deviceConfig.OrderDetailsToShowOnSelectOrder.Contains(OrderDetailDisplayItems.DeliveryWindow) || deliveryWindow.DoesNotHaveValue())
            {
                viewModel.DeliveryWindowLayout.SetVisibility(false);
                return;
            }

            viewModel.DeliveryWindow.Text = deliveryWindow;
            viewModel.DeliveryWindowLayout.SetVisibility(true);
        }

        /// <summary>
        /// Estimates the wrapped height of the notes and shows the link past three lines. Each
        /// newline-separated piece counts as ceiling(length / charsPerLine) lines, so an empty
        /// piece counts as zero. For example, at 55 characters per line, a 120-character piece
        /// gives ceiling(2.18) = 3 and a 10-character piece gives 1, for 4 lines, so the link is
        /// shown.
        /// </summary>
        private bool ShowMoreLink(string notes)
        {
            if (notes.DoesNotHaveValue())
                return false;

            var charsPerLine = orderNoteMaxCharacters.Value;
            var lines = notes.Split("\n").Sum(line => Math.Ceiling(line.Length / charsPerLine));

            return lines > 3;
        }

        /// <summary>
        /// Holds a row's views, found once in CreateViewModel, together with the click delegates
        /// that PopulateViewModel rewrites on each bind.
        /// </summary>
        public class ViewModel
        {
            public TextView HolderName { get; set; }
            public TextView HolderStr { get; set; }
            public TextView OrderNumber { get; set; }
            public TextView Ordered { get; set; }
            public TextView DeliveryNotes { get; set; }
            public TextView DeliveryNotesMoreLink { get; set; }
            public Func<Task> DeliveryNotesMoreLinkClick { get; set; }
            public TextView InvoiceNotes { get; set; }
            public TextView InvoiceNotesMoreLink { get; set; }
            public Func<Task> InvoiceNotesMoreLinkClick { get; set; }
            public ImageView ToggleIcon { get; set; }
            public Action ToggleOrderDetailsClick { get; set; }
            public LinearLayout OrderDetails { get; set; }
            public RelativeLayout AddressLayout { get; set; }
            public TextView Address { get; set; }
            public Action AddressClick { get; set; }
            public RelativeLayout PhoneLayout { get; set; }
            public TextView Phone { get; set; }
            public Action PhoneClick { get; set; }
            public RelativeLayout DeliveryWindowLayout { get; set; }
            public TextView DeliveryWindow { get; set; }
            public LinearLayout OrderContainer { get; set; }
            public TextView Priority { get; set; }
            public View PriorityColorView { get; set; }
            public TextView PurchaseOrderNumber { get; set; }
            public ImageView InProgressIcon { get; set; }
        }
    }
}
