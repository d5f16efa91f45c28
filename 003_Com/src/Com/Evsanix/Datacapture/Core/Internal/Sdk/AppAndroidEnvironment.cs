/*
 * Wraps a Java class that implements IAndroidEnvironment, so managed code can reach its static
 * INSTANCE, its app lifecycle listener and its application context. Each member looks up a Java
 * field or method in the shared _members table by an id made of the member name, a dot and its JNI
 * signature. It then turns the JNI reference that comes back into a managed wrapper. The class has
 * no public constructor, so instances come from Java, through Instance or the internal handle
 * constructor.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='AppAndroidEnvironment']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/AppAndroidEnvironment", DoNotGenerateAcw=true)]
	public sealed class AppAndroidEnvironment : global::Java.Lang.Object, global::Com.Evsanix.Datacapture.Core.Internal.Sdk.IAndroidEnvironment {
		/// <summary>
		/// Binds the JNI class name to this managed type. Every static and instance lookup below
		/// goes through this one table, so the name must match the Java class exactly.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/AppAndroidEnvironment", typeof (AppAndroidEnvironment));

		// Metadata.xml XPath field reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='AppAndroidEnvironment']/field[@name='INSTANCE']"
		[global::Android.Runtime.Register ("INSTANCE")]
		public static global::Com.Evsanix.Datacapture.Core.Internal.Sdk.AppAndroidEnvironment Instance {
			get {
				// The id is the field name, then a dot, then the field's JNI type, which here is
				// an object of this same class.
				const string __id = "INSTANCE.Lcom/evsanix/datacapture/core/internal/sdk/AppAndroidEnvironment;";
				var __v = _members.StaticFields.GetObjectValue (__id);
				// The field is read from Java on each access and is not cached. TransferLocalRef
				// gives the returned wrapper ownership of the local JNI reference.
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.AppAndroidEnvironment> (__v.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		/// <summary>
		/// Raw handle of the Java class, taken from the same peer table.
		/// </summary>
		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		/// <summary>
		/// JniPeerMembers, ThresholdClass and ThresholdType give the Java.Lang.Object base class
		/// this type's member table, Java class handle and managed type.
		/// </summary>
		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "XAPeerMembers.JniPeerType is never trimmed")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get { return _members; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "XAPeerMembers.JniPeerType is never trimmed")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		[global::System.Diagnostics.CodeAnalysis.SuppressMessage ("Trimming", "IL2026:RequiresUnreferencedCode", Justification = "XAPeerMembers.JniPeerType is never trimmed")]
		[global::System.Diagnostics.DebuggerBrowsable (global::System.Diagnostics.DebuggerBrowsableState.Never)]
		[global::System.ComponentModel.EditorBrowsable (global::System.ComponentModel.EditorBrowsableState.Advanced)]
		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Wraps an existing Java reference. The transfer value says whether this wrapper takes
		/// over that reference or only borrows it.
		/// </summary>
		internal AppAndroidEnvironment (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		public unsafe global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Lifecycle.AppLifecycleListener AppLifecycleListener {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='AppAndroidEnvironment']/method[@name='getAppLifecycleListener' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getAppLifecycleListener", "()Lcom/evsanix/datacapture/core/internal/sdk/lifecycle/AppLifecycleListener;", "")]
			get {
				const string __id = "getAppLifecycleListener.()Lcom/evsanix/datacapture/core/internal/sdk/lifecycle/AppLifecycleListener;";
				// The getter is called as an abstract method, to match the interface member it
				// implements. The null argument pointer means the method takes no parameters.
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Com.Evsanix.Datacapture.Core.Internal.Sdk.Lifecycle.AppLifecycleListener> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
		}

		public unsafe global::Android.Content.Context ApplicationContext {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='AppAndroidEnvironment']/method[@name='getApplicationContext' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getApplicationContext", "()Landroid/content/Context;", "")]
			get {
				const string __id = "getApplicationContext.()Landroid/content/Context;";
				var __rm = _members.InstanceMethods.InvokeAbstractObjectMethod (__id, this, null);
				return global::Java.Lang.Object.GetObject<global::Android.Content.Context> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			}
			[global::Android.Runtime.Register ("setApplicationContext", "(Landroid/content/Context;)V", "")] set {
				const string __id = "setApplicationContext.(Landroid/content/Context;)V";
				try {
					// The single stack slot matches the one Context parameter in the signature
					// (Landroid/content/Context;)V.
					JniArgumentValue* __args = stackalloc JniArgumentValue [1];
					// A null value is sent as a zero handle, which Java receives as null.
					__args [0] = new JniArgumentValue ((value == null) ? IntPtr.Zero : ((global::Java.Lang.Object) value).Handle);
					_members.InstanceMethods.InvokeAbstractVoidMethod (__id, this, __args);
				} finally {
					// Keeps the managed Context alive until the Java call returns, so its handle
					// stays valid while Java uses it.
					GC.KeepAlive (value);
				}
			}
		}

	}
}
