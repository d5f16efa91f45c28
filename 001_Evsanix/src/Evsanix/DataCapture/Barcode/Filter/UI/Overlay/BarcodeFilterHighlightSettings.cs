/*
 * Wraps a Java settings object that pairs a brush with a highlight type for the barcode filter
 * overlay. Outside code reads it through the public Brush and HighlightType properties, while
 * creation and changes stay internal: _create makes a new Java instance, and _setBrush and
 * _setHighlightType change it in place. All calls go through the shared _members table. Null
 * arguments reach Java as null references, and GC.KeepAlive holds each managed argument until its
 * call returns.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Evsanix.DataCapture.Core.UI.Style;

namespace Evsanix.DataCapture.Barcode.Filter.UI.Overlay
{
	/// <summary>
	/// Java class wrapper for com.evsanix.datacapture.barcode.filter.ui.overlay.BarcodeFilterHighlightSettings
	/// </summary>
	[Register("com/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightSettings", DoNotGenerateAcw = true)]
	public sealed class BarcodeFilterHighlightSettings : global::Java.Lang.Object
	{
		/// <summary>
		/// JNI class reference for BarcodeFilterHighlightSettings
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
		internal BarcodeFilterHighlightSettings(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
		{
		}

		// Java getter for property 'brush' of type 'com.evsanix.datacapture.core.ui.style.Brush'
		public unsafe global::Evsanix.DataCapture.Core.UI.Style.Brush Brush
		{
			// Each read asks the Java object again and wraps the returned local reference, so a
			// value set through _setBrush shows on the next read. InvokeAbstractObjectMethod
			// dispatches virtually on this instance.
			[Register("getBrush", "()Lcom/evsanix/datacapture/core/ui/style/Brush;", "")]
			get => global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Core.UI.Style.Brush>(_members.InstanceMethods.InvokeAbstractObjectMethod("getBrush.()Lcom/evsanix/datacapture/core/ui/style/Brush;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}

		// Java getter for property 'highlightType' of type 'com.evsanix.datacapture.barcode.filter.ui.overlay.BarcodeFilterHighlightType'
		public unsafe global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightType HighlightType
		{
			// Same pattern as Brush; the result is the BarcodeFilterHighlightType constant Java
			// reports, and a zero handle from Java comes back as null.
			[Register("getHighlightType", "()Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightType;", "")]
			get => global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightType>(_members.InstanceMethods.InvokeAbstractObjectMethod("getHighlightType.()Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightType;", this, null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		// Java method '_create'
		[Register("_create", "()Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightSettings;", "")]
		internal static unsafe global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightSettings _create()
		{
			// Calls the Java static _create with no arguments and wraps the new instance. Because
			// the method is internal, outside code gets settings from factories such as
			// BarcodeFilterHighlightSettingsBrush.Create.
			return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightSettings>(_members.StaticMethods.InvokeObjectMethod("_create.()Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightSettings;", null).Handle, JniHandleOwnership.TransferLocalRef);
		}
		// Java method '_setBrush'
		[Register("_setBrush", "(Lcom/evsanix/datacapture/core/ui/style/Brush;)V", "")]
		internal unsafe void _setBrush(global::Evsanix.DataCapture.Core.UI.Style.Brush brush)
		{
			const string __id = "_setBrush.(Lcom/evsanix/datacapture/core/ui/style/Brush;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				// A null brush is sent as IntPtr.Zero, which Java receives as null; the Java side
				// decides whether it accepts that.
				__args [0] = new JniArgumentValue((brush == null) ? IntPtr.Zero : ((global::Java.Lang.Object) brush).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Keeps the managed brush reachable until the Java call has finished. Without this
				// the wrapper could be collected mid-call and its handle released while Java still
				// uses it.
				GC.KeepAlive (brush);
			}
		}
		// Java method '_setHighlightType'
		[Register("_setHighlightType", "(Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightType;)V", "")]
		internal unsafe void _setHighlightType(global::Evsanix.DataCapture.Barcode.Filter.UI.Overlay.BarcodeFilterHighlightType type)
		{
			const string __id = "_setHighlightType.(Lcom/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightType;)V";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue[1];
				// Mirrors _setBrush: a null type becomes a Java null, and the next HighlightType
				// read returns whatever Java stored.
				__args [0] = new JniArgumentValue((type == null) ? IntPtr.Zero : ((global::Java.Lang.Object) type).Handle);
				_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
			} finally {
				// Holds the type wrapper alive until Java has taken the reference, for the same
				// reason as in _setBrush.
				GC.KeepAlive (type);
			}
		}

		/// <summary>
		/// Binds this wrapper to its JNI class name; the properties and methods above resolve
		/// through it.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/filter/ui/overlay/BarcodeFilterHighlightSettings", typeof (BarcodeFilterHighlightSettings));
	}
}
