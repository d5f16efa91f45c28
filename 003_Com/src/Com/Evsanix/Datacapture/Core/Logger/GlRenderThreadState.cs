/*
 * Wraps a Java object that holds a snapshot of render-thread state: four flags, a nanosecond
 * timestamp, a subscription count, a Choreographer and a SurfaceTexture. The public constructor
 * builds the Java object from those eight values. Every property, componentN method and Copy calls
 * the matching Java method through the static _members cache, keyed by method name plus JNI
 * signature. The managed side stores nothing but the handle, so each read crosses JNI and returns
 * the Java object's current value. Object results arrive as local references that GetObject takes
 * over, and object arguments are kept alive with GC.KeepAlive until each call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Java.Lang;

namespace Com.Evsanix.Datacapture.Core.Logger {
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/logger/GlRenderThreadState", DoNotGenerateAcw=true)]
	public sealed partial class GlRenderThreadState : global::Java.Lang.Object {

		/// <summary>
		/// Handle of the Java class that _members resolved; it is the same value ThresholdClass
		/// returns, exposed for internal callers that need the class rather than an instance.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the runtime this type's member cache, so method lookups by "name.signature"
		/// resolve against the class named in _members rather than a base class.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// ThresholdClass and ThresholdType tell the runtime which Java class and managed type this
		/// binding covers; both come from _members, so they stay in step with the JNI class name
		/// given there.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:Members annotated with 'RequiresUnreferencedCodeAttribute' require dynamic access otherwise can break the application.", Justification = "TypeGen is preserved by MonoVM via a special case, and registered bindings are kept.")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used when the runtime wraps a Java object that already exists, such as a result passed
		/// through GetObject; transfer says whether this wrapper takes over the reference it is
		/// given.
		/// </summary>
		internal GlRenderThreadState (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// One cache per binding type: method IDs are resolved against this JNI class name on first
		/// use and reused afterwards, so the name must match the Register attribute on the type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/logger/GlRenderThreadState", typeof (GlRenderThreadState));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/constructor[@name='GlRenderThreadState' and count(parameter)=8 and parameter[1][@type='boolean'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean'] and parameter[5][@type='long'] and parameter[6][@type='int'] and parameter[7][@type='android.view.Choreographer'] and parameter[8][@type='android.graphics.SurfaceTexture']]"
		[Register (".ctor", "(ZZZZJILandroid/view/Choreographer;Landroid/graphics/SurfaceTexture;)V", "")]
		public unsafe GlRenderThreadState (bool isRenderingFrames, bool isFrameSourceConnected, bool choreographerRequestInProcess, bool previewSurfaceSet, long previousRenderedFrameTimeNanos, int glRenderThreadSubscriptions, global::Android.Views.Choreographer? choreographer, global::Android.Graphics.SurfaceTexture? cameraSurfaceTexture) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Handle is already non-zero when a Java object was bound to this peer before the body
			// ran; returning then avoids creating a second Java instance.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Slots must follow the JNI signature (ZZZZJIL…;L…;)V exactly: four booleans, a
				// long, an int, then two object handles. Reordering them would hand Java the wrong
				// values or types.
				JniArgumentValue* __args = stackalloc JniArgumentValue [8];
				__args [0] = new JniArgumentValue (isRenderingFrames);
				__args [1] = new JniArgumentValue (isFrameSourceConnected);
				__args [2] = new JniArgumentValue (choreographerRequestInProcess);
				__args [3] = new JniArgumentValue (previewSurfaceSet);
				__args [4] = new JniArgumentValue (previousRenderedFrameTimeNanos);
				__args [5] = new JniArgumentValue (glRenderThreadSubscriptions);
				// A null Choreographer or SurfaceTexture is sent as IntPtr.Zero, which Java
				// receives as null.
				__args [6] = new JniArgumentValue ((choreographer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) choreographer).Handle);
				__args [7] = new JniArgumentValue ((cameraSurfaceTexture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cameraSurfaceTexture).Handle);
				// Allocation and construction are split. StartCreateInstance gets the new object,
				// SetHandle binds it to this wrapper and takes over its local reference, and only
				// then does FinishCreateInstance run the Java constructor with the same arguments,
				// so the wrapper is bound before that constructor runs.
				var __r = _members.InstanceMethods.StartCreateInstance ("(ZZZZJILandroid/view/Choreographer;Landroid/graphics/SurfaceTexture;)V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(ZZZZJILandroid/view/Choreographer;Landroid/graphics/SurfaceTexture;)V", this, __args);
			} finally {
				// Keeps the managed wrappers reachable until the JNI calls finish, so the handles
				// copied into __args stay valid for the whole construction.
				global::System.GC.KeepAlive (choreographer);
				global::System.GC.KeepAlive (cameraSurfaceTexture);
			}
		}

		/// <summary>
		/// Read on every access. The getter calls getCameraSurfaceTexture and wraps the returned
		/// local reference; a null Java result gives null, and GetObject returns the existing peer
		/// when one is registered.
		/// </summary>
		public unsafe global::Android.Graphics.SurfaceTexture? CameraSurfaceTexture {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='getCameraSurfaceTexture' and count(parameter)=0]"
			[Register ("getCameraSurfaceTexture", "()Landroid/graphics/SurfaceTexture;", "")]
			get {
				const string __id = "getCameraSurfaceTexture.()Landroid/graphics/SurfaceTexture;";
				// A non-virtual call runs exactly this class's getter, which matches the sealed
				// managed type.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.SurfaceTexture> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Android.Views.Choreographer? Choreographer {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='getChoreographer' and count(parameter)=0]"
			[Register ("getChoreographer", "()Landroid/view/Choreographer;", "")]
			get {
				const string __id = "getChoreographer.()Landroid/view/Choreographer;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Views.Choreographer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// The boolean, int and long getters return the Java primitive directly, with no reference
		/// to release.
		/// </summary>
		public unsafe bool ChoreographerRequestInProcess {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='getChoreographerRequestInProcess' and count(parameter)=0]"
			[Register ("getChoreographerRequestInProcess", "()Z", "")]
			get {
				const string __id = "getChoreographerRequestInProcess.()Z";
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		public unsafe int GlRenderThreadSubscriptions {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='getGlRenderThreadSubscriptions' and count(parameter)=0]"
			[Register ("getGlRenderThreadSubscriptions", "()I", "")]
			get {
				const string __id = "getGlRenderThreadSubscriptions.()I";
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
				return __rm;
			}
		}

		public unsafe bool IsFrameSourceConnected {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='isFrameSourceConnected' and count(parameter)=0]"
			[Register ("isFrameSourceConnected", "()Z", "")]
			get {
				const string __id = "isFrameSourceConnected.()Z";
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		public unsafe bool IsRenderingFrames {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='isRenderingFrames' and count(parameter)=0]"
			[Register ("isRenderingFrames", "()Z", "")]
			get {
				const string __id = "isRenderingFrames.()Z";
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		public unsafe bool PreviewSurfaceSet {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='getPreviewSurfaceSet' and count(parameter)=0]"
			[Register ("getPreviewSurfaceSet", "()Z", "")]
			get {
				const string __id = "getPreviewSurfaceSet.()Z";
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
				return __rm;
			}
		}

		/// <summary>
		/// A JNI long (J) returned unchanged as a 64-bit value; no unit conversion happens here.
		/// </summary>
		public unsafe long PreviousRenderedFrameTimeNanos {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='getPreviousRenderedFrameTimeNanos' and count(parameter)=0]"
			[Register ("getPreviousRenderedFrameTimeNanos", "()J", "")]
			get {
				const string __id = "getPreviousRenderedFrameTimeNanos.()J";
				var __rm = _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='component1' and count(parameter)=0]"
		[Register ("component1", "()Z", "")]
		public unsafe bool Component1 ()
		{
			// By signature, component1 to component8 return the constructor's parameter types in
			// the same order: Z, Z, Z, Z, J, I, Choreographer, SurfaceTexture. Each one forwards
			// to the Java method of that name.
			const string __id = "component1.()Z";
			var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='component2' and count(parameter)=0]"
		[Register ("component2", "()Z", "")]
		public unsafe bool Component2 ()
		{
			const string __id = "component2.()Z";
			var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='component3' and count(parameter)=0]"
		[Register ("component3", "()Z", "")]
		public unsafe bool Component3 ()
		{
			const string __id = "component3.()Z";
			var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='component4' and count(parameter)=0]"
		[Register ("component4", "()Z", "")]
		public unsafe bool Component4 ()
		{
			const string __id = "component4.()Z";
			var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='component5' and count(parameter)=0]"
		[Register ("component5", "()J", "")]
		public unsafe long Component5 ()
		{
			// Fifth position, the long slot, the same type as PreviousRenderedFrameTimeNanos.
			const string __id = "component5.()J";
			var __rm = _members.InstanceMethods.InvokeNonvirtualInt64Method (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='component6' and count(parameter)=0]"
		[Register ("component6", "()I", "")]
		public unsafe int Component6 ()
		{
			// Sixth position, the int slot, the same type as GlRenderThreadSubscriptions.
			const string __id = "component6.()I";
			var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='component7' and count(parameter)=0]"
		[Register ("component7", "()Landroid/view/Choreographer;", "")]
		public unsafe global::Android.Views.Choreographer Component7 ()
		{
			const string __id = "component7.()Landroid/view/Choreographer;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// GetObject yields null for a null Java result; the ! only silences the nullable
			// warning and adds no check.
			return global::Java.Lang.Object.GetObject<global::Android.Views.Choreographer> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='component8' and count(parameter)=0]"
		[Register ("component8", "()Landroid/graphics/SurfaceTexture;", "")]
		public unsafe global::Android.Graphics.SurfaceTexture? Component8 ()
		{
			const string __id = "component8.()Landroid/graphics/SurfaceTexture;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			// Same wrapping as the CameraSurfaceTexture getter, so a null Java result comes back
			// as null.
			return global::Java.Lang.Object.GetObject<global::Android.Graphics.SurfaceTexture> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.logger']/class[@name='GlRenderThreadState']/method[@name='copy' and count(parameter)=8 and parameter[1][@type='boolean'] and parameter[2][@type='boolean'] and parameter[3][@type='boolean'] and parameter[4][@type='boolean'] and parameter[5][@type='long'] and parameter[6][@type='int'] and parameter[7][@type='android.view.Choreographer'] and parameter[8][@type='android.graphics.SurfaceTexture']]"
		[Register ("copy", "(ZZZZJILandroid/view/Choreographer;Landroid/graphics/SurfaceTexture;)Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;", "")]
		public unsafe global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState Copy (bool isRenderingFrames, bool isFrameSourceConnected, bool choreographerRequestInProcess, bool previewSurfaceSet, long previousRenderedFrameTimeNanos, int glRenderThreadSubscriptions, global::Android.Views.Choreographer? choreographer, global::Android.Graphics.SurfaceTexture? cameraSurfaceTexture)
		{
			// Every field must be supplied, and none has a default here, so to change one field
			// the caller reads the others from the properties first. Example: to move
			// subscriptions from 2 to 3, pass the current IsRenderingFrames,
			// IsFrameSourceConnected, ChoreographerRequestInProcess, PreviewSurfaceSet and
			// PreviousRenderedFrameTimeNanos, then 3, then the current Choreographer and
			// CameraSurfaceTexture.
			try {
				// The slot order is the constructor's, fixed by the JNI signature in __id.
				JniArgumentValue* __args = stackalloc JniArgumentValue [8];
				__args [0] = new JniArgumentValue (isRenderingFrames);
				__args [1] = new JniArgumentValue (isFrameSourceConnected);
				__args [2] = new JniArgumentValue (choreographerRequestInProcess);
				__args [3] = new JniArgumentValue (previewSurfaceSet);
				__args [4] = new JniArgumentValue (previousRenderedFrameTimeNanos);
				__args [5] = new JniArgumentValue (glRenderThreadSubscriptions);
				__args [6] = new JniArgumentValue ((choreographer == null) ? IntPtr.Zero : ((global::Java.Lang.Object) choreographer).Handle);
				__args [7] = new JniArgumentValue ((cameraSurfaceTexture == null) ? IntPtr.Zero : ((global::Java.Lang.Object) cameraSurfaceTexture).Handle);
				const string __id = "copy.(ZZZZJILandroid/view/Choreographer;Landroid/graphics/SurfaceTexture;)Lcom/evsanix/datacapture/core/logger/GlRenderThreadState;";
				// Non-virtual call on this instance; the result wraps whatever instance the Java
				// copy method returns.
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Logger.GlRenderThreadState> (__rm.Handle, JniHandleOwnership.TransferLocalRef)!;
			} finally {
				// Keeps the argument wrappers alive until copy has returned.
				global::System.GC.KeepAlive (choreographer);
				global::System.GC.KeepAlive (cameraSurfaceTexture);
			}
		}

	}
}
