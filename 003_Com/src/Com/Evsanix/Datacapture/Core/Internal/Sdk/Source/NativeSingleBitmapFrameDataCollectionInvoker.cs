/*
 * Wraps Java collection objects that have no managed subclass, forwarding Size and Get to the Java
 * methods through virtual JNI calls on the invoker's own member table.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection", DoNotGenerateAcw=true)]
	internal class NativeSingleBitmapFrameDataCollectionInvoker : NativeSingleBitmapFrameDataCollection {

		/// <summary>
		/// The runtime uses this to wrap a Java handle; transfer says whether the wrapper owns the
		/// reference.
		/// </summary>
		public NativeSingleBitmapFrameDataCollectionInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1126:Prefer readonly field", Justification = "Conditional value")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1126:Prefer readonly field", Justification = "Conditional value")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			// Reports the invoker type itself as the threshold type.
			get { return _members.ManagedPeerType; }
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']/method[@name='getSize' and count(parameter)=0]"
		public override unsafe int Size {
			[global::Android.Runtime.Register ("getSize", "()I", "GetGetSizeHandler")]
			get {
				const string __id = "getSize.()I";
				// Calls the Java getSize virtually; the count comes back as a plain int with no
				// wrapping.
				return _members.InstanceMethods.InvokeAbstractInt32Method (__id, this, null);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']/method[@name='get' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("get", "(I)Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;", "GetGet_IHandler")]
		public override unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData? Get (int p0)
		{
			const string __id = "get.(I)Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;";
			// One-slot argument buffer for the index.
			JniArgumentValue* __args = stackalloc JniArgumentValue [1];
			// The index is passed by value, so, unlike object arguments elsewhere, no keep-alive
			// is needed.
			__args [0] = new JniArgumentValue (p0);
			var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, __args);
			// Wraps the returned local reference and takes ownership of it; a null element from
			// Java becomes null.
			return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Invoker's own member table, registered for the same Java class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection", typeof (NativeSingleBitmapFrameDataCollectionInvoker));
	}
}
#pragma warning restore 1591
