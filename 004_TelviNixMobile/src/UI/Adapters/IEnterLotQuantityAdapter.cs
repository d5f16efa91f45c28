/*
 * A lot quantity screen over lot number and product code lines, with instructions and a precision
 * limit.
 */
using System;
using System.Collections.Generic;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Adapters
{
    public interface IEnterLotQuantityAdapter: ISecondaryWorkflowAdapter
	{
		List<LotNumberProductCodeLine> Lines { set; }

        /// <summary>
        /// Both callbacks take a decimal quantity and a string and return a decimal to the view.
        /// </summary>
        Func<decimal, string, decimal> LotQuantityChanged { set; }

        Func<decimal, string, decimal> SetLotQuantity { set; }

        string Instructions { set; }

        int MaximumPrecisionAllowed { set; }
    }
}
