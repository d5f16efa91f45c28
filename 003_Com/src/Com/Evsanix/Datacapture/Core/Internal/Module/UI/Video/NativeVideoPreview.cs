/*
 * Lets Java drive a C# video preview through five abstract operations. They return a geometry
 * listener, prepare for a shader format, set a texture coordinate transformation, draw, and
 * release GL resources. For each operation, a static n_ callback resolves the managed peer from
 * the JNI `this` pointer and converts the JNI arguments to C# wrappers. It then calls the subclass
 * override. Create asks Java's static create() for an instance and wraps it. No state is kept
 * between calls, so any required call order is left to the Java caller and the subclass.
 */
using System;
using System.Collections.Generic;

using Android.Runtime;

namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video {
	/// <summary>
	/// Binds to an existing Java class; no Java wrapper class is produced for this C# type.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview", DoNotGenerateAcw=true)]
	public abstract class NativeVideoPreview : global::Java.Lang.Object {
		/// <summary>
		/// All method lookups, including the static create call, go through this table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview", typeof (NativeVideoPreview));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java preview; transfer sets ownership of the reference.
		/// </summary>
		protected NativeVideoPreview (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		/// <summary>
		/// Null until first requested, then reused for every asVideoGeometryListener call from
		/// Java.
		/// </summary>
		static Delegate cb_asVideoGeometryListener;
#pragma warning disable 0169
		/// <summary>
		/// Named in the Register attribute of AsVideoGeometryListener; it creates the delegate once
		/// and caches it.
		/// </summary>
		static Delegate GetAsVideoGeometryListenerHandler ()
		{
			if (cb_asVideoGeometryListener == null)
				cb_asVideoGeometryListener = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_L) n_AsVideoGeometryListener);
			return cb_asVideoGeometryListener;
		}

		/// <summary>
		/// Calls the subclass's AsVideoGeometryListener and returns the listener's handle to Java
		/// as a local reference, which JNI releases when the call returns.
		/// </summary>
		static IntPtr n_AsVideoGeometryListener (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			return JNIEnv.ToLocalJniHandle (__this.AsVideoGeometryListener ());
		}
#pragma warning restore 0169

		/// <summary>
		/// The field and handler names encode Draw's JNI signature and must match the string in
		/// Draw's Register attribute.
		/// </summary>
		static Delegate cb_draw_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Ljava_util_ArrayList_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativeVideoGeometry_;
#pragma warning disable 0169
		static Delegate GetDraw_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Ljava_util_ArrayList_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativeVideoGeometry_Handler ()
		{
			if (cb_draw_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Ljava_util_ArrayList_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativeVideoGeometry_ == null)
				cb_draw_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Ljava_util_ArrayList_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativeVideoGeometry_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPLLL_V) n_Draw_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Ljava_util_ArrayList_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativeVideoGeometry_);
			return cb_draw_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Ljava_util_ArrayList_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativeVideoGeometry_;
		}

		/// <summary>
		/// Converts all three Java arguments without taking ownership: the shader format and
		/// geometry become peer objects, and the ArrayList becomes an IList of
		/// NativeTextureBinding.
		/// </summary>
		static void n_Draw_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Ljava_util_ArrayList_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativeVideoGeometry_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0, IntPtr native_p1, IntPtr native_p2)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			// JavaList.FromJniHandle gives the Java ArrayList an IList face; the elements are
			// NativeTextureBinding wrappers.
			global::System.Collections.Generic.IList<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeTextureBinding>? p1 = global::Android.Runtime.JavaList<Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeTextureBinding>.FromJniHandle (native_p1, JniHandleOwnership.DoNotTransfer);
			var p2 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoGeometry> (native_p2, JniHandleOwnership.DoNotTransfer)!;
			// The `!` on p1 only silences nullable analysis, so Draw receives whatever
			// FromJniHandle returned without any check.
			__this.Draw (p0, p1!, p2);
		}
#pragma warning restore 0169

		static Delegate cb_prepareForFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_;
#pragma warning disable 0169
		static Delegate GetPrepareForFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Handler ()
		{
			if (cb_prepareForFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_ == null)
				cb_prepareForFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_PrepareForFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_);
			return cb_prepareForFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_;
		}

		/// <summary>
		/// Resolves the peer and the NativePreviewShaderFormat argument without owning either
		/// reference, then calls PrepareForFormat.
		/// </summary>
		static void n_PrepareForFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			var p0 = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat> (native_p0, JniHandleOwnership.DoNotTransfer)!;
			__this.PrepareForFormat (p0);
		}
#pragma warning restore 0169

		static Delegate cb_releaseGlResources;
#pragma warning disable 0169
		static Delegate GetReleaseGlResourcesHandler ()
		{
			if (cb_releaseGlResources == null)
				cb_releaseGlResources = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_V) n_ReleaseGlResources);
			return cb_releaseGlResources;
		}

		/// <summary>
		/// Takes no arguments; it only resolves the peer and calls ReleaseGlResources.
		/// </summary>
		static void n_ReleaseGlResources (IntPtr jnienv, IntPtr native__this)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			__this.ReleaseGlResources ();
		}
