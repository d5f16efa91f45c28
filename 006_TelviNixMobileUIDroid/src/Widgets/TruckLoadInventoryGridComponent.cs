using Android.App;
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Droid.Adapters;

namespace TelviNix.Mobile.UI.Droid.Widgets
{
    /// <summary>
    /// The lines of a truck's load inventory with their totals (tagged, not scanned, hard goods and
    /// all); tapping a line selects it.
    /// </summary>
    public class TruckLoadInventoryGridComponent : LinearLayout, ITruckLoadInventoryDetailsGridComponentAdapter, ITruckLoadInventorySummaryGridComponentAdapter
    {
        private List<TruckLoadInventoryLineItem> lineItems = new List<TruckLoadInventoryLineItem>();
        private Func<TruckLoadInventoryLineItem, Task> lineItemSelected;

        public TruckLoadInventoryGridComponent(Context context) : this(context, null)
        {
        }

        public TruckLoadInventoryGridComponent(Context context, IAttributeSet attrs) : base(context, attrs)
        {
            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            inflater.Inflate(Resource.Layout.truck_load_inventory_grid_component, this, true);
            FindViewById<ListView>(Resource.Id.truck_inventory_lines).ItemClick += async (_, args) =>
            {
                if (lineItemSelected != null && args.Position < lineItems.Count)
                {
                    await lineItemSelected(lineItems[args.Position]);
                }
            };
        }

        public IEnumerable<TruckLoadInventoryLineItem> LineItems
        {
            set
            {
                lineItems = value?.ToList() ?? new List<TruckLoadInventoryLineItem>();
                var rows = lineItems.Select((li, i) => new ItemWithDetail
                {
                    Id = i,
                    Item = li.TrackNum.HasValue() ? li.TrackNum : li.ProductCodeName,
                    Detail = string.Join(" ", new[] { li.LotNumber, li.QuantityOnTruck.ToString("0.####") }.Where(d => d.HasValue())),
                }).ToList();
                FindViewById<ListView>(Resource.Id.truck_inventory_lines).Adapter = new ItemWithDetailAdapter((Activity)Context, rows, null);
            }
        }

        public Func<TruckLoadInventoryLineItem, Task> LineItemSelected { set => lineItemSelected = value; }

        public string TotalTagged { set => FindViewById<TextView>(Resource.Id.truck_inventory_total_tagged).Text = value; }

        public string TotalHardGoods { set => FindViewById<TextView>(Resource.Id.truck_inventory_total_hard_goods).Text = value; }

        public string TotalNotScanned { set => FindViewById<TextView>(Resource.Id.truck_inventory_total_not_scanned).Text = value; }

        public string GrandTotal { set => FindViewById<TextView>(Resource.Id.truck_inventory_grand_total).Text = value; }
    }
}
