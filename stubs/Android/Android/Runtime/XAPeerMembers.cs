// A plain stand-in of the Android host (Android.Runtime) for the members the binding parts call: there is no Java VM behind it.
using Java.Interop;

namespace Android.Runtime
{
	/// <summary>The member table that the bindings declare for each Java class.</summary>
	public partial class XAPeerMembers : JniPeerMembers
	{
		public XAPeerMembers (string jniPeerTypeName, Type managedPeerType) : base (jniPeerTypeName, managedPeerType)
		{
		}
	}
}
