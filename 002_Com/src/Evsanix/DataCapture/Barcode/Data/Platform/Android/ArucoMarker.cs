/*
 * Wraps the Java ArucoMarker class for managed code on Android. Create copies a managed byte array
 * into a new Java byte[], calls the static Java factory and wraps the result. Size and GetData
 * read the marker back through virtual Java calls. A nested Companion peer offers Create again as
 * an instance call. Every call goes through the per-class _members table.
 */
using System;
using Android.Runtime;
using Java.Interop;

using Evsanix.DataCapture.Barcode.Data.Platform.Android;

namespace Evsanix.DataCapture.Barcode.Data.Platform.Android
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='ArucoMarker']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/data/ArucoMarker", DoNotGenerateAcw=true)]
	internal sealed class ArucoMarker : global::Java.Lang.Object
	{
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members;  }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Used by the runtime to wrap an existing Java marker; transfer sets who owns the
		/// reference.
		/// </summary>
		internal ArucoMarker (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public unsafe int Size {
			[global::Android.Runtime.RegisterAttribute ("getSize", "()I", "")]
			get {
				// Uses abstract (virtual) dispatch with no arguments, so any Java override of
				// getSize is honoured.
				int __result = _members.InstanceMethods.InvokeAbstractInt32Method ("getSize.()I", this, null);
				return __result;
			}
		}

		/// <summary>
		/// Takes the marker size as a Java int and the cell data as a Java byte[], following the
		/// (I[B) signature.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("create", "(I[B)Lcom/evsanix/datacapture/barcode/data/ArucoMarker;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoMarker Create (int markerSize, byte[] markerData)
		{
			// Makes a Java byte[] holding a copy of markerData; the Java side works on that copy,
			// not on the managed array.
			IntPtr native_markerData = JNIEnv.NewArray (markerData);
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (markerSize);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_markerData);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("create.(I[B)Lcom/evsanix/datacapture/barcode/data/ArucoMarker;", __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoMarker> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Clean-up runs only when markerData was given, so a null argument skips both the
				// copy back and the delete.
				if (markerData != null) {
					// Copies the Java array back into markerData, so any change Java made to the
					// bytes during create shows up in the caller's array.
					JNIEnv.CopyArray (native_markerData, markerData);
					// Releases the temporary array's local reference only after the copy back has
					// read it.
					JNIEnv.DeleteLocalRef (native_markerData);
				}
				// Keeps the managed array reachable until the native work is finished.
				global::System.GC.KeepAlive (markerData);
			}
		}

		[global::Android.Runtime.RegisterAttribute ("getData", "()[B", "")]
		public unsafe byte[] GetData ()
		{
			// Calls getData virtually and converts the returned Java byte[] into a new managed
			// byte[]; TransferLocalRef lets the conversion free the Java local reference.
			return (byte[]) JNIEnv.GetArray (_members.InstanceMethods.InvokeAbstractObjectMethod ("getData.()[B", this, null).Handle, JniHandleOwnership.TransferLocalRef, typeof (byte));
		}

		/// <summary>
		/// Member table for ArucoMarker, keyed by its JNI class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/data/ArucoMarker", typeof (ArucoMarker));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='ArucoMarker.Companion']"
		[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/data/ArucoMarker$Companion", DoNotGenerateAcw=true)]
		internal sealed class Companion : global::Java.Lang.Object {

			internal static IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members;  }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Peer for the Java ArucoMarker$Companion object, wrapped from an existing reference.
			/// </summary>
			internal Companion (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.RegisterAttribute ("create", "(I[B)Lcom/evsanix/datacapture/barcode/data/ArucoMarker;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoMarker Create (int markerSize, byte[] markerData)
			{
				IntPtr native_markerData = JNIEnv.NewArray (markerData);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new global::Java.Interop.JniArgumentValue (markerSize);
					__args [1] = new global::Java.Interop.JniArgumentValue (native_markerData);
					// Same marshalling as the static Create, but called non-virtually on this
					// companion instance.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("create.(I[B)Lcom/evsanix/datacapture/barcode/data/ArucoMarker;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoMarker> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					if (markerData != null) {
						JNIEnv.CopyArray (native_markerData, markerData);
						JNIEnv.DeleteLocalRef (native_markerData);
					}
					global::System.GC.KeepAlive (markerData);
				}
			}

			/// <summary>
			/// Separate member table for the $Companion class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/data/ArucoMarker$Companion", typeof (Companion));
		}
	}
}
