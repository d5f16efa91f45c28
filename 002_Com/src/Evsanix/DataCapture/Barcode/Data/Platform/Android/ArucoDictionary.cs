/*
 * Wraps the Java ArucoDictionary class as a managed peer for Android. The static factories
 * CreateWithMarkers and FromPreset turn their managed arguments into JNI values, call the Java
 * static method of the same name, and wrap the returned local reference as an ArucoDictionary. The
 * nested Companion peer offers the same two factories as instance methods, so they need a
 * Companion instance. Every call is routed through the static _members table, which is keyed by
 * the JNI class name.
 */
using System;
using System.Collections.Generic;
using Android.Runtime;
using Java.Interop;

using Evsanix.DataCapture.Barcode.Data.Platform.Android;

namespace Evsanix.DataCapture.Barcode.Data.Platform.Android
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='ArucoDictionary']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/data/ArucoDictionary", DoNotGenerateAcw=true)]
	internal sealed class ArucoDictionary : global::Java.Lang.Object
	{
		/// <summary>
		/// Handle of the Java class, read from the shared _members table, so other binding code can
		/// refer to the class without looking it up again.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// Hands the base Java.Lang.Object the member table it uses for every field and method
		/// lookup on this peer.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members;  }
		}

		/// <summary>
		/// ThresholdClass and ThresholdType both come from _members, which ties this peer to
		/// exactly one Java class and one managed type for dispatch.
		/// </summary>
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
		/// Runs when the runtime wraps a Java object that already exists; transfer says whether
		/// this wrapper takes over the given reference or only borrows it.
		/// </summary>
		internal ArucoDictionary (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Static factory: markerSize is passed through as a Java int and markers as a
		/// java.util.List, matching the (ILjava/util/List;) signature in the attribute.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("createWithMarkers", "(ILjava/util/List;)Lcom/evsanix/datacapture/barcode/data/ArucoDictionary;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoDictionary CreateWithMarkers (int markerSize, global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoMarker> markers)
		{
			// Builds a Java list from the managed markers and yields a local reference to it,
			// which must be released after the call.
			IntPtr native_markers = global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoMarker>.ToLocalJniHandle (markers);
			try {
				// Stack space for the two JNI arguments; their order must match the Java
				// signature, int first and then the list.
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
				__args [0] = new global::Java.Interop.JniArgumentValue (markerSize);
				__args [1] = new global::Java.Interop.JniArgumentValue (native_markers);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("createWithMarkers.(ILjava/util/List;)Lcom/evsanix/datacapture/barcode/data/ArucoDictionary;", __args);
				// TransferLocalRef gives the returned local reference to the new wrapper, so
				// nothing further needs deleting here.
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoDictionary> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Frees the local reference to the temporary list even when the Java call throws,
				// so local references do not pile up across repeated calls.
				JNIEnv.DeleteLocalRef (native_markers);
				// Keeps the managed list reachable until the native call has returned.
				global::System.GC.KeepAlive (markers);
			}
		}

		[global::Android.Runtime.RegisterAttribute ("fromPreset", "(Lcom/evsanix/datacapture/barcode/data/ArucoDictionaryPreset;)Lcom/evsanix/datacapture/barcode/data/ArucoDictionary;", "")]
		public static unsafe global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoDictionary FromPreset (global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoDictionaryPreset preset)
		{
			try {
				global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
				// A null preset is sent as IntPtr.Zero, so the Java method sees null and decides
				// what that means.
				__args [0] = new global::Java.Interop.JniArgumentValue ((preset == null) ? IntPtr.Zero : ((global::Java.Lang.Object) preset).Handle);
				global::Java.Interop.JniObjectReference __result = _members.StaticMethods.InvokeObjectMethod ("fromPreset.(Lcom/evsanix/datacapture/barcode/data/ArucoDictionaryPreset;)Lcom/evsanix/datacapture/barcode/data/ArucoDictionary;", __args);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoDictionary> (__result.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps preset alive for the whole call, so its Handle stays valid while Java uses
				// it.
				global::System.GC.KeepAlive (preset);
			}
		}

		/// <summary>
		/// Member table shared by all calls in this class; changing the JNI class name here breaks
		/// every lookup above.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/data/ArucoDictionary", typeof (ArucoDictionary));

		// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.data']/class[@name='ArucoDictionary.Companion']"
		[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/data/ArucoDictionary$Companion", DoNotGenerateAcw=true)]
		internal sealed class Companion : global::Java.Lang.Object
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
			/// Peer for the Java ArucoDictionary$Companion object, built from an existing Java
			/// reference in the same way as the outer class.
			/// </summary>
			internal Companion (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

			[global::Android.Runtime.RegisterAttribute ("createWithMarkers", "(ILjava/util/List;)Lcom/evsanix/datacapture/barcode/data/ArucoDictionary;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoDictionary CreateWithMarkers (int markerSize, global::System.Collections.Generic.IList<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoMarker> markers)
			{
				IntPtr native_markers = global::Android.Runtime.JavaList<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoMarker>.ToLocalJniHandle (markers);
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [2];
					__args [0] = new global::Java.Interop.JniArgumentValue (markerSize);
					__args [1] = new global::Java.Interop.JniArgumentValue (native_markers);
					// Unlike the outer factory, this calls the method on this companion instance,
					// non-virtually, so the Java implementation of this exact class runs.
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("createWithMarkers.(ILjava/util/List;)Lcom/evsanix/datacapture/barcode/data/ArucoDictionary;", this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoDictionary> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					JNIEnv.DeleteLocalRef (native_markers);
					global::System.GC.KeepAlive (markers);
				}
			}

			[global::Android.Runtime.RegisterAttribute ("fromPreset", "(Lcom/evsanix/datacapture/barcode/data/ArucoDictionaryPreset;)Lcom/evsanix/datacapture/barcode/data/ArucoDictionary;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoDictionary FromPreset (global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoDictionaryPreset preset)
			{
				try {
					global::Java.Interop.JniArgumentValue* __args = stackalloc global::Java.Interop.JniArgumentValue [1];
					__args [0] = new global::Java.Interop.JniArgumentValue ((preset == null) ? IntPtr.Zero : ((global::Java.Lang.Object) preset).Handle);
					global::Java.Interop.JniObjectReference __result = _members.InstanceMethods.InvokeNonvirtualObjectMethod ("fromPreset.(Lcom/evsanix/datacapture/barcode/data/ArucoDictionaryPreset;)Lcom/evsanix/datacapture/barcode/data/ArucoDictionary;", this, __args);
					// As in the static version, the result's local reference passes to the
					// returned wrapper.
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Data.Platform.Android.ArucoDictionary> (__result.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (preset);
				}
			}

			/// <summary>
			/// Companion has its own member table under the $Companion class name, apart from the
			/// outer class's table.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/data/ArucoDictionary$Companion", typeof (Companion));
		}
	}
}
