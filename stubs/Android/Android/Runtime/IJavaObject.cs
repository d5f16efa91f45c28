// A plain stand-in of the Android host (Android.Runtime) for the members the binding parts call: there is no Java VM behind it.
namespace Android.Runtime
{
	/// <summary>A managed object backed by a Java object, reached through its JNI handle.</summary>
	public partial interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}
}
