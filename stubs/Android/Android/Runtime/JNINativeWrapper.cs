// A plain stand-in of the Android host (Android.Runtime) for the members the binding parts call: there is no Java VM behind it.
namespace Android.Runtime
{
	/// <summary>Prepares the managed callbacks that Java calls through JNI.</summary>
	public static partial class JNINativeWrapper
	{
		/// <summary>With no Java VM no exception crosses into Java, so the callback is used as it is.</summary>
		public static Delegate CreateDelegate (Delegate dlg)
		{
			return dlg;
		}
	}
}
