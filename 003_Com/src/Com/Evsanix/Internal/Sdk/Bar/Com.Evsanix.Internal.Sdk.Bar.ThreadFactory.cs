/*
 * Binds the Java class ThreadFactory. It exposes a static HandlerThreadCreator that C# gets and
 * sets through the Factory property. The getter and the setter each make one static JNI call, and
 * the value lives only on the Java side. Every read returns the Java object current at that
 * moment, wrapped for C#. ThreadFactoryInvoker lets the runtime wrap Java instances of this
 * abstract class that have no C# subclass.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Internal.Sdk.Bar
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='ThreadFactory']"
	[global::Android.Runtime.Register ("com/evsanix/internal/sdk/bar/ThreadFactory", DoNotGenerateAcw=true)]
	public abstract partial class ThreadFactory : global::Java.Lang.Object {

		/// <summary>
		/// JNI class handle from the member table. ThresholdClass returns the same handle.
		/// </summary>
		internal static IntPtr class_ref {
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

		/// <summary>
		/// ThresholdType is the managed type for this binding level. ThreadFactoryInvoker reports
		/// its own type instead.
		/// </summary>
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer argument decides whether the reference
		/// passes to this wrapper.
		/// </summary>
		protected ThreadFactory (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table for ThreadFactory. The constructor and the Factory accessors use it for
		/// their JNI calls.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/internal/sdk/bar/ThreadFactory", typeof (ThreadFactory));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='ThreadFactory']/constructor[@name='ThreadFactory' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe ThreadFactory () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the handle is already set, Java created the object and is attaching this C# peer,
			// so no Java constructor runs.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				// GetType() makes a C# subclass be created as its own Java class. The handle must
				// be set before FinishCreateInstance runs.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='ThreadFactory']/method[@name='getFactory' and count(parameter)=0]"
		public unsafe static global::Com.Evsanix.Internal.Sdk.Bar.HandlerThreadCreator Factory {
			// The getter calls the static Java method with no arguments. The returned local
			// reference passes to the wrapper, and GetObject reuses an existing C# peer when one
			// exists.
			[Register ("getFactory", "()Lcom/evsanix/internal/sdk/bar/HandlerThreadCreator;", "")]
			get {
				const string __id = "getFactory.()Lcom/evsanix/internal/sdk/bar/HandlerThreadCreator;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Internal.Sdk.Bar.HandlerThreadCreator> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
			// The setter sends a null value as a zero handle, which Java receives as null.
			// Otherwise it sends the wrapper's JNI handle.
			[Register ("setFactory", "(Lcom/evsanix/internal/sdk/bar/HandlerThreadCreator;)V", "")]
			set {
				const string __id = "setFactory.(Lcom/evsanix/internal/sdk/bar/HandlerThreadCreator;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					// KeepAlive keeps the wrapper, and its handle, reachable until the static call
					// completes.
					GC.KeepAlive (value);
				}
			}
		}

	}

	/// <summary>
	/// Concrete wrapper for a Java ThreadFactory that has no C# subclass. It adds no members beyond
	/// the overrides required by the runtime.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/internal/sdk/bar/ThreadFactory", DoNotGenerateAcw=true)]
	internal class ThreadFactoryInvoker : ThreadFactory {
		public ThreadFactoryInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// This member table is keyed to ThreadFactoryInvoker, so ManagedPeerType reports the
		/// invoker type.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/internal/sdk/bar/ThreadFactory", typeof (ThreadFactoryInvoker));

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

	}

}
