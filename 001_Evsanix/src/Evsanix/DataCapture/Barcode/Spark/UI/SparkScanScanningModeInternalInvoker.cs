/*
 * Gives the abstract SparkScanScanningModeInternal a concrete subclass, so the runtime has a type
 * it can instantiate when it must wrap a Java SparkScanScanningMode reference that has no more
 * specific managed binding. It is registered under the same Java class name as the abstract type
 * and adds only its peer members, a threshold type and a handle constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;
using Kotlin.Jvm.Internal;


namespace Evsanix.DataCapture.Barcode.Spark.UI {
	[global::System.Diagnostics.CodeAnalysis.SuppressMessage("Performance", "CA1812:Avoid uninstantiated internal classes", Justification = "Instantiated by managed Java Interop wrapper bindings.")]
	[global::Android.Runtime.Register ("com/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode", DoNotGenerateAcw=true)]
	internal class SparkScanScanningModeInternalInvoker : SparkScanScanningModeInternal {

		// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.barcode.spark.ui']/class[@name='SparkScanScanningMode']"
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/barcode/spark/ui/SparkScanScanningMode", typeof (SparkScanScanningModeInternalInvoker));

		/// <summary>
		/// Peer members keyed to the invoker type but naming the same Java class, so lookups still
		/// resolve against SparkScanScanningMode.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.ComponentModel.EditorBrowsableAttribute (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Sole constructor; it adopts an existing handle according to transfer and never creates a
		/// Java object.
		/// </summary>
		public SparkScanScanningModeInternalInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) {}
	}
}
