/*
 * Binds a Java collection of frame data to .NET as an abstract managed type with an element count
 * and an indexed getter. Java reaches managed overrides of Size and Get through connectors that
 * build and cache a marshaling delegate each. The static Create factory asks Java to build a
 * collection from a NativeBitmapInfo. The member table, constructors and threshold members follow
 * the same pattern as the frame source binding.
 */
#pragma warning disable 1591

using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk.Source
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection", DoNotGenerateAcw=true)]
	public abstract class NativeSingleBitmapFrameDataCollection : global::Java.Lang.Object
	{

		/// <summary>
		/// Delegate cache for getSize, built once by GetGetSizeHandler.
		/// </summary>
		static Delegate? cb_getSize;

		/// <summary>
		/// Element count reported to Java through n_GetSize. An int crosses JNI by value, so no
		/// reference handling is needed.
		/// </summary>
		public abstract int Size {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']/method[@name='getSize' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getSize", "()I", "GetGetSizeHandler")]
			get;
		}

		/// <summary>
		/// Delegate cache for get(int). Get returns the frame data at index p0; the managed
		/// callback forwards the index without checking it, so the implementation decides which
		/// indexes are valid.
		/// </summary>
		static Delegate? cb_get_I;

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']/method[@name='get' and count(parameter)=1 and parameter[1][@type='int']]"
		[global::Android.Runtime.Register ("get", "(I)Lcom/evsanix/datacapture/core/internal/sdk/data/NativeFrameData;", "GetGet_IHandler")]
		public abstract global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Data.NativeFrameData? Get (int p0);

		/// <summary>
		/// JNI class reference for the bound Java class, hiding the base class's class_ref.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1126:Prefer readonly field", Justification = "Conditional value")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		/// <summary>
		/// Java class and managed type that the runtime compares against when it picks how to
		/// dispatch calls on instances.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1126:Prefer readonly field", Justification = "Conditional value")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("CodeQuality", "CQ1126:Prefer readonly field", Justification = "Conditional value")]
		[global::System.Diagnostics.DebuggerBrowsableAttribute (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Never)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object; used by the invoker and by the runtime.
		/// </summary>
		protected NativeSingleBitmapFrameDataCollection (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']/constructor[@name='NativeSingleBitmapFrameDataCollection' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe NativeSingleBitmapFrameDataCollection () : base (IntPtr.Zero, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)
		{
			// Skips Java construction when a handle is already attached, as when the runtime
			// activates a peer for a Java-created object.
			if (Handle != IntPtr.Zero)
				return;

			const string __id = "()V";
			// Allocates the Java object for the runtime type, so a managed subclass gets its own
			// Java wrapper class.
			var __o = _members.InstanceMethods.StartCreateInstance (__id, GetType (), null);
			// Binds the handle before the Java constructor runs, so callbacks made during
			// construction find this peer.
			SetHandle (__o.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, null);
		}

		/// <summary>
		/// Connector named in the Register attribute of Size, creating the delegate on its first
		/// call only.
		/// </summary>
		private static Delegate GetGetSizeHandler ()
		{
			if (cb_getSize == null)
				cb_getSize = JNINativeWrapper.CreateDelegate ((_JniMarshal_PP_I) n_GetSize);
			return cb_getSize;
		}

		private static int n_GetSize (IntPtr jnienv, IntPtr native__this)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			// Returned as a plain int with no conversion.
			return __this.Size;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk.source']/class[@name='NativeSingleBitmapFrameDataCollection']/method[@name='create' and count(parameter)=1 and parameter[1][@type='com.evsanix.datacapture.core.internal.sdk.source.NativeBitmapInfo']]"
		[global::Android.Runtime.Register ("create", "(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeBitmapInfo;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection;", "")]
		public static unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection? Create (global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeBitmapInfo? bitmapInfo)
		{
			// JNI id of the static factory that takes a NativeBitmapInfo.
			const string __id = "create.(Lcom/evsanix/datacapture/core/internal/sdk/source/NativeBitmapInfo;)Lcom/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null bitmapInfo is passed to Java as null, and the Java side decides what the
				// factory does with it.
				__args [0] = new JniArgumentValue ((bitmapInfo == null) ? global::System.IntPtr.Zero : ((global::Java.Lang.Object) bitmapInfo).Handle);
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				// Takes ownership of the returned reference. When no managed peer exists, the
				// runtime wraps the result in NativeSingleBitmapFrameDataCollectionInvoker, and a
				// null result gives null.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection> (__rm.Handle, global::Android.Runtime.JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps bitmapInfo reachable until the static call returns.
				global::System.GC.KeepAlive (bitmapInfo);
			}
		}

		/// <summary>
		/// Connector for Get; its delegate takes an int and returns an object, matching the
		/// _JniMarshal_PPI_L cast.
		/// </summary>
		private static Delegate GetGet_IHandler ()
		{
			if (cb_get_I == null)
				cb_get_I = JNINativeWrapper.CreateDelegate ((_JniMarshal_PPI_L) n_Get_I);
			return cb_get_I;
		}

		/// <summary>
		/// Callback for get(int). The index arrives as a plain int, and the returned frame data
		/// goes back as a new local reference, or zero when the override returns null.
		/// </summary>
		private static IntPtr n_Get_I (IntPtr jnienv, IntPtr native__this, int p0)
		{
			global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection __this = global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Source.NativeSingleBitmapFrameDataCollection> (jnienv, native__this, global::Android.Runtime.JniHandleOwnership.DoNotTransfer)!;
			return global::Android.Runtime.JNIEnv.ToLocalJniHandle (__this.Get (p0));
		}

		/// <summary>
		/// Member table shared by this class, keyed on the Java class name.
		/// </summary>
		private static readonly global::Java.Interop.JniPeerMembers _members = new global::Android.Runtime.XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/source/NativeSingleBitmapFrameDataCollection", typeof (NativeSingleBitmapFrameDataCollection));
	}
}
#pragma warning restore 1591
