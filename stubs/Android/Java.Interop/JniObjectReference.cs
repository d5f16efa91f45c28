// A plain stand-in of the Android host (Java.Interop) for the members the binding parts call: there is no Java VM behind it.
namespace Java.Interop
{
	/// <summary>A JNI object reference. A zero handle stands for Java null.</summary>
	public partial struct JniObjectReference
	{
		public JniObjectReference (IntPtr handle)
		{
			Handle = handle;
		}

		public IntPtr Handle { get; }
	}
}
