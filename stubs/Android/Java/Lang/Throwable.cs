// A plain stand-in of the Android host (Java.Lang.Throwable) for the members the binding parts call: there is no Java VM behind it.
using Android.Runtime;

namespace Java.Lang
{
	/// <summary>The managed peer of a Java throwable.</summary>
	[Register ("java/lang/Throwable", DoNotGenerateAcw = true)]
	public partial class Throwable : Object
	{
		public Throwable (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}
