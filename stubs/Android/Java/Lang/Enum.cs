// A plain stand-in of the Android host (Java.Lang.Enum) for the members the binding parts call: there is no Java VM behind it.
using Android.Runtime;

namespace Java.Lang
{
	/// <summary>The base of the bound Java enum classes.</summary>
	[Register ("java/lang/Enum", DoNotGenerateAcw = true)]
	public abstract partial class Enum : Object
	{
		protected Enum (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}
	}
}
