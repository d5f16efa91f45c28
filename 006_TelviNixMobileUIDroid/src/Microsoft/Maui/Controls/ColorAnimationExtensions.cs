using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Maui.Core.Extensions;
using Microsoft.Maui.Graphics;
using Color = Microsoft.Maui.Graphics.Color;

namespace Microsoft.Maui.Controls;

#nullable enable
[GeneratedCode("CommunityToolkit.Maui.SourceGenerators.Generators.TextColorToGenerator", "1.0.0.0")]
[ExcludeFromCodeCoverage]
internal static class ColorAnimationExtensions_RadioButton
{
	public static Task<bool> TextColorTo(this RadioButton element, Color color, uint rate = 16u, uint length = 250U, Microsoft.Maui.Easing? easing = null, CancellationToken token = default)
	{
		ArgumentNullException.ThrowIfNull(element);
		ArgumentNullException.ThrowIfNull(color);

		if (element is not ITextStyle)
		{
			throw new ArgumentException("Element must implement ITextStyle", nameof(element));
		}

		if (element.TextColor is null)
		{
			element.TextColor = Colors.Transparent;
		}

		var animationCompletionSource = new TaskCompletionSource<bool>();
		try
		{
			var animation = new Animation();
			animation.Add(0d, 1d, AnimationRed_RadioButton(element, color.Red));
			animation.Add(0d, 1d, AnimationGreen_RadioButton(element, color.Green));
			animation.Add(0d, 1d, AnimationBlue_RadioButton(element, color.Blue));
			animation.Add(0d, 1d, AnimationAlpha_RadioButton(element, color.Alpha));
			
			animation.Commit(element, "TextColorTo", rate, length, easing, (_, _) => animationCompletionSource.SetResult(true));
		}
		catch (ArgumentException ex)
		{
			Trace.WriteLine($"{ex.GetType().Name} thrown in {typeof(ColorAnimationExtensions_RadioButton).FullName}: {ex.Message}");
			animationCompletionSource.SetResult(false);
		}
		return animationCompletionSource.Task.WaitAsync(token);
	}

	internal static Animation AnimationRed_RadioButton(RadioButton element, float targetRed)
	{
		return new Animation(v => element.TextColor = element.TextColor.WithRed(v), element.TextColor.Red, targetRed);
	}

	internal static Animation AnimationGreen_RadioButton(RadioButton element, float targetGreen)
	{
		return new Animation(v => element.TextColor = element.TextColor.WithGreen(v), element.TextColor.Green, targetGreen);
	}

	internal static Animation AnimationBlue_RadioButton(RadioButton element, float targetBlue)
	{
		return new Animation(v => element.TextColor = element.TextColor.WithBlue(v), element.TextColor.Blue, targetBlue);
	}

	internal static Animation AnimationAlpha_RadioButton(RadioButton element, float targetAlpha)
	{
		return new Animation(v => element.TextColor = element.TextColor.WithAlpha((float)v), element.TextColor.Alpha, targetAlpha);
	}
}

[GeneratedCode("CommunityToolkit.Maui.SourceGenerators.Generators.TextColorToGenerator", "1.0.0.0")]
[ExcludeFromCodeCoverage]
internal static class ColorAnimationExtensions_SearchBar
{
	public static Task<bool> TextColorTo(this SearchBar element, Color color, uint rate = 16u, uint length = 250U, Microsoft.Maui.Easing? easing = null, CancellationToken token = default)
	{
		ArgumentNullException.ThrowIfNull(element);
		ArgumentNullException.ThrowIfNull(color);

		if (element is not ITextStyle)
		{
			throw new ArgumentException("Element must implement ITextStyle", nameof(element));
		}

		if (element.TextColor is null)
		{
			element.TextColor = Colors.Transparent;
		}

		var animationCompletionSource = new TaskCompletionSource<bool>();
		try
		{
			var animation = new Animation();
			animation.Add(0d, 1d, AnimationRed_SearchBar(element, color.Red));
			animation.Add(0d, 1d, AnimationGreen_SearchBar(element, color.Green));
			animation.Add(0d, 1d, AnimationBlue_SearchBar(element, color.Blue));
			animation.Add(0d, 1d, AnimationAlpha_SearchBar(element, color.Alpha));
			
			animation.Commit(element, "TextColorTo", rate, length, easing, (_, _) => animationCompletionSource.SetResult(true));
		}
		catch (ArgumentException ex)
		{
			Trace.WriteLine($"{ex.GetType().Name} thrown in {typeof(ColorAnimationExtensions_SearchBar).FullName}: {ex.Message}");
			animationCompletionSource.SetResult(false);
		}
		return animationCompletionSource.Task.WaitAsync(token);
	}

