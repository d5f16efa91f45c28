// A plain stand-in of the Android host (Java.Lang.Class) for the members the binding parts call: there is no Java VM behind it.
using Android.Runtime;

namespace Java.Lang
{
	/// <summary>The managed peer of a Java class object.</summary>
	[Register ("java/lang/Class", DoNotGenerateAcw = true)]
	public sealed partial class Class : Object
	{
		public Class (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}
