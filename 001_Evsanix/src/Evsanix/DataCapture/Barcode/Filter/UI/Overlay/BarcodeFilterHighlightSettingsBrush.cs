/*
 * Provides a static factory that builds barcode filter highlight settings from a brush. It calls
 * the Java static create on its own class and returns a BarcodeFilterHighlightSettings, not an
 * instance of this class. The class has no public constructor, so it serves only as the home of
 * that factory.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Core.UI.Style;

namespace Evsanix.DataCapture.Barcode.Filter.UI.Overlay
{
	/// <summary>
	/// Java class wrapper for com.evsanix.datacapture.barcode.filter.ui.overlay.BarcodeFilterHighlightSettingsBrush
	/// </summary>
	[Register("com/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightSettingsBrush", DoNotGenerateAcw = true)]
	public sealed class BarcodeFilterHighlightSettingsBrush : global::Java.Lang.Object
	{
		/// <summary>
		/// JNI class reference for BarcodeFilterHighlightSettingsBrush
		/// </summary>
		internal static new IntPtr class_ref => _members.JniPeerType.PeerReference.Handle;

		/// <inheritdoc/>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers => _members;

		/// <inheritdoc/>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass => _members.JniPeerType.PeerReference.Handle;

		/// <inheritdoc/>
		[global::System.Diagnostics.DebuggerBrowsable(global::System.Diagnostics.DebuggerBrowsableState.Never), global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType => _members.ManagedPeerType;

		// JNI class constructor for handling values from JNI calls.
		internal BarcodeFilterHighlightSettingsBrush(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		// Java method 'create'
		[Register("create", "(Lcom/evsanix/datacapture/core/ui/style/Brush;)Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightSettings;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightSettings Create(global::Evsanix.DataCapture.Core.UI.Style.Brush brush)
		{
			// The id carries the full signature, so Java resolves exactly the overload that takes
			// a Brush and returns the settings type.
			const string __id = "create.(Lcom/evsanix/datacapture/core/ui/style/Brush;)Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightSettings;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null brush is passed as a Java null reference; the Java side decides what
				// happens with it.
				__args [0] = new JniArgumentValue((brush == null) ? IntPtr.Zero : ((global::Java.Lang.Object) brush).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// GetObject takes over the returned local reference and frees it, and the
				// resulting wrapper reads its Brush and HighlightType from that Java object.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightSettings> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the brush wrapper alive until after the Java call, even if the caller
				// drops it right away.
				GC.KeepAlive (brush);
			}
		}

		/// <summary>
		/// Binds this class to its JNI name; Create's static method lookup goes through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightSettingsBrush", typeof (BarcodeFilterHighlightSettingsBrush));
	}
}
