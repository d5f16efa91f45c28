/*
 * Hosts a signature pad: a drawing view whose draw action paints a baseline, an X marker and the
 * signer's name, and which calls OnSignatureChanged after each completed stroke. GetSignatureData
 * renders the strokes to image bytes and returns them with the strokes, and SetSignatureData
 * replaces the pad's strokes from such a result.
 */
using Microsoft.Maui.Controls.Xaml;
using Microsoft.Maui.Devices;
using Microsoft.Maui.Graphics;
using TelviNix.Mobile.Extensions;
using TelviNix.Mobile.Localization;
using CommunityToolkit.Maui.Core.Views;
using CommunityToolkit.Maui.Views;
using TelviNix.Mobile.Models;

namespace TelviNix.Mobile.UI.Controls;

public partial class SignatureControl : ContentView
{
	public string SignersName
	{
		private get;
		set;
	}
	
	public Action OnSignatureChanged
	{
		private get;
		set;
	}
	
	public bool IsSignatureEntered
	{
		get => SignatureDrawingView.Lines.ToList().Any();
	}

	public SignatureControl()
	{
		InitializeComponent();
		
		SignatureDrawingView.DrawAction = (canvasView, rect) =>
		{
			var sidePadding = SidePadding;
			
			canvasView.FontSize = 16;
			
			// The baseline sits 30 units above the bottom; with padding 20 on a 300-wide view it
			// runs from x 40 to 280.
			canvasView.DrawLine(20 + sidePadding, (int)SignatureDrawingView.Height - 30, (int)SignatureDrawingView.Width - sidePadding, (int)SignatureDrawingView.Height - 30);
			canvasView.DrawString("X", 5 + sidePadding, 0, (int)SignatureDrawingView.Width, (int)SignatureDrawingView.Height - 35, horizontalAlignment: Microsoft.Maui.Graphics.HorizontalAlignment.Left, verticalAlignment: Microsoft.Maui.Graphics.VerticalAlignment.Bottom);
			canvasView.DrawString(SignersName.ValueOr(LocalizableStrings.LabelDeliverySignersName), 0, 0, (int)SignatureDrawingView.Width, (int)SignatureDrawingView.Height - 5, horizontalAlignment: Microsoft.Maui.Graphics.HorizontalAlignment.Center, verticalAlignment: Microsoft.Maui.Graphics.VerticalAlignment.Bottom);
		};

		SignatureDrawingView.DrawingLineCompleted += (sender, e) =>
		{
			OnSignatureChanged?.Invoke();
		};
	}
		

	public async Task<SignatureData?> GetSignatureData()
	{
		var lines = SignatureDrawingView.Lines.Cast<DrawingLine>().ToList();
		if (lines.None())
		{
			return null;
		}

		// View sizes are device-independent units, so multiplying by density gives pixels: a 300
		// by 150 view at density 3 renders a 900 by 450 image.
		var width = SignatureDrawingView.Width * DeviceDisplay.Current.MainDisplayInfo.Density;
		var height = SignatureDrawingView.Height * DeviceDisplay.Current.MainDisplayInfo.Density;
			
		var image = await DrawingView.GetImageStream(lines, new Size(width, height), Colors.White);
		using var memoryStream = new MemoryStream();
		await image!.CopyToAsync(memoryStream);
		
		// The strokes are kept alongside the bytes so SetSignatureData can restore them.
		return new SignatureData { Bytes = memoryStream.ToArray(), Lines = lines };
	}

	public void ClearSignature()
	{
		SignatureDrawingView.Lines.Clear();
	}
	
	public void SetSignatureData(SignatureData? signatureData)
	{
		// Clearing first means a null argument leaves the pad empty rather than keeping old
		// strokes.
		ClearSignature();
			
		foreach (var line in signatureData?.Lines ?? [])
			SignatureDrawingView.Lines.Add(line);
	}

	private float SidePadding => DeviceInfo.Platform switch
	{
		var platform when platform == DevicePlatform.iOS => 0,
		_ => 20,
	};
}
