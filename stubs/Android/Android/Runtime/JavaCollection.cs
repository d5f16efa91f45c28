// A plain stand-in of the Android host (Android.Runtime.JavaCollection) for the members the binding parts call.
// There is no Java VM: the elements are held here; a collection wrapped from a handle starts empty, since
// the Java side cannot be read.
using System.Collections;

namespace Android.Runtime
{
	/// <summary>A java.util.Collection seen as an <see cref="ICollection{T}"/>.</summary>
	[Register ("java/util/Collection", DoNotGenerateAcw = true)]
	public partial class JavaCollection<T> : Java.Lang.Object, ICollection<T>
	{
		protected readonly List<T> items = new List<T> ();

		public JavaCollection ()
		{
		}

		public JavaCollection (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		/// <summary>The collection of a handle: null for a zero handle, else its peer.</summary>
		public static ICollection<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			return PeekObject (handle) as ICollection<T> ?? new JavaCollection<T> (handle, transfer);
		}

		public int Count => items.Count;

		public bool IsReadOnly => false;

		public void Add (T item) => items.Add (item);

		public void Clear () => items.Clear ();

		public bool Contains (T item) => items.Contains (item);

		public void CopyTo (T [] array, int arrayIndex) => items.CopyTo (array, arrayIndex);

		public bool Remove (T item) => items.Remove (item);

		public IEnumerator<T> GetEnumerator () => items.GetEnumerator ();

		IEnumerator IEnumerable.GetEnumerator () => GetEnumerator ();
	}
}
