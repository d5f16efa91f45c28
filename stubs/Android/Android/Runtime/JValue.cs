// A plain stand-in of the Android host (Android.Runtime) for the members the binding parts call: there is no Java VM behind it.
using System.Runtime.InteropServices;

namespace Android.Runtime
{
	/// <summary>One argument of a JNIEnv call (a jvalue): a primitive or an object handle in the same eight bytes.</summary>
	[StructLayout (LayoutKind.Explicit)]
	public partial struct JValue
	{
		[FieldOffset (0)] bool z;
		[FieldOffset (0)] IntPtr l;

		public JValue (bool value) : this () { z = value; }
		public JValue (IntPtr value) : this () { l = value; }
		public JValue (IJavaObject value) : this () { l = value == null ? IntPtr.Zero : value.Handle; }
	}
}
