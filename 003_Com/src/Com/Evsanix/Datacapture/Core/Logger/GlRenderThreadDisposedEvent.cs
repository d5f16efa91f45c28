/*
 * Managed JNI binding for the Java GlRenderThreadDisposedEvent, a subclass of Event that carries
 * one GlRenderThreadState and inherits Timestamp. The public constructor asks the JVM to build the
 * Java object from a state and adopts its local reference. The internal constructor only wraps a
 * reference that already exists. ThreadState and Component1 each make a separate non-virtual Java
 * call and wrap the returned state. Copy passes a state to the Java copy method and wraps the
 * event it returns. Every call resolves through the static _members table, which is keyed on this
 * class's own JNI name.
 */
using Android.Runtime;
using System;
using Java.Interop;
using Object = Java.Lang.Object;
namespace Com.Evsanix.Datacapture.Core.Logger;
/// <summary>
/// Event emitted when the <c>GlRenderThread</c> is disposed.
/// </summary>
[Register("com/evsanix/datacapture/core/logger/GlRenderThreadDisposedEvent", DoNotGenerateAcw=true)]
public sealed class GlRenderThreadDisposedEvent : Event
{
    /// <summary>
    /// This is the JNI class handle of the subclass, not of Event, because it reads this class's
    /// own _members table.
    /// </summary>
    internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		// Exposing this table instead of the one in Event makes lookups on this instance target
		// the subclass's Java methods.
		get { return _members; }
	}
	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		// Both threshold overrides point at this class, so the runtime treats it, not Event, as
		// the boundary type for this wrapper.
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
	internal GlRenderThreadDisposedEvent (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
	{
	}


	/// <summary>
	/// The signatures used below, such as the copy and getThreadState descriptors, are looked up
	/// against the Java class named here.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/logger/GlRenderThreadDisposedEvent", typeof (GlRenderThreadDisposedEvent));
	/// <summary>
	/// Constructs the event
	/// </summary>
	/// <param name="threadState"><c>GlRenderThreadState</c> from which the threadState was disposed</param>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadDisposedEvent']/constructor[@name='GlRenderThreadDisposedEvent' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.logger.GlRenderThreadState']]"
	[Register (".ctor", "(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V", "")]
	
	public unsafe GlRenderThreadDisposedEvent (global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState threadState)
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A non-zero Handle means a Java object is already attached, so none is created; after the
		// zero-handle base call this normally goes on.
		if (Handle != IntPtr.Zero)
			return;

		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null threadState is passed to Java as a null reference instead of throwing here;
			// whether Java accepts it is decided on the Java side.
			__args [0] = new JniArgumentValue (threadState == null ? IntPtr.Zero : ((global::Java.Lang.Object) threadState).Handle);
			// Start builds the Java object for this object's runtime type, SetHandle adopts the
			// local reference, and Finish runs the constructor with the same arguments.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V", ((object) this).GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V", this, __args);
		} finally {
			// This holds the state wrapper alive until the JNI calls that read its handle have
			// returned.
			GC.KeepAlive (threadState);
		}
	}
	/// <summary>
	/// <c>GlRenderThreadState</c> from which the thread state was disposed.
	/// </summary>
	/// <returns></returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadDisposedEvent']/method[@name='getThreadState' and count(parameter)=0]"
	public unsafe global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState ThreadState {
		[Register ("getThreadState", "()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", "")]
		get {
			// A non-virtual getThreadState call is made; GetObject takes over the returned local
			// reference and yields null when Java returns null.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getThreadState.()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// <c>GlRenderThreadState</c> from which the thread state was disposed.
	/// </summary>
	/// <returns></returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadDisposedEvent']/method[@name='component1' and count(parameter)=0]"
	[Register ("component1", "()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", "")]
	public unsafe global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState Component1 ()
	{
		// This is a separate Java call to component1, wrapped the same way as ThreadState, with
		// ownership of the local reference transferred.
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("component1.()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
	}

	/// <summary>
	/// Constructs the event
	/// </summary>
	/// <param name="threadState"><c>GlRenderThreadState</c> from which the threadState was disposed</param>
	/// <returns></returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadDisposedEvent']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.logger.GlRenderThreadState']]"
	[Register ("copy", "(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)Lcom/evsanix/datacapture/core/logger/GlRenderThreadDisposedEvent;", "")]
	public unsafe global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadDisposedEvent Copy (global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState threadState)
	{
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null threadState becomes a null Java argument.
			__args [0] = new JniArgumentValue (threadState == null ? IntPtr.Zero : ((global::Java.Lang.Object) threadState).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("copy.(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)Lcom/evsanix/datacapture/core/logger/GlRenderThreadDisposedEvent;", this, __args);
			// The reference returned by Java copy is wrapped as this event type, and the local
			// reference passes to the wrapper.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadDisposedEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// This keeps the argument's wrapper alive through the copy call.
			GC.KeepAlive (threadState);
		}
	}

}
