/*
 * Managed JNI binding for the Java class Event. The abstract Event class holds a static
 * peer-members table keyed on the JNI class name. It gives that table to the runtime through the
 * JniPeerMembers, ThresholdClass and ThresholdType overrides, and it forwards Timestamp to the
 * Java getter. An instance either wraps an existing Java reference through the handle constructor,
 * or asks the JVM to build a new object through the marker constructor. EventInvoker is a concrete
 * subclass with a public handle constructor, so an Event reference can be wrapped even though
 * Event itself is abstract.
 */
using Android.Runtime;
using System;
using Java.Interop;
using Object = Java.Lang.Object;
namespace Com.Evsanix.Datacapture.Core.Logger;
/// <summary>
/// The namespace <c>com.evsanix.datacapture.core.logger</c> containts the <c>Event</c> abstract class
/// and its implementations.
/// </summary>
[Register("com/evsanix/datacapture/core/logger/Event", DoNotGenerateAcw=true)]
public abstract class Event : Object
{
    /// <summary>
    /// The JNI class handle is read from the shared _members table; the new modifier hides a base
    /// member of the same name.
    /// </summary>
    internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		// Returning the per-class table makes member lookups for this instance resolve against the
		// Java Event class.
		get { return _members; }
	}
	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Constructor used when specifying peer handling when calling a super constructor.
	/// </summary>
	/// <param name="handle">A <c>jobject</c> to wrap.</param>
	/// <param name="transfer">The <see cref="T:Android.Runtime.JniHandleOwnership" /> behavior of <paramref name="handle"/>.</param>
	protected Event (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
	{
	}


	/// <summary>
	/// Every JNI call in Event goes through this table, so its class name must match the Java class
	/// that the Register attribute names.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/logger/Event", typeof (Event));
	/// <summary>
	/// Constructor used to initialize the fields of this abstract class.
	/// </summary>
	/// <param name="_constructor_marker"></param>
	[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
	
	public unsafe Event (Kotlin.Jvm.Internal.DefaultConstructorMarker _constructor_marker)
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// The base call passes a zero handle, so construction normally goes on; if a Java object
		// is already attached, no second one is created.
		if (Handle != IntPtr.Zero)
			return;

		try {
			// There is one argument slot on the stack, and a null marker is passed as a null Java
			// reference.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			__args [0] = new JniArgumentValue ((_constructor_marker == null) ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
			// Start creates the Java instance for the runtime type of this object, SetHandle binds
			// it and takes over the returned local reference, and Finish completes construction
			// with the same signature and arguments.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
		} finally {
			// This keeps the marker wrapper, whose handle sits in the argument slot, from being
			// collected before the JNI calls end.
			GC.KeepAlive (_constructor_marker);
		}
	}

	/// <summary>
	/// Gets the timestamp that represents the moment of time the <c>Event</c> happened.
	/// </summary>
	/// <returns></returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='Event']/method[@name='getTimestamp' and count(parameter)=0]"
	public unsafe long Timestamp {
		[Register ("getTimestamp", "()J", "")]
		get {
			// A non-virtual call runs the getTimestamp body of Event even if a Java subclass
			// overrides it, and the Java long maps to a C# long.
			return _members.InstanceMethods.InvokeNonvirtualInt64Method ("getTimestamp.()J", this, null);
		}
	}

}

/// <summary>
/// The invoker registers under the same Java class name as Event, so it can stand in for references
/// whose more specific managed type is unknown.
/// </summary>
[global::Android.Runtime.Register ("com/evsanix/datacapture/core/logger/Event", DoNotGenerateAcw=true)]
internal class EventInvoker : Event {

	/// <summary>
	/// This table is keyed on EventInvoker, so its ManagedPeerType reports the invoker rather than
	/// the abstract class.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/logger/Event", typeof (EventInvoker));

	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		get { return _members; }
	}

	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		get { return _members.ManagedPeerType; }
	}

	public EventInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
}
