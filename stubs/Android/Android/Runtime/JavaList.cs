// A plain stand-in of the Android host (Android.Runtime.JavaList) for the members the binding parts call.
// There is no Java VM: the elements are held here; a list wrapped from a handle starts empty, since the
// Java side cannot be read, and a managed list cannot be turned into a Java one.
namespace Android.Runtime
{
	/// <summary>A java.util.List seen as an <see cref="IList{T}"/>.</summary>
	[Register ("java/util/ArrayList", DoNotGenerateAcw = true)]
	public partial class JavaList<T> : JavaCollection<T>, IList<T>
	{
		public JavaList ()
		{
		}

		public JavaList (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>The list of a handle: null for a zero handle, else its peer.</summary>
		public static new IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			return PeekObject (handle) as IList<T> ?? new JavaList<T> (handle, transfer);
		}

		/// <summary>The handle of a list that is a Java peer; any other list has no Java side (zero).</summary>
		public static IntPtr ToLocalJniHandle (IList<T> items) => items is IJavaObject peer ? peer.Handle : IntPtr.Zero;

		public T this [int index] {
			get => items [index];
			set => items [index] = value;
		}

		public int IndexOf (T item) => items.IndexOf (item);

		public void Insert (int index, T item) => items.Insert (index, item);

		public void RemoveAt (int index) => items.RemoveAt (index);
	}
}
