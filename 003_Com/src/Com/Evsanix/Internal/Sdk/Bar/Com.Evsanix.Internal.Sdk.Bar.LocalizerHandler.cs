/*
 * Binds the Java class LocalizerHandler. C# reads and replaces its static default Localizer
 * through the DefaultLocalizer property. The getter and the setter each make one static JNI call
 * on the Java class. Nothing is kept on the C# side, so each read returns what Java holds at that
 * moment. LocalizerHandlerInvoker wraps Java instances of this abstract class that have no C#
 * subclass, and it adds no methods.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Internal.Sdk.Bar
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='LocalizerHandler']"
	[global::Android.Runtime.Register ("com/evsanix/internal/sdk/bar/LocalizerHandler", DoNotGenerateAcw=true)]
	public abstract partial class LocalizerHandler : global::Java.Lang.Object {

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

		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java object. The transfer argument decides whether the wrapper takes
		/// over the reference.
		/// </summary>
		protected LocalizerHandler (IntPtr javaReference, global::Android.Runtime.JniHandleOwnership transfer) : base (javaReference, transfer) {}

		/// <summary>
		/// Member table for LocalizerHandler. It serves the constructor and both static calls.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/internal/sdk/bar/LocalizerHandler", typeof (LocalizerHandler));

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='LocalizerHandler']/constructor[@name='LocalizerHandler' and count(parameter)=0]"
		[global::Android.Runtime.Register (".ctor", "()V", "")]
		public unsafe LocalizerHandler () : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// If the handle is already set, Java created the object first and no second Java
			// instance is made.
			if (Handle != IntPtr.Zero)
				return;

			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [0];
				// The handle is stored before FinishCreateInstance runs the Java constructor.
				var __r = _members.InstanceMethods.StartCreateInstance ("()V", GetType (), __args);
				SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
				_members.InstanceMethods.FinishCreateInstance ("()V", this, __args);
			} finally {
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.internal.sdk.bar']/class[@name='LocalizerHandler']/method[@name='getDefaultLocalizer' and count(parameter)=0]"
		public unsafe static global::Com.Evsanix.Internal.Sdk.Bar.Localizer DefaultLocalizer {
			// The getter calls the static Java method with no arguments and wraps the returned
			// object. GetObject returns the existing C# peer when there is one, and
			// TransferLocalRef hands over the local reference.
			[Register ("getDefaultLocalizer", "()Lcom/evsanix/internal/sdk/bar/Localizer;", "")]
			get {
				const string __id = "getDefaultLocalizer.()Lcom/evsanix/internal/sdk/bar/Localizer;";
			try {
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Internal.Sdk.Bar.Localizer> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
			}
			}
			// The setter passes a null value as a zero handle, which Java receives as null.
			[Register ("setDefaultLocalizer", "(Lcom/evsanix/internal/sdk/bar/Localizer;)V", "")]
			set {
				const string __id = "setDefaultLocalizer.(Lcom/evsanix/internal/sdk/bar/Localizer;)V";
				try {
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.StaticMethods.InvokeVoidMethod (__id, __args);
				} finally {
					// KeepAlive holds value's wrapper, and with it the handle, until the Java call
					// has returned.
					GC.KeepAlive (value);
				}
			}
		}

	}

	/// <summary>
	/// Concrete wrapper for Java LocalizerHandler objects that have no C# subclass. It has no
	/// behavior of its own.
	/// </summary>
	[global::Android.Runtime.Register ("com/evsanix/internal/sdk/bar/LocalizerHandler", DoNotGenerateAcw=true)]
	internal class LocalizerHandlerInvoker : LocalizerHandler {
		public LocalizerHandlerInvoker (IntPtr handle, global::Android.Runtime.JniHandleOwnership transfer) : base (handle, transfer) {}

		/// <summary>
		/// This member table is keyed to the invoker type, so ManagedPeerType reports
		/// LocalizerHandlerInvoker.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/internal/sdk/bar/LocalizerHandler", typeof (LocalizerHandlerInvoker));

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
