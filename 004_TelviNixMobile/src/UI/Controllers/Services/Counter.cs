/*
 * Steps a quantity by a given step and clamps the result. The int overloads call the decimal
 * versions with a step of 1 and convert the result back.
 */
namespace TelviNix.Mobile.UI.Controllers.Services;

public static class Counter
{
	public static int IncrementQuantity(int currentQuantity, int max) => Convert.ToInt32(IncrementQuantity(currentQuantity, max, 1));

	/// <summary>
	/// Only the upper bound applies: 9 + 1 with max 9.5 gives 9.5, and nothing stops the value
	/// going below zero.
	/// </summary>
	public static decimal IncrementQuantity(decimal currentQuantity, decimal max, decimal step = 1)
	{
		var incrementedQuantity = currentQuantity + step;

		if (incrementedQuantity > max)
		{
			incrementedQuantity = max;
		}

		return incrementedQuantity;
	}

	public static int DecrementQuantity(int currentQuantity, int min, int max) => Convert.ToInt32(DecrementQuantity(currentQuantity, min, max, 1));

	/// <summary>
	/// The result is clamped to min and then to max. For example, 1 with min 0 gives 0, and 12 with
	/// max 10 gives 11 and then 10.
	/// </summary>
	public static decimal DecrementQuantity(decimal currentQuantity, decimal min, decimal max, decimal step = 1)
	{
		var decrementedQuantity = currentQuantity - step;

		if (decrementedQuantity <= min)
		{
			decrementedQuantity = min;
		}
		else if (decrementedQuantity > max)
		{
			decrementedQuantity = max;
		}

		return decrementedQuantity;
	}
}
