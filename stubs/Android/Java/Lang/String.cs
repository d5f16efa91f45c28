// A plain stand-in of the Android host (Java.Lang.String) for the members the binding parts call: the text is held here.
using Android.Runtime;

namespace Java.Lang
{
	/// <summary>A Java string; it holds the text it is made with.</summary>
	[Register ("java/lang/String", DoNotGenerateAcw = true)]
	public sealed partial class String : Object
	{
		readonly string text;

		public String (string text)
		{
			this.text = text;
		}

		public String (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override string ToString () => text;
	}
}
