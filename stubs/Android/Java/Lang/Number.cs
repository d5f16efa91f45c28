// A plain stand-in of the Android host (Java.Lang boxed numbers) for the members the binding parts call: each holds its value here.
using Android.Runtime;

namespace Java.Lang
{
	/// <summary>The base of the Java boxed numbers.</summary>
	[Register ("java/lang/Number", DoNotGenerateAcw = true)]
	public abstract partial class Number : Object
	{
		protected Number ()
		{
		}

		protected Number (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public abstract int IntValue ();
	}

	[Register ("java/lang/Integer", DoNotGenerateAcw = true)]
	public sealed partial class Integer : Number
	{
		readonly int value;

		public Integer (int value)
		{
			this.value = value;
		}

		public Integer (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override int IntValue () => value;
	}

	[Register ("java/lang/Long", DoNotGenerateAcw = true)]
	public sealed partial class Long : Number
	{
		readonly long value;

		public Long (long value)
		{
			this.value = value;
		}

		public Long (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override int IntValue () => (int) value;
	}

	[Register ("java/lang/Float", DoNotGenerateAcw = true)]
	public sealed partial class Float : Number
	{
		readonly float value;

		public Float (float value)
		{
			this.value = value;
		}

		public Float (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override int IntValue () => (int) value;
		public float FloatValue () => value;
	}

	[Register ("java/lang/Double", DoNotGenerateAcw = true)]
	public sealed partial class Double : Number
	{
		readonly double value;

		public Double (double value)
		{
			this.value = value;
		}

		public Double (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public override int IntValue () => (int) value;
		public double DoubleValue () => value;
	}

	[Register ("java/lang/Boolean", DoNotGenerateAcw = true)]
	public sealed partial class Boolean : Object
	{
		readonly bool value;

		public Boolean (bool value)
		{
			this.value = value;
		}

		public Boolean (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		public bool BooleanValue () => value;
	}
}
