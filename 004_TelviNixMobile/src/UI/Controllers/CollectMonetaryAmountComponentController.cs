/*
 * Drives a monetary amount entry component: a text input for the amount plus a currency label and,
 * for clients using several currencies, a currency picker. Initialize must run before Amount or
 * IsMissingData are read, since both use the input it creates. Each amount edit passes the parsed
 * decimal to the valueChanged callback; a currency change only updates the label.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Infrastructure.Interfaces;
using TelviNix.Mobile.Models;
using TelviNix.Mobile.UI.Adapters;
using TelviNix.Mobile.UI.Controllers.Options;

namespace TelviNix.Mobile.UI.Controllers;

public class CollectMonetaryAmountComponentController : BaseComponentController<ICollectMonetaryAmountComponentAdapter, IAdapter>
{
	private readonly CurrencyConfiguration currencyConfiguration;
	private readonly INavigationProvider navigationProvider;
	private readonly Action<decimal> valueChanged;
	private PaymentAmountInput valueInput;
	private Currency currency;
	private List<CurrencyOption> currencyOptions;

	public CollectMonetaryAmountComponentController(ICollectMonetaryAmountComponentAdapter adapter, IAdapter parentAdapter,
		CurrencyConfiguration currencyConfiguration, Action<decimal> valueChanged)
		: base(adapter, parentAdapter)
	{
		navigationProvider = IoC.Resolve<INavigationProvider>();
		this.valueChanged = valueChanged;
		this.currencyConfiguration = currencyConfiguration;
		currency = currencyConfiguration.DefaultCurrency;
	}

	public MonetaryAmount Amount
	{
		get
		{
			if (valueInput.Value.DoesNotHaveValue())
			{
				return null;
			}

			return new MonetaryAmount
			{
				Currency = currency,
				Value = valueInput.Value.ToDecimalOrDefault()
			};
		}
	}

	/// <summary>
	/// Counts as missing when the text is empty, parses to zero or less (for example "0"), or no
	/// currency is set.
	/// </summary>
	public bool IsMissingData => valueInput.Value.DoesNotHaveValue() || valueInput.Value.ToDecimalOrDefault() <= 0
		|| currency is null;

	private void ShowCurrency()
	{
		Adapter.CurrencyFormatted = $"{currency.Symbol} ({currency.IsoSymbol})";
	}

	public void Initialize(decimal? initialValue, Currency initialCurrency, string placeholder = null, bool isCurrencyReadOnly = false)
	{
		if (currencyConfiguration.ClientUsesMultipleCurrencies)
		{
			Adapter.CurrencyClicked = CurrencyClicked;
		}

		Adapter.Placeholder = placeholder;
		valueInput = new PaymentAmountInput(initialValue, v =>
			{
				valueChanged?.Invoke(v.ToDecimalOrDefault());
			});
		Adapter.Value = valueInput;
		Adapter.IsCurrencyReadOnly = isCurrencyReadOnly;

		// A null initial currency falls back to the configured default.
		currency = initialCurrency ?? currencyConfiguration.DefaultCurrency;
		// Gives the allowed currencies consecutive indexes from 0 in their listed order.
		var counter = 0;
		currencyOptions = currencyConfiguration.CurrenciesAllowed.Select(c => new CurrencyOption(c, counter++)).ToList();
		ShowCurrency();
	}

	private async Task CurrencyClicked()
	{
		// Matched with Currency.Equals, so this is null when the current currency is not among the
		// allowed ones.
		var selectedCurrency = currencyOptions.FirstOrDefault(option => option.Currency.Equals(currency));
		var options = SearchOptions.PaymentCurrencies(currencyOptions, selectedCurrency);
		var result = await navigationProvider.ShowModalAsync<SelectItemResult<CurrencyOption>>(ParentAdapter, MobileViews.SelectCurrency, options);

		// The modal result is mapped back to an allowed option; cancelling, or a currency outside
		// the list, keeps the current one.
		var newSelectedCurrency = currencyOptions.FirstOrDefault(option => option.Currency.Equals(result?.Item?.Currency));
		if (newSelectedCurrency == null)
		{
			return;
		}

		currency = newSelectedCurrency.Currency;
		ShowCurrency();
	}
}