	internal static Animation AnimationRed_SearchBar(SearchBar element, float targetRed)
	{
		return new Animation(v => element.TextColor = element.TextColor.WithRed(v), element.TextColor.Red, targetRed);
	}

	internal static Animation AnimationGreen_SearchBar(SearchBar element, float targetGreen)
	{
		return new Animation(v => element.TextColor = element.TextColor.WithGreen(v), element.TextColor.Green, targetGreen);
	}

	internal static Animation AnimationBlue_SearchBar(SearchBar element, float targetBlue)
	{
		return new Animation(v => element.TextColor = element.TextColor.WithBlue(v), element.TextColor.Blue, targetBlue);
	}

	internal static Animation AnimationAlpha_SearchBar(SearchBar element, float targetAlpha)
	{
		return new Animation(v => element.TextColor = element.TextColor.WithAlpha((float)v), element.TextColor.Alpha, targetAlpha);
	}
}

[GeneratedCode("CommunityToolkit.Maui.SourceGenerators.Generators.TextColorToGenerator", "1.0.0.0")]
[ExcludeFromCodeCoverage]
internal static class ColorAnimationExtensions_TimePicker
{
	public static Task<bool> TextColorTo(this TimePicker element, Color color, uint rate = 16u, uint length = 250U, Microsoft.Maui.Easing? easing = null, CancellationToken token = default)
	{
		ArgumentNullException.ThrowIfNull(element);
		ArgumentNullException.ThrowIfNull(color);

		if (element is not ITextStyle)
		{
			throw new ArgumentException("Element must implement ITextStyle", nameof(element));
		}

		if (element.TextColor is null)
		{
			element.TextColor = Colors.Transparent;
		}

		var animationCompletionSource = new TaskCompletionSource<bool>();
		try
		{
			var animation = new Animation();
			animation.Add(0d, 1d, AnimationRed_TimePicker(element, color.Red));
			animation.Add(0d, 1d, AnimationGreen_TimePicker(element, color.Green));
			animation.Add(0d, 1d, AnimationBlue_TimePicker(element, color.Blue));
			animation.Add(0d, 1d, AnimationAlpha_TimePicker(element, color.Alpha));
			
			animation.Commit(element, "TextColorTo", rate, length, easing, (_, _) => animationCompletionSource.SetResult(true));
		}
		catch (ArgumentException ex)
		{
			Trace.WriteLine($"{ex.GetType().Name} thrown in {typeof(ColorAnimationExtensions_TimePicker).FullName}: {ex.Message}");
			animationCompletionSource.SetResult(false);
		}
		return animationCompletionSource.Task.WaitAsync(token);
	}

	internal static Animation AnimationRed_TimePicker(TimePicker element, float targetRed)
	{
		return new Animation(v => element.TextColor = element.TextColor.WithRed(v), element.TextColor.Red, targetRed);
	}

	internal static Animation AnimationGreen_TimePicker(TimePicker element, float targetGreen)
	{
		return new Animation(v => element.TextColor = element.TextColor.WithGreen(v), element.TextColor.Green, targetGreen);
	}

	internal static Animation AnimationBlue_TimePicker(TimePicker element, float targetBlue)
	{
		return new Animation(v => element.TextColor = element.TextColor.WithBlue(v), element.TextColor.Blue, targetBlue);
	}

	internal static Animation AnimationAlpha_TimePicker(TimePicker element, float targetAlpha)
	{
		return new Animation(v => element.TextColor = element.TextColor.WithAlpha((float)v), element.TextColor.Alpha, targetAlpha);
	}
}
