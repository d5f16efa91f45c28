/*
 * Binds one DateFilter to a TextView, showing its label and sending the filter to a callback when
 * the view is tapped.
 */
using System;
using System.Threading.Tasks;
using Android.Widget;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Droid.Activities
{
	public class DateFilterView
	{
		public DateFilterView(DateFilter filter, TextView textView, Func<DateFilter, Task> dateFilterSelected)
		{
			Filter = filter;
			TextView = textView;

			TextView.Text = filter.Label;
			TextView.Click += async (sender, args) =>
			{
				// A null callback makes taps do nothing, and Filter is read at tap time, so
				// reassigning it changes what gets sent.
				if (dateFilterSelected != null)
					await dateFilterSelected(Filter);
			};
		}

		public DateFilter Filter { get; set; }
		public TextView TextView { get; set; }
	}
}
