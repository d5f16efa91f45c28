using Android.Runtime;
using System;
using Java.Interop;
using Object = Java.Lang.Object;
namespace Com.Evsanix.Datacapture.Core.Logger;
/// <summary>
/// Event emitted when the <c>GlRenderThread</c> has obtained a new surface.
/// </summary>
/// <remarks>
/// <para>Event emitted when the <c>GlRenderThread</c> has obtained a new surface.
/// You can detect that the <c>GlRenderThread</c> is able to receive new frames/jobs by tracking the
/// lifecycle of the <c>GlRenderThread</c> with the two methods
/// <c>GlRenderThread#startTrackingThread</c> and <c>GlRenderThread#stopTrackingThread</c>. <c>GlRenderThread</c>
/// instances will automatically notify the registered event listeners through
/// <c>GlRenderThreadStateEventListener</c> when
/// <ul>
/// <li>the <c>GlRenderThread</c> has been prepared.
/// </li><li>the <c>GlRenderThread</c> has obtained a surface.
/// </li></ul>
/// </para>
/// </remarks>
[Register("com/evsanix/datacapture/core/logger/GlRenderThreadObtainSurfaceEvent", DoNotGenerateAcw=true)]
public sealed class GlRenderThreadObtainSurfaceEvent : Event
{
    /// <summary>
    /// The JNI class handle for the obtain-surface event.
    /// </summary>
    internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		// Returns this type's table so lookups use the obtain-surface Java class.
		get { return _members; }
	}
	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		// The Java class that decides whether calls are dispatched as plain or overriding.
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		// The managed type matched against the threshold class.
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Constructor used when specifying peer handling when calling a super constructor.
	/// </summary>
	/// <param name="handle">A <c>jobject</c> to wrap.</param>
	/// <param name="transfer">The <see cref="T:Android.Runtime.JniHandleOwnership" /> behavior of <paramref name="handle"/>.</param>
	internal GlRenderThreadObtainSurfaceEvent (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
	{
	}


	/// <summary>
	/// Must match the Java class named in the Register attribute, or member lookups fail.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/logger/GlRenderThreadObtainSurfaceEvent", typeof (GlRenderThreadObtainSurfaceEvent));
	/// <summary>
	/// Constructs the event
	/// </summary>
	/// <param name="threadState"><c>GlRenderThreadState</c> from which the the surface was obtained</param>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadObtainSurfaceEvent']/constructor[@name='GlRenderThreadObtainSurfaceEvent' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.logger.GlRenderThreadState']]"
	[Register (".ctor", "(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V", "")]
	
	public unsafe GlRenderThreadObtainSurfaceEvent (global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState threadState)
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// A Java instance may already be attached by a derived constructor or the runtime; do not
		// make another.
		if (Handle != IntPtr.Zero)
			return;

		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null thread state reaches Java as a null reference.
			__args [0] = new JniArgumentValue (threadState == null ? IntPtr.Zero : ((global::Java.Lang.Object) threadState).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V", ((object) this).GetType (), __args);
			// Ownership of the new local reference moves to this wrapper.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Runs after the handle is set so that any managed callback during construction finds
			// this peer.
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V", this, __args);
		} finally {
			// Prevents the thread state's Java object from being collected while the constructor
			// call is still in progress.
			GC.KeepAlive (threadState);
		}
	}
	/// <summary>
	/// <c>GlRenderThreadState</c> from which the surface was obtained
	/// </summary>
	/// <returns></returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadObtainSurfaceEvent']/method[@name='getThreadState' and count(parameter)=0]"
	public unsafe global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState ThreadState {
		[Register ("getThreadState", "()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", "")]
		get {
			// Non-virtual call; the returned wrapper owns the local reference, and a null result
			// comes back as null.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getThreadState.()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// <c>GlRenderThreadState</c> from which the surface was obtained
	/// </summary>
	/// <returns></returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadObtainSurfaceEvent']/method[@name='component1' and count(parameter)=0]"
	[Register ("component1", "()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", "")]
	public unsafe global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState Component1 ()
	{
		// Same value as ThreadState, exposed to match the Kotlin component accessor.
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("component1.()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
	}

	/// <summary>
	/// Constructs the event
	/// </summary>
	/// <param name="threadState"><c>GlRenderThreadState</c> from which the the surface was obtained</param>
	/// <returns></returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadObtainSurfaceEvent']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.logger.GlRenderThreadState']]"
	[Register ("copy", "(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)Lcom/evsanix/datacapture/core/logger/GlRenderThreadObtainSurfaceEvent;", "")]
	public unsafe global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadObtainSurfaceEvent Copy (global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState threadState)
	{
		// Produces a separate event carrying the given state; the original keeps its own.
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null state is sent to Java as a null reference.
			__args [0] = new JniArgumentValue (threadState == null ? IntPtr.Zero : ((global::Java.Lang.Object) threadState).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("copy.(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)Lcom/evsanix/datacapture/core/logger/GlRenderThreadObtainSurfaceEvent;", this, __args);
			// The result wrapper owns the returned local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadObtainSurfaceEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Keeps the argument's Java object reachable until the copy has been made.
			GC.KeepAlive (threadState);
		}
	}

}
