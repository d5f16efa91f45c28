/*
 * Wraps the Java class SparkScanScanningMode and its two nested classes, Default and Target, as an
 * internal abstract managed type with two sealed subclasses. Each of the three types keeps its own
 * static JniPeerMembers, so a member is looked up on the Java class it was registered against.
 * Default and Target are each built from a SparkScanScanningBehavior and a
 * SparkScanScanningPrecision. Their public constructors create the Java object through
 * StartCreateInstance, SetHandle and FinishCreateInstance in that order. Their getters,
 * component1/component2 and copy read the pair back or produce a new object by calling the Java
 * methods non-virtually, and their handle constructors only wrap references that already exist in
 * Java.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Kotlin.Jvm.Internal;


namespace Evsanix.DataCapture.Barcode.Spark.UI {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanScanningMode']"
	[Register ("com/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode", DoNotGenerateAcw=true)]
	internal abstract partial class SparkScanScanningModeInternal : global::Java.Lang.Object {

		/// <summary>
		/// Peer members for the abstract Java class; Default and Target declare their own, so this
		/// instance serves the code in this class, including the marker constructor.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode", typeof (SparkScanScanningModeInternal));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}


		/// <summary>
		/// Handle constructor that Default, Target and the invoker chain to when wrapping an
		/// existing Java object; it creates nothing on the Java side.
		/// </summary>
		protected SparkScanScanningModeInternal (IntPtr javaReference, JniHandleOwnership transfer)
			: base (javaReference, transfer)
		{
		}


		/// <summary>
		/// Mirrors the Java constructor that takes Kotlin's DefaultConstructorMarker; the base call
		/// starts with no handle, and the body below creates the Java object.
		/// </summary>
		[Register (".ctor", "(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", "")]
		public unsafe SparkScanScanningModeInternal (global::Kotlin.Jvm.Internal.DefaultConstructorMarker? _constructor_marker)
			: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// A non-zero handle means the runtime is attaching this wrapper to a Java object that
			// already exists, so creating another one would leave two Java objects for one
			// wrapper.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null marker becomes IntPtr.Zero, which JNI passes as Java null.
				__args [0] = new JniArgumentValue (((object) _constructor_marker) == null ? IntPtr.Zero : ((global::Java.Lang.Object) _constructor_marker).Handle);
			// StartCreateInstance allocates the Java object using the class that matches
			// GetType(), so a managed subclass is not silently built as the base Java class.
			var __r = _members.InstanceMethods.StartCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", GetType (), __args);
				// The handle must be set before FinishCreateInstance runs the Java constructor, so
				// a Java callback during construction can already find this managed peer;
				// TransferLocalRef lets the wrapper own the new reference.
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("(Lkotlin/jvm/internal/DefaultConstructorMarker;)V", this, __args);
			} finally {
				// Keeps the marker wrapper reachable until the JNI calls return, so collection
				// cannot release its handle while __args still holds the raw pointer.
				global::System.GC.KeepAlive (_constructor_marker);
			}
		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanScanningMode']/class[@name='Default']"
		[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode$Default", DoNotGenerateAcw=true)]
		internal sealed partial class Default : global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningModeInternal {

			/// <summary>
			/// Peer members for SparkScanScanningMode$Default; because JniPeerMembers is overridden
			/// to return them, every member of Default resolves against the nested class instead of
			/// the abstract parent.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode$Default", typeof (Default));

			/// <summary>
			/// JNI class handle of the nested Default class, hiding the parent's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Default; used when a Java reference of this class is turned
			/// into a managed object, for example by GetObject in Copy.
			/// </summary>
			internal Default (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


			/// <summary>
			/// Creates a Java Default holding the given behavior and precision, following the same
			/// allocate, attach, construct order as the parent's marker constructor.
			/// </summary>
			[Register (".ctor", "(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;)V", "")]
			public unsafe Default (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? scanningBehavior, global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? scanningPrecision)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// Skips creation when the runtime is attaching this wrapper to a Java object that
				// already exists.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Either argument may be null and is then passed as a Java null reference; the
					// arguments' order must match the JNI signature, with behavior first and
					// precision second.
					__args [0] = new JniArgumentValue (((object) scanningBehavior) == null ? IntPtr.Zero : ((global::Java.Lang.Object) scanningBehavior).Handle);
					__args [1] = new JniArgumentValue (((object) scanningPrecision) == null ? IntPtr.Zero : ((global::Java.Lang.Object) scanningPrecision).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;)V", this, __args);
				} finally {
					// Both argument wrappers stay reachable until the constructor call returns, so
					// their handles remain valid while Java reads them.
					global::System.GC.KeepAlive (scanningBehavior);
					global::System.GC.KeepAlive (scanningPrecision);
				}
			}

			/// <summary>
			/// Calls getScanningBehavior on every access, with nothing cached in managed code; the
			/// call is non-virtual and always runs Default's own Java method.
			/// </summary>
			public unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? ScanningBehavior {
				[Register ("getScanningBehavior", "()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;", "")]
				get {
					const string __id = "getScanningBehavior.()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;";
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Same pattern as ScanningBehavior, calling getScanningPrecision and wrapping the
			/// returned precision constant.
			/// </summary>
			public unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? ScanningPrecision {
				[Register ("getScanningPrecision", "()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;", "")]
				get {
					const string __id = "getScanningPrecision.()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;";
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Kotlin positional accessor for the first component; its Java return type is the
			/// behavior enum, matching ScanningBehavior's type.
			/// </summary>
			[Register ("component1", "()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? Component1 ()
			{
				const string __id = "component1.()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Positional accessor for the second component, whose Java return type is the
			/// precision enum.
			/// </summary>
			[Register ("component2", "()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? Component2 ()
			{
				const string __id = "component2.()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Calls copy on this Java object with the given pair and wraps the Default that Java
			/// returns; the managed wrapper for this instance is only read, never changed.
			/// </summary>
			[Register ("copy", "(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;)Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode$Default;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningModeInternal.Default? Copy (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? scanningBehavior, global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? scanningPrecision)
			{
				try {
					const string __id = "copy.(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;)Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode$Default;";
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (((object) scanningBehavior) == null ? IntPtr.Zero : ((global::Java.Lang.Object) scanningBehavior).Handle);
					__args [1] = new JniArgumentValue (((object) scanningPrecision) == null ? IntPtr.Zero : ((global::Java.Lang.Object) scanningPrecision).Handle);
					// __args carries both handles, and the finally block keeps their wrappers
					// alive through this call, as the constructor does.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningModeInternal.Default> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (scanningBehavior);
					global::System.GC.KeepAlive (scanningPrecision);
				}
			}

		}

		// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanScanningMode']/class[@name='Target']"
		[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode$Target", DoNotGenerateAcw=true)]
		internal sealed partial class Target : global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningModeInternal {

			/// <summary>
			/// Peer members for SparkScanScanningMode$Target, returned by JniPeerMembers so every
			/// member of Target resolves against that nested class.
			/// </summary>
			static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode$Target", typeof (Target));

			/// <summary>
			/// JNI class handle of the nested Target class, hiding the parent's class_ref.
			/// </summary>
			internal static new IntPtr class_ref {
				get {
					return _members.JniPeerType.PeerReference.Handle;
				}
			}

			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			public override global::Java.Interop.JniPeerMembers JniPeerMembers {
				get { return _members; }
			}

			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override IntPtr ThresholdClass {
				get { return _members.JniPeerType.PeerReference.Handle; }
			}

			[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
			[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
			protected override global::System.Type ThresholdType {
				get { return _members.ManagedPeerType; }
			}

			/// <summary>
			/// Wraps an existing Java Target without creating anything, for example when Copy's
			/// result is turned into a managed object.
			/// </summary>
			internal Target (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}


			/// <summary>
			/// Creates a Java Target from a behavior and a precision, with the same constructor
			/// signature and creation order as Default.
			/// </summary>
			[Register (".ctor", "(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;)V", "")]
			public unsafe Target (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? scanningBehavior, global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? scanningPrecision)
				: base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
			{
				// A handle that is already set means this wrapper is being attached to an existing
				// Java Target, so construction stops here.
				if (Handle != IntPtr.Zero)
					return;

				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					// Null arguments are passed as Java null; behavior must come first and
					// precision second to match the JNI signature.
					__args [0] = new JniArgumentValue (((object) scanningBehavior) == null ? IntPtr.Zero : ((global::Java.Lang.Object) scanningBehavior).Handle);
					__args [1] = new JniArgumentValue (((object) scanningPrecision) == null ? IntPtr.Zero : ((global::Java.Lang.Object) scanningPrecision).Handle);
				var __r = _members.InstanceMethods.StartCreateInstance ("(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;)V", GetType (), __args);
					SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
					_members.InstanceMethods.FinishCreateInstance ("(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;)V", this, __args);
				} finally {
					// Keeps both argument wrappers reachable until the Java constructor has
					// finished.
					global::System.GC.KeepAlive (scanningBehavior);
					global::System.GC.KeepAlive (scanningPrecision);
				}
			}

			/// <summary>
			/// Fetches the behavior from the Java Target on every access through a non-virtual
			/// getScanningBehavior call.
			/// </summary>
			public unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? ScanningBehavior {
				[Register ("getScanningBehavior", "()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;", "")]
				get {
					const string __id = "getScanningBehavior.()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;";
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// Fetches the precision through getScanningPrecision, with the same non-virtual
			/// dispatch and no managed caching.
			/// </summary>
			public unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? ScanningPrecision {
				[Register ("getScanningPrecision", "()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;", "")]
				get {
					const string __id = "getScanningPrecision.()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;";
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				}
			}

			/// <summary>
			/// First positional component of Target, typed as the behavior enum.
			/// </summary>
			[Register ("component1", "()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? Component1 ()
			{
				const string __id = "component1.()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Second positional component of Target, typed as the precision enum.
			/// </summary>
			[Register ("component2", "()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? Component2 ()
			{
				const string __id = "component2.()Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;";
				var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}

			/// <summary>
			/// Asks Java for a Target built from the given pair and wraps the result; the declared
			/// return type is Target, not the abstract parent.
			/// </summary>
			[Register ("copy", "(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;)Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode$Target;", "")]
			public unsafe global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningModeInternal.Target? Copy (global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningBehavior? scanningBehavior, global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningPrecision? scanningPrecision)
			{
				try {
					const string __id = "copy.(Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningBehavior;Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningPrecision;)Lcom/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode$Target;";
					JniArgumentValue* __args = stackalloc JniArgumentValue [2];
					__args [0] = new JniArgumentValue (((object) scanningBehavior) == null ? IntPtr.Zero : ((global::Java.Lang.Object) scanningBehavior).Handle);
					__args [1] = new JniArgumentValue (((object) scanningPrecision) == null ? IntPtr.Zero : ((global::Java.Lang.Object) scanningPrecision).Handle);
					// Non-virtual call with this object as receiver; the returned local reference
					// is owned by the wrapper that GetObject creates.
					var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, __args);
					return global::Java.Lang.Object.GetObject<global::Evsanix.DataCapture.Barcode.Spark.UI.SparkScanScanningModeInternal.Target> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
				} finally {
					global::System.GC.KeepAlive (scanningBehavior);
					global::System.GC.KeepAlive (scanningPrecision);
				}
			}

		}
	}
}
