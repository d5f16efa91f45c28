/*
 * Component that shows up to three label-and-text pairs for a device and a ChooseDevice action to
 * pick one.
 */
namespace TelviNix.Mobile.UI.Adapters;

public interface IChooseDeviceComponentAdapter
{
    public Func<Task> ChooseDevice { set; }
    string PrimaryLabel { set; }
    string PrimaryText { set; }
    string SecondaryLabel { set; }
    string SecondaryText { set; }
    string TertiaryLabel { set; }
    string TertiaryText { set; }
}
