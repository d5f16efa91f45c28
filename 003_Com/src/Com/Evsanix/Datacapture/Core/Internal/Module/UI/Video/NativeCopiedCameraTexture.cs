/*
 * Binds a Java camera-texture type so .NET code can implement it and can also call existing Java
 * implementations. The type exposes TextureId, ReleaseGlResources and Update (a Size2, an int and
 * a list of floats), plus a static Create that asks Java for an instance. Calls from Java reach
 * managed overrides through lazily cached delegates and static n_ forwarders. Calls from .NET on a
 * Java-backed object go through NativeCopiedCameraTextureInvoker, which marshals each argument to
 * JNI and releases any local reference it created.
 */
using Android.Runtime;
using Java.Interop;
using System;
using System.Collections.Generic;
namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video {
	// Metadata.xml XPath interface reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/interface[@name='NativeCopiedCameraTexture']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/video/NativeCopiedCameraTexture", DoNotGenerateAcw=true)]
	public abstract class NativeCopiedCameraTexture : global::Java.Lang.Object {

		/// <summary>
		/// Cached delegate for getTextureId, built on the first request by GetGetTextureIdHandler.
		/// </summary>
		private static Delegate cb_getTextureId;

		/// <summary>
		/// Abstract getter mapped to Java's getTextureId(). The Register attribute sits on the get
		/// accessor because Java sees a method, not a property.
		/// </summary>
		public abstract int TextureId {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/interface[@name='NativeCopiedCameraTexture']/method[@name='getTextureId' and count(parameter)=0]"
			[Register ("getTextureId", "()I", "GetGetTextureIdHandler")]
			get;
		}

		/// <summary>
		/// Raw JNI class handle from _members, exposed internally to other bindings.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Member table the base class uses for every JNI lookup on this type.
		/// </summary>
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		/// <summary>
		/// Java class handle that the base class pairs with ThresholdType when it dispatches calls.
		/// </summary>
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		/// <summary>
		/// Managed type bound to _members, here the abstract class itself.
		/// </summary>
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer decides who owns the reference.
		/// </summary>
		protected NativeCopiedCameraTexture (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/interface[@name='NativeCopiedCameraTexture']/constructor[@name='NativeCopiedCameraTexture' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe NativeCopiedCameraTexture () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle bound earlier by the runtime means the Java object already exists, so none
			// is created here.
			if (Handle != IntPtr.Zero)
				return;

			// Allocates the Java object for the runtime type of this instance through the
			// no-argument constructor.
			var __r = _members.InstanceMethods.StartCreateInstance ("()V", this.GetType (), null);
			// Binds the local reference and takes ownership of it before construction finishes.
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			// Completes Java construction on the object that is now bound.
			_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
		}

		/// <summary>
		/// Builds the delegate once. _JniMarshal_PP_I matches a Java method that takes only the
		/// environment and this, and returns an int.
		/// </summary>
		static Delegate GetGetTextureIdHandler ()
		{
			if (cb_getTextureId == null)
				cb_getTextureId = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetTextureId);
			return cb_getTextureId;
		}

		/// <summary>
		/// Java-to-.NET entry for getTextureId: it resolves the managed peer and returns its
		/// TextureId directly as the JNI int result.
		/// </summary>
		static int n_GetTextureId (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeCopiedCameraTexture> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return __this.TextureId;
		}

		static Delegate cb_releaseGlResources;
#pragma warning disable 0169
		/// <summary>
		/// Lazily builds the void, no-argument callback for releaseGlResources.
		/// </summary>
		static Delegate GetReleaseGlResourcesHandler ()
		{
			if (cb_releaseGlResources == null)
				cb_releaseGlResources = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ReleaseGlResources);
			return cb_releaseGlResources;
		}

		/// <summary>
		/// Resolves the managed peer without taking over the reference, then calls its
		/// ReleaseGlResources override.
		/// </summary>
		static void n_ReleaseGlResources (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeCopiedCameraTexture> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ReleaseGlResources ();
		}
#pragma warning restore 0169

		/// <summary>
		/// Cached delegate for update, with the marshal shape environment, this, object, int,
		/// object, returning void.
		/// </summary>
		static Delegate cb_update_Lcom_evsanix_datacapture_core_common_geometry_Size2_ILjava_util_ArrayList_;
#pragma warning disable 0169
		static Delegate GetUpdate_Lcom_evsanix_datacapture_core_common_geometry_Size2_ILjava_util_ArrayList_Handler ()
		{
			if (cb_update_Lcom_evsanix_datacapture_core_common_geometry_Size2_ILjava_util_ArrayList_ == null)
				cb_update_Lcom_evsanix_datacapture_core_common_geometry_Size2_ILjava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLIL_V) n_Update_Lcom_evsanix_datacapture_core_common_geometry_Size2_ILjava_util_ArrayList_);
			return cb_update_Lcom_evsanix_datacapture_core_common_geometry_Size2_ILjava_util_ArrayList_;
		}

		static void n_Update_Lcom_evsanix_datacapture_core_common_geometry_Size2_ILjava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, int p1, IntPtr native_p2)
		{
			var __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeCopiedCameraTexture> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the Size2 reference as its bound managed type.
			var p0 = global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.Common.Geometry.Size2> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// Wraps the ArrayList handle as a JavaList<Float>, which satisfies the IList<Float?>
			// parameter of Update. The int p1 needs no conversion.
			var p2 = global::Android.Runtime.JavaList<global::Java.Lang.Float>.FromJniHandle (native_p2, JniHandleOwnership.DoNotTransfer)!;
			__this.Update (p0, p1, p2);
		}
