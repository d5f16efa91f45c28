namespace TelviNix.Mobile.UI.Droid
{
    public class Resource : global::_Microsoft.Android.Resource.Designer.ResourceConstant
    {
    }
}
