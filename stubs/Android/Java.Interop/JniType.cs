// A plain stand-in of the Android host (Java.Interop) for the members the binding parts call: there is no Java VM behind it.
namespace Java.Interop
{
	/// <summary>
	/// A Java class by its JNI name. With no Java VM, its reference is a handle from this host's own table
	/// of class names, so that the same name always gives the same handle and a handle gives back its name.
	/// </summary>
	public sealed partial class JniType
	{
		static readonly object gate = new object ();
		static readonly Dictionary<string, IntPtr> handles = new Dictionary<string, IntPtr> ();
		static readonly Dictionary<IntPtr, string> names = new Dictionary<IntPtr, string> ();

		public JniType (string classname)
		{
			PeerReference = new JniObjectReference (GetClassHandle (classname));
		}

		public JniObjectReference PeerReference { get; }

		/// <summary>The class handle of a JNI class name (a/b/C), the same for every call with that name.</summary>
		internal static IntPtr GetClassHandle (string classname)
		{
			if (string.IsNullOrEmpty (classname))
				return IntPtr.Zero;
			classname = classname.Replace ('.', '/');
			lock (gate) {
				if (!handles.TryGetValue (classname, out var handle)) {
					// Negative values keep class handles apart from the object handles that callers hand in.
					handle = new IntPtr (-(handles.Count + 1));
					handles.Add (classname, handle);
					names.Add (handle, classname);
				}
				return handle;
			}
		}

		/// <summary>The JNI class name of a class handle from <see cref="GetClassHandle"/>, or null.</summary>
		internal static string GetClassName (IntPtr classHandle)
		{
			lock (gate)
				return names.TryGetValue (classHandle, out var name) ? name : null;
		}
	}
}
