/*
 * Declares a settings view that a controller drives only through setters, pushing display text,
 * visibility flags and click handlers, with the Func<Task> handlers used for asynchronous actions.
 * ShowListPrompt shows a list of value and display pairs and reports the choice through its
 * callback, and FontSizeChanged tells the view that the font size was updated.
 */
using System;
using System.Threading.Tasks;

namespace TelviNix.Mobile.UI.Adapters
{
	public interface ISettingsAdapter : IModalAdapter
	{
		string FontSize { set; }
		bool VibrateEnabled { set; }
		bool RequireWifiForPhotoUploads { set; }
		string PreferredScanMethod { set; }
		string EnvironmentName { set; }
		string Version { set; }
		bool ShowChangeEnvironmentMessage { set; }
		bool ShowScanSettings { set; }
		bool ShowPreferredScanMethod { set; }
		bool ShowVibrateEnabled { set; }
		bool ShowRequireWifiForPhotoUploads { set; }
		bool ShowRfidOptions { set; }

		Action PreferredScanMethodClicked { set; }
		Action FontSizeClicked { set; }
		Action<bool> VibrateClicked { set; }
		Action<bool> RequireWifiForPhotoUploadsClicked { set; }
		Func<Task> BarcodeScanCheckClicked { set; }
		Func<Task> RfidSettingsClicked { set; }
		Func<Task> DataWedgeSettingsClicked { set; }
		Action EnvironmentClicked { set; }
		Action VersionClicked { set; }

		void ShowListPrompt(string title, (string value, string display)[] options, Action<string> onItemSelected);
		void FontSizeChanged();
	}
}
