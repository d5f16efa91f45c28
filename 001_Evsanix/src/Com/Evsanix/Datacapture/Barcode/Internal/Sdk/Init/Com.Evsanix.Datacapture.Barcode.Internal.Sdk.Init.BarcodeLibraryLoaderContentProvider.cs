/*
 * Binds a Java content provider class that extends EmptyContentProvider. The public constructor
 * creates the Java object through its no-argument constructor, unless a Java-created instance is
 * already being wrapped. OnCreate forwards to the Java onCreate and returns its boolean result.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using Android.Runtime;
using Java.Interop;


namespace Com.Evsanix.Datacapture.Barcode.Internal.Sdk.Init {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.init']/class[@name='BarcodeLibraryLoaderContentProvider']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/internal/sdk/init/BarcodeLibraryLoaderContentProvider", DoNotGenerateAcw=true)]
	public sealed partial class BarcodeLibraryLoaderContentProvider : global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Init.EmptyContentProvider {
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/internal/sdk/init/BarcodeLibraryLoaderContentProvider", typeof (BarcodeLibraryLoaderContentProvider));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Wraps an existing Java provider object; transfer decides whether this wrapper takes over
		/// the given reference.
		/// </summary>
		internal BarcodeLibraryLoaderContentProvider (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[DebuggerBrowsable (DebuggerBrowsableState.Never)]
		[EditorBrowsable (EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.init']/class[@name='BarcodeLibraryLoaderContentProvider']/constructor[@name='BarcodeLibraryLoaderContentProvider' and count(parameter)=0]"
		[Register (".ctor", "()V", "")]
		public unsafe BarcodeLibraryLoaderContentProvider () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A nonzero handle here means the Java object already exists, as when Java created the
			// provider and the runtime is now building its managed peer. Creating a second Java
			// object is therefore skipped.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";

			// StartCreateInstance obtains the Java object for the actual runtime type using the
			// ()V constructor. SetHandle then makes this wrapper own that reference, and
			// FinishCreateInstance completes construction against this wrapper, so these steps
			// must stay in this order.
			var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			SetHandle (__o.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.barcode.internal.sdk.init']/class[@name='BarcodeLibraryLoaderContentProvider']/method[@name='onCreate' and count(parameter)=0]"
		[Register ("onCreate", "()Z", "")]
		public override unsafe bool OnCreate ()
		{
			const string __id = "onCreate.()Z";
			// Calls onCreate on this Java instance through ordinary virtual dispatch and returns
			// its boolean unchanged.
			return _members.InstanceMethods.InvokeAbstractBooleanMethod (__id, this, null);
		}

	}
}
