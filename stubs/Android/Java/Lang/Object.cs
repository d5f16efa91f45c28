// A plain stand-in of the Android host (Java.Lang.Object) for the members the binding parts call.
// There is no Java VM: a peer holds the handle it is given and this host keeps a table of peers by handle,
// so that a handle leads back to its managed peer.
using System.Reflection;
using Android.Runtime;
using Java.Interop;

namespace Java.Lang
{
	/// <summary>The managed peer of a Java object.</summary>
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public partial class Object : IJavaObject, IJavaPeerable, IDisposable
	{
		static readonly JniPeerMembers _members = new XAPeerMembers ("java/lang/Object", typeof (Object));
		static readonly object gate = new object ();
		static readonly Dictionary<IntPtr, WeakReference<IJavaObject>> peers = new Dictionary<IntPtr, WeakReference<IJavaObject>> ();

		IntPtr handle;

		/// <summary>With no VM no Java object is made for a new peer: its handle stays zero.</summary>
		public Object ()
		{
		}

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

		public IntPtr Handle => handle;

		public virtual JniPeerMembers JniPeerMembers => _members;

		protected virtual IntPtr ThresholdClass => JniPeerMembers.JniPeerType.PeerReference.Handle;

		protected virtual Type ThresholdType => JniPeerMembers.ManagedPeerType;

		/// <summary>Binds this peer to a handle (zero for none), so that the handle leads back to it.</summary>
		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			Unregister (handle, this);
			handle = value;
			Register (value, this);
		}

		/// <summary>Java's identity: the same peer, or peers of the same (non-zero) handle.</summary>
		public virtual bool Equals (Object obj)
			=> ReferenceEquals (this, obj) || (obj != null && handle != IntPtr.Zero && handle == obj.handle);

		public void Dispose ()
		{
			Dispose (true);
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
			Unregister (handle, this);
			handle = IntPtr.Zero;
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class
			=> GetObject<T> (handle, transfer);

		/// <summary>
		/// The peer of a handle: null for a zero handle, the registered peer when it is a <typeparamref name="T"/>,
		/// else a new peer made by the type's (IntPtr, JniHandleOwnership) constructor (its Invoker for an
		/// interface or abstract class).
		/// </summary>
		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class
			=> (T) GetObject (handle, transfer, typeof (T));

		public static object GetObject (IntPtr handle, JniHandleOwnership transfer, Type type)
		{
			if (handle == IntPtr.Zero)
				return null;
			var peer = PeekObject (handle);
			if (peer != null && type.IsInstanceOfType (peer))
				return peer;
			return CreatePeer (handle, transfer, type);
		}

		static object CreatePeer (IntPtr handle, JniHandleOwnership transfer, Type type)
		{
			var concrete = type;
			if (type.IsInterface || type.IsAbstract)
				concrete = type.Assembly.GetType (type.FullName + "Invoker")
					?? throw new NotSupportedException ($"No Invoker type for '{type.FullName}'.");
			var ctor = concrete.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null,
				new [] { typeof (IntPtr), typeof (JniHandleOwnership) }, null)
				?? throw new NotSupportedException ($"'{concrete.FullName}' has no (IntPtr, JniHandleOwnership) constructor.");
			return ctor.Invoke (BindingFlags.DoNotWrapExceptions, null, new object [] { handle, transfer }, null);
		}

		/// <summary>The live peer registered for a handle, or null.</summary>
		internal static IJavaObject PeekObject (IntPtr handle)
		{
			if (handle == IntPtr.Zero)
				return null;
			lock (gate)
				return peers.TryGetValue (handle, out var weak) && weak.TryGetTarget (out var peer) ? peer : null;
		}

		internal static void Register (IntPtr handle, IJavaObject peer)
		{
			if (handle == IntPtr.Zero)
				return;
			lock (gate)
				peers [handle] = new WeakReference<IJavaObject> (peer);
		}

		internal static void Unregister (IntPtr handle, IJavaObject peer)
		{
			if (handle == IntPtr.Zero)
				return;
			lock (gate) {
				if (peers.TryGetValue (handle, out var weak) && (!weak.TryGetTarget (out var known) || ReferenceEquals (known, peer)))
					peers.Remove (handle);
			}
		}

		/// <summary>The JNI class name that a peer is bound to.</summary>
		internal static string GetJniTypeName (IJavaObject peer)
			=> peer is IJavaPeerable p ? p.JniPeerMembers.JniPeerTypeName : peer.GetType ().GetCustomAttribute<RegisterAttribute> (false)?.Name;

		/// <summary>Whether a managed type, its base types or its interfaces are bound to a JNI class name.</summary>
		internal static bool IsBoundTo (Type type, string classname)
		{
			if (classname == null)
				return false;
			if (classname == "java/lang/Object")
				return true;
			foreach (var t in type.GetInterfaces ().Prepend (type)) {
				for (var b = t; b != null; b = b.BaseType) {
					if (b.GetCustomAttribute<RegisterAttribute> (false)?.Name == classname)
						return true;
				}
			}
			return false;
		}
	}
}
