/*
 * Wraps a Java event type that derives from Event and holds three values: a Throwable, a frame
 * time in nanoseconds and a GlRenderThreadState. The public constructor creates the Java object
 * from these values. The three getters and Component1 to Component3 read the values back, and Copy
 * asks Java for an event built from values the caller supplies. Every instance call takes the
 * nonvirtual JNI path, so it reaches this class's own Java method directly, which suits a sealed
 * class. Arguments must follow the JNI signature order: the Throwable, then a long (J), then the
 * thread state.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Logger {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='UpdateTexImageCrashEvent']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/logger/UpdateTexImageCrashEvent", DoNotGenerateAcw=true)]
	public sealed class UpdateTexImageCrashEvent : global::Com.Evsanix.Datacapture.Core.Logger.Event {
		/// <summary>
		/// Binds the JNI class name to this type. The constructor and every method id below are
		/// resolved against this table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/logger/UpdateTexImageCrashEvent", typeof (UpdateTexImageCrashEvent));

		/// <summary>
		/// Raw handle of the Java class, taken from the same peer table.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// These overrides give the Event base chain this type's own member table, Java class
		/// handle and managed type, instead of the ones inherited from Event.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "XAPeerMembers.JniPeerType is never trimmed")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "XAPeerMembers.JniPeerType is never trimmed")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "XAPeerMembers.JniPeerType is never trimmed")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference. GetObject needs this constructor when a Java event,
		/// such as the result of Copy, is returned to managed code.
		/// </summary>
		internal UpdateTexImageCrashEvent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='UpdateTexImageCrashEvent']/constructor[@name='UpdateTexImageCrashEvent' and count(parameter)=3 and parameter[1][@type='java.lang.Throwable'] and parameter[2][@type='long'] and parameter[3][@type='com.evsanix.datacapture.core.logger.GlRenderThreadState']]"
		[global::Android.Runtime.Register (".ctor", "(Ljava/lang/Throwable;JLcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V", "")]
		public unsafe UpdateTexImageCrashEvent (global::Java.Lang.Throwable throwable, long frameTimeNanos, global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState threadState) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is normally zero after the base call above. If a handle is already attached,
			// a Java object already backs this wrapper, so no second one is created.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Three stack slots, one for each parameter in
				// (Ljava/lang/Throwable;JLcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V,
				// in that order.
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null throwable or threadState is sent as a zero handle, which Java receives as
				// null.
				__args [0] = new JniArgumentValue ((throwable == null) ? IntPtr.Zero : ((global::Java.Lang.Object) throwable).Handle);
				// The frame time is sent as a 64-bit value, matching J in the signature. For
				// example, 16666667 ns reaches Java unchanged.
				__args [1] = new JniArgumentValue (frameTimeNanos);
				__args [2] = new JniArgumentValue ((threadState == null) ? IntPtr.Zero : ((global::Java.Lang.Object) threadState).Handle);
				// StartCreateInstance allocates the Java object for this wrapper's runtime type.
				// SetHandle must attach the new reference before FinishCreateInstance runs the
				// Java constructor with the same three arguments.
				var __r = _members.InstanceMethods.StartCreateInstance ("(Ljava/lang/Throwable;JLcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Ljava/lang/Throwable;JLcom/evsanix/datacapture/core/logger/GlRenderThreadState;)V", this, __args);
			} finally {
				// Keeps both managed arguments alive until the Java constructor has returned, so
				// their handles stay valid during the call.
				GC.KeepAlive (throwable);
				GC.KeepAlive (threadState);
			}
		}

		public unsafe long FrameTimeNanos {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='UpdateTexImageCrashEvent']/method[@name='getFrameTimeNanos' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getFrameTimeNanos", "()J", "")]
			get {
				const string __id = "getFrameTimeNanos.()J";
				// The id splits into getFrameTimeNanos and ()J, meaning no parameters and a long
				// result. The value comes back as a C# long, with no wrapper and no reference to
				// release.
				return _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
			}
		}

		public unsafe global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState ThreadState {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='UpdateTexImageCrashEvent']/method[@name='getThreadState' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getThreadState", "()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", "")]
			get {
				const string __id = "getThreadState.()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;";
				// An object result arrives as a local JNI reference. TransferLocalRef gives the
				// returned GlRenderThreadState wrapper ownership of that reference.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Java.Lang.Throwable Throwable {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='UpdateTexImageCrashEvent']/method[@name='getThrowable' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getThrowable", "()Ljava/lang/Throwable;", "")]
			get {
				const string __id = "getThrowable.()Ljava/lang/Throwable;";
				// Same pattern as ThreadState: the Java getter's local reference is handed to a
				// new or existing Throwable wrapper.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='UpdateTexImageCrashEvent']/method[@name='component1' and count(parameter)=0]"
		[global::Android.Runtime.Register ("component1", "()Ljava/lang/Throwable;", "")]
		public unsafe global::Java.Lang.Throwable Component1 ()
		{
			// Component1 has the same return type as Throwable, but it calls Java's component1
			// rather than getThrowable.
			const string __id = "component1.()Ljava/lang/Throwable;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Java.Lang.Throwable> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='UpdateTexImageCrashEvent']/method[@name='component2' and count(parameter)=0]"
		[global::Android.Runtime.Register ("component2", "()J", "")]
		public unsafe long Component2 ()
		{
			// Component2 returns a long, the same type as FrameTimeNanos, and reads it through
			// Java's component2.
			const string __id = "component2.()J";
			return _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
		}


		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='UpdateTexImageCrashEvent']/method[@name='component3' and count(parameter)=0]"
		[global::Android.Runtime.Register ("component3", "()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState Component3 ()
		{
			// Component3 returns a GlRenderThreadState, the same type as ThreadState, and reads it
			// through Java's component3.
			const string __id = "component3.()Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='UpdateTexImageCrashEvent']/method[@name='copy' and count(parameter)=3 and parameter[1][@type='java.lang.Throwable'] and parameter[2][@type='long'] and parameter[3][@type='com.evsanix.datacapture.core.logger.GlRenderThreadState']]"
		[global::Android.Runtime.Register ("copy", "(Ljava/lang/Throwable;JLcom/evsanix/datacapture/core/logger/GlRenderThreadState;)Lcom/evsanix/datacapture/core/logger/UpdateTexImageCrashEvent;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Logger.UpdateTexImageCrashEvent Copy (global::Java.Lang.Throwable throwable, long frameTimeNanos, global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState threadState)
		{
			// The id pairs copy with the constructor's three parameter types and a return type of
			// this event class, so the arguments must follow the same order as in the constructor.
			const string __id = "copy.(Ljava/lang/Throwable;JLcom/evsanix/datacapture/core/logger/GlRenderThreadState;)Lcom/evsanix/datacapture/core/logger/UpdateTexImageCrashEvent;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				__args [0] = new JniArgumentValue ((throwable == null) ? IntPtr.Zero : ((global::Java.Lang.Object) throwable).Handle);
				__args [1] = new JniArgumentValue (frameTimeNanos);
				__args [2] = new JniArgumentValue ((threadState == null) ? IntPtr.Zero : ((global::Java.Lang.Object) threadState).Handle);
				// This is an instance call on this event, but the value returned is whatever event
				// object the Java copy method produces.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				// The returned reference goes to GetObject, which uses the internal handle
				// constructor when no wrapper exists yet.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.UpdateTexImageCrashEvent> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed arguments alive until the Java copy call returns, so their
				// handles stay valid while Java reads them.
				GC.KeepAlive (throwable);
				GC.KeepAlive (threadState);
			}
		}

	}
}