#pragma warning restore 0169

		static Delegate cb_setTextureCoordinateTransformation_Ljava_util_ArrayList_;
#pragma warning disable 0169
		static Delegate GetSetTextureCoordinateTransformation_Ljava_util_ArrayList_Handler ()
		{
			if (cb_setTextureCoordinateTransformation_Ljava_util_ArrayList_ == null)
				cb_setTextureCoordinateTransformation_Ljava_util_ArrayList_ = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPL_V) n_SetTextureCoordinateTransformation_Ljava_util_ArrayList_);
			return cb_setTextureCoordinateTransformation_Ljava_util_ArrayList_;
		}

		/// <summary>
		/// Java passes an ArrayList. It reaches the override as an IList of boxed Java.Lang.Float
		/// objects, not C# floats.
		/// </summary>
		static void n_SetTextureCoordinateTransformation_Ljava_util_ArrayList_ (IntPtr jnienv, IntPtr native__this, IntPtr native_p0)
		{
			var __this = global::Java.Lang.Object.GetObject<Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (jnienv, native__this, JniHandleOwnership.DoNotTransfer)!;
			// DoNotTransfer leaves the list's reference with Java; the `!` on the next line adds
			// no null check.
			global::System.Collections.Generic.IList<Java.Lang.Float>? p0 = global::Android.Runtime.JavaList<Java.Lang.Float>.FromJniHandle (native_p0, JniHandleOwnership.DoNotTransfer);
			__this.SetTextureCoordinateTransformation (p0!);
		}
#pragma warning restore 0169

		/// <summary>
		/// Override to return the listener the Java side should use for this preview; the nullable
		/// return lets the subclass hand back null.
		/// </summary>
		[global::Android.Runtime.Register ("asVideoGeometryListener", "()Lcom/evsanix/datacapture/core/internal/module/ui/video/NativeVideoGeometryListener;", "GetAsVideoGeometryListenerHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoGeometryListener? AsVideoGeometryListener ();

		/// <summary>
		/// p0 is the shader format, p1 the texture bindings and p2 the geometry, in that order,
		/// matching the JNI signature in the attribute.
		/// </summary>
		[global::Android.Runtime.Register ("draw", "(Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;Ljava/util/ArrayList;Lcom/evsanix/datacapture/core/internal/module/ui/video/NativeVideoGeometry;)V", "GetDraw_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Ljava_util_ArrayList_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativeVideoGeometry_Handler")]
		public abstract void Draw (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat p0, global::System.Collections.Generic.IList<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Common.Graphics.NativeTextureBinding> p1, global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoGeometry p2);

		/// <summary>
		/// Override to act on the format Java passes in; it returns nothing to Java.
		/// </summary>
		[global::Android.Runtime.Register ("prepareForFormat", "(Lcom/evsanix/datacapture/core/internal/module/ui/video/NativePreviewShaderFormat;)V", "GetPrepareForFormat_Lcom_evsanix_datacapture_core_internal_module_ui_video_NativePreviewShaderFormat_Handler")]
		public abstract void PrepareForFormat (global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativePreviewShaderFormat p0);

		/// <summary>
		/// Override to free whatever GL objects the subclass holds; Java calls it with no
		/// arguments.
		/// </summary>
		[global::Android.Runtime.Register ("releaseGlResources", "()V", "GetReleaseGlResourcesHandler")]
		public abstract void ReleaseGlResources ();

		/// <summary>
		/// The elements arrive as Java Float objects, so each must be unboxed before use as a
		/// number.
		/// </summary>
		[global::Android.Runtime.Register ("setTextureCoordinateTransformation", "(Ljava/util/ArrayList;)V", "GetSetTextureCoordinateTransformation_Ljava_util_ArrayList_Handler")]
		public abstract void SetTextureCoordinateTransformation (global::System.Collections.Generic.IList<global::Java.Lang.Float> p0);

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui.video']/class[@name='NativeVideoPreview']/method[@name='create' and count(parameter)=0]"
		[global::Android.Runtime.Register ("create", "()Lcom/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview? Create ()
		{
			// Name-plus-signature key used to find the static Java factory method.
			const string __id = "create.()Lcom/evsanix/datacapture/core/internal/module/ui/video/NativeVideoPreview;";
			try {
				// Calls the static create() on the Java class; no instance is needed, so the
				// argument pointer is null.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				// TransferLocalRef makes the wrapper own the returned local reference; the
				// nullable return type leaves callers to handle a null result.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Module.UI.Video.NativeVideoPreview> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
		}

		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeVideoPreview () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A handle that is already attached means the Java object exists, so none is created
			// here.
			if (Handle != IntPtr.Zero)
				return;

			try {
				// Uses GetType() so a C# subclass gets a Java object matching its own type;
				// SetHandle must take the reference before FinishCreateInstance completes
				// construction against it.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), null);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, null);
			} finally {
			}
		}
	}
}
