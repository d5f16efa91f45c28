using Android.Runtime;
using System;
using Java.Interop;
using Object = Java.Lang.Object;
namespace Com.Evsanix.Datacapture.Core.Logger;
/// <summary>
/// Event emitted when the <c>GlRenderThread</c> has been prepared.
/// </summary>
[Register("com/evsanix/datacapture/core/logger/GlRenderThreadPreparedEvent", DoNotGenerateAcw=true)]
public sealed class GlRenderThreadPreparedEvent : Event
{
    /// <summary>
    /// The JNI class handle for the prepared event.
    /// </summary>
    internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	public override global::Java.Interop.JniPeerMembers JniPeerMembers {
		// Returns this type's table so calls resolve against the prepared-event Java class.
		get { return _members; }
	}
	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override IntPtr ThresholdClass {
		// The Java class used to pick plain or overriding dispatch.
		get { return _members.JniPeerType.PeerReference.Handle; }
	}

	[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Never)]
	[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
	protected override global::System.Type ThresholdType {
		// The managed type paired with the threshold class.
		get { return _members.ManagedPeerType; }
	}

	/// <summary>
	/// Constructor used when specifying peer handling when calling a super constructor.
	/// </summary>
	/// <param name="handle">A <c>jobject</c> to wrap.</param>
	/// <param name="transfer">The <see cref="T:Android.Runtime.JniHandleOwnership" /> behavior of <paramref name="handle"/>.</param>
	internal GlRenderThreadPreparedEvent (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
	{
	}


	/// <summary>
	/// Must match the Java class named in this type's Register attribute.
	/// </summary>
	static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/logger/GlRenderThreadPreparedEvent", typeof (GlRenderThreadPreparedEvent));
	/// <summary>
	/// Constructs the event
	/// </summary>
	/// <param name="threadState"><c>GlRenderThreadState</c> from which the thread state was prepared.</param>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadPreparedEvent']/constructor[@name='GlRenderThreadPreparedEvent' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.logger.GlRenderThreadState']]"
	[Register (".ctor", "(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V", "")]
	
	public unsafe GlRenderThreadPreparedEvent (global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState threadState)
		: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
	{
		// Return early if a Java instance is already bound, so no duplicate is created.
		if (Handle != IntPtr.Zero)
			return;

		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// A null thread state is forwarded as a null Java reference.
			__args [0] = new JniArgumentValue (threadState == null ? IntPtr.Zero : ((global::Java.Lang.Object) threadState).Handle);
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V", ((object) this).GetType (), __args);
			// This wrapper takes ownership of the new local reference.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Finishes only after the handle is set, so callbacks during construction find this
			// peer.
			_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V", this, __args);
		} finally {
			// Keeps the thread state reachable until Java has returned.
			GC.KeepAlive (threadState);
		}
	}
	/// <summary>
	/// <c>GlRenderThreadState</c> from which the thread state was prepared.
	/// </summary>
	/// <returns></returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadPreparedEvent']/method[@name='getThreadState' and count(parameter)=0]"
	public unsafe global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState ThreadState {
		[Register ("getThreadState", "()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", "")]
		get {
			// The returned wrapper owns the local reference; a null from Java becomes null.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("getThreadState.()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
	}

	/// <summary>
	/// <c>GlRenderThreadState</c> from which the thread state was prepared.
	/// </summary>
	/// <returns></returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadPreparedEvent']/method[@name='component1' and count(parameter)=0]"
	[Register ("component1", "()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", "")]
	public unsafe global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState Component1 ()
	{
		// Returns the same state as ThreadState, matching the Kotlin component accessor.
		return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState> (_members.InstanceMethods.InvokeNonvirtualObjectMethod ("component1.()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
	}

	/// <summary>
	/// Constructs the event
	/// </summary>
	/// <param name="threadState"><c>GlRenderThreadState</c> from which the thread state was prepared.</param>
	/// <returns></returns>
	// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadPreparedEvent']/method[@name='copy' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.logger.GlRenderThreadState']]"
	[Register ("copy", "(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)Lcom/evsanix/datacapture/core/logger/GlRenderThreadPreparedEvent;", "")]
	public unsafe global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadPreparedEvent Copy (global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState threadState)
	{
		// Returns a new event with the given state; this event is not modified.
		try {
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// Null is passed through as a null Java reference.
			__args [0] = new JniArgumentValue (threadState == null ? IntPtr.Zero : ((global::Java.Lang.Object) threadState).Handle);
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("copy.(Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;)Lcom/evsanix/datacapture/core/logger/GlRenderThreadPreparedEvent;", this, __args);
			// The result wrapper takes ownership of the returned local reference.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadPreparedEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		} finally {
			// Keeps the argument alive until the copy has been made.
			GC.KeepAlive (threadState);
		}
	}

}