#pragma warning restore 0169

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/interface[@name='NativeCopiedCameraTexture']/method[@name='create' and count(parameter)=0]"
		[Register ("create", "()Lcom/evsanix/datacapture/core/internal/module/ui/video/NativeCopiedCameraTexture;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeCopiedCameraTexture? Create ()
		{
			// Static factory: it calls Java's create() and hands the returned local reference to
			// GetObject with TransferLocalRef, so the resulting peer owns it.
			const string __id = "create.()Lcom/evsanix/datacapture/core/internal/module/ui/video/NativeCopiedCameraTexture;";
			var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
			// If no managed subclass matches, the runtime can return a
			// NativeCopiedCameraTextureInvoker here.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeCopiedCameraTexture> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/interface[@name='NativeCopiedCameraTexture']/method[@name='releaseGlResources' and count(parameter)=0]"
		[Register ("releaseGlResources", "()V", "GetReleaseGlResourcesHandler")]
		public abstract void ReleaseGlResources ();

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/interface[@name='NativeCopiedCameraTexture']/method[@name='update' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Size2'] and parameter[2][@type='int'] and parameter[3][@type='java.util.ArrayList&lt;java.lang.Float&gt;']]"
		[Register ("update", "(Lcom/evsanix/datacapture/core/common/geometry/Size2;ILjava/util/ArrayList;)V", "GetUpdate_Lcom_evsanix_datacapture_core_common_geometry_Size2_ILjava_util_ArrayList_Handler")]
		public abstract void Update (global::Evsanix.DataCapture.Core.Common.Geometry.Size2? p0, int p1, global::System.Collections.Generic.IList<global::Java.Lang.Float?>? p2);

		/// <summary>
		/// Member table keyed by the Java class name and shared by the abstract class's lookups.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/video/NativeCopiedCameraTexture", typeof (NativeCopiedCameraTexture));
	}

	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/video/NativeCopiedCameraTexture", DoNotGenerateAcw=true)]
	internal class NativeCopiedCameraTextureInvoker : NativeCopiedCameraTexture {

		public NativeCopiedCameraTextureInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/interface[@name='NativeCopiedCameraTexture']/method[@name='getTextureId' and count(parameter)=0]"
		public override unsafe int TextureId {
			[Register ("getTextureId", "()I", "GetGetTextureIdHandler")]
			get {
				// Calls Java getTextureId virtually on every read; the value is not stored on the
				// managed side.
				const string __id = "getTextureId.()I";
				var __rm = _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
				return __rm;
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/interface[@name='NativeCopiedCameraTexture']/method[@name='releaseGlResources' and count(parameter)=0]"
		[Register ("releaseGlResources", "()V", "GetReleaseGlResourcesHandler")]
		public override unsafe void ReleaseGlResources ()
		{
			// Dispatches releaseGlResources to the Java object's implementation with no arguments.
			const string __id = "releaseGlResources.()V";
			_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/interface[@name='NativeCopiedCameraTexture']/method[@name='update' and count(parameter)=3 and parameter[1][@type='com.evsanix.datacapture.core.common.geometry.Size2'] and parameter[2][@type='int'] and parameter[3][@type='java.util.ArrayList&lt;java.lang.Float&gt;']]"
		[Register ("update", "(Lcom/evsanix/datacapture/core/common/geometry/Size2;ILjava/util/ArrayList;)V", "GetUpdate_Lcom_evsanix_datacapture_core_common_geometry_Size2_ILjava_util_ArrayList_Handler")]
		public override unsafe void Update (global::Evsanix.DataCapture.Core.Common.Geometry.Size2? p0, int p1, global::System.Collections.Generic.IList<global::Java.Lang.Float?>? p2)
		{
			// Update marshals three arguments. The int passes by value, and the two objects pass
			// as JNI references.
			const string __id = "update.(Lcom/evsanix/datacapture/core/common/geometry/Size2;ILjava/util/ArrayList;)V";
			// Creates a local JNI reference to a Java list built from p2. It is made before the
			// try so the finally always has it to release.
			IntPtr native_p2 = global::Android.Runtime.JavaList<global::Java.Lang.Float>.ToLocalJniHandle (p2);
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [3];
				// A null Size2 is passed to Java as a null reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				__args [1] = new JniArgumentValue (p1);
				__args [2] = new JniArgumentValue (native_p2);
				// Virtual call, so the Java object's own update runs.
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Deletes the local reference created by ToLocalJniHandle. JNI caps the local
				// reference table, so repeated calls without this release could exhaust it.
				global::Android.Runtime.JNIEnv.DeleteLocalRef (native_p2);
				// Keeps both managed arguments alive until Java has finished with their handles.
				GC.KeepAlive (p0);
				GC.KeepAlive (p2);
			}
		}

		/// <summary>
		/// The Invoker's own table, reporting the Invoker as ManagedPeerType.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/video/NativeCopiedCameraTexture", typeof (NativeCopiedCameraTextureInvoker));
	}

}
