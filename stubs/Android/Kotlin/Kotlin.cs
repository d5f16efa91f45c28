// A plain stand-in of the Kotlin standard library binding for the types that the binding parts name in
// their signatures; there is no Java VM behind it.
using Android.Runtime;

namespace Kotlin
{
	/// <summary>kotlin.Pair: two values.</summary>
	[Register ("kotlin/Pair", DoNotGenerateAcw = true)]
	public sealed partial class Pair : Java.Lang.Object
	{
		internal Pair (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}

namespace Kotlin.Jvm.Internal
{
	/// <summary>The marker that Kotlin adds to the synthetic constructors that fill in default arguments.</summary>
	[Register ("kotlin/jvm/internal/DefaultConstructorMarker", DoNotGenerateAcw = true)]
	public sealed partial class DefaultConstructorMarker : Java.Lang.Object
	{
		internal DefaultConstructorMarker (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}
	}
}

namespace Kotlin.Jvm.Functions
{
	/// <summary>kotlin.jvm.functions.Function1: a function of one argument.</summary>
	[Register ("kotlin/jvm/functions/Function1", "", "Kotlin.Jvm.Functions.IFunction1Invoker")]
	public partial interface IFunction1 : IJavaObject
	{
	}
}
