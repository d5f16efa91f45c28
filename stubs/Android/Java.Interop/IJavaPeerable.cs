// A plain stand-in of the Android host (Java.Interop) for the members the binding parts call: there is no Java VM behind it.
namespace Java.Interop
{
	/// <summary>A managed object that stands for a Java object.</summary>
	public partial interface IJavaPeerable : IDisposable
	{
		/// <summary>The JNI handle of the Java object; zero when there is none.</summary>
		IntPtr Handle { get; }

		JniPeerMembers JniPeerMembers { get; }
	}
}
