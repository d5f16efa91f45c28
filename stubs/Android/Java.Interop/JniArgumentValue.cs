// A plain stand-in of the Android host (Java.Interop) for the members the binding parts call: there is no Java VM behind it.
using System.Runtime.InteropServices;

namespace Java.Interop
{
	/// <summary>One JNI call argument (a jvalue): a primitive or an object handle in the same eight bytes.</summary>
	[StructLayout (LayoutKind.Explicit)]
	public partial struct JniArgumentValue
	{
		[FieldOffset (0)] bool z;
		[FieldOffset (0)] int i;
		[FieldOffset (0)] long j;
		[FieldOffset (0)] float f;
		[FieldOffset (0)] double d;
		[FieldOffset (0)] IntPtr l;

		public JniArgumentValue (bool value) : this () { z = value; }
		public JniArgumentValue (int value) : this () { i = value; }
		public JniArgumentValue (long value) : this () { j = value; }
		public JniArgumentValue (float value) : this () { f = value; }
		public JniArgumentValue (double value) : this () { d = value; }
		public JniArgumentValue (IntPtr value) : this () { l = value; }
		public JniArgumentValue (IJavaPeerable value) : this () { l = value == null ? IntPtr.Zero : value.Handle; }
	}
}
