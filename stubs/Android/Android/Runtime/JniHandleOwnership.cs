// A plain stand-in of the Android host (Android.Runtime) for the members the binding parts call: there is no Java VM behind it.
namespace Android.Runtime
{
	/// <summary>What a managed peer does with the JNI reference it is handed.</summary>
	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}
}
