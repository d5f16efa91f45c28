/*
 * Exposes one static Java method, Await, which takes a one-argument Kotlin function and returns a
 * Java object. Await passes the function's handle through JNI and finds the static method in
 * _members by its "await." plus signature id. It wraps the result as a plain Java.Lang.Object.
 * Apart from the peer plumbing that every wrapper needs, the class has no instance members.
 */
using System;
using Android.Runtime;
using Java.Interop;

namespace Com.Evsanix.Datacapture.Core.Internal.Sdk {

	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='AsyncCheckKt']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/sdk/AsyncCheckKt", DoNotGenerateAcw=true)]
	public sealed class AsyncCheckKt : global::Java.Lang.Object {
		/// <summary>
		/// Binds the JNI class name to this type. Await's static lookup depends on this table.
		/// </summary>
		static readonly global::Java.Interop.JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/sdk/AsyncCheckKt", typeof (AsyncCheckKt));

		internal static new IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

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
		/// Wraps an existing Java reference. There is no public constructor, so Await is the only
		/// public entry point.
		/// </summary>
		internal AsyncCheckKt (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.sdk']/class[@name='AsyncCheckKt']/method[@name='await' and count(parameter)=1 and parameter[1][@type='kotlin.jvm.functions.Function1']]"
		[global::Android.Runtime.Register ("await", "(Lkotlin/jvm/functions/Function1;)Ljava/lang/Object;", "")]
		[global::Java.Interop.JavaTypeParameters (new string [] {"T"})]
		public static unsafe global::Java.Lang.Object Await (global::Kotlin.Jvm.Functions.IFunction1 call)
		{
			// The Java method is generic in T, but its signature erases T to java/lang/Object. The
			// result therefore comes back untyped, and the caller must convert it to the type it
			// expects.
			const string __id = "await.(Lkotlin/jvm/functions/Function1;)Ljava/lang/Object;";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null call is sent as a zero handle, which Java receives as null.
				__args [0] = new JniArgumentValue ((call == null) ? IntPtr.Zero : ((global::Java.Lang.Object) call).Handle);
				// A static invocation needs no instance. The one stack slot must line up with the
				// single Function1 parameter.
				var __rm = _members.StaticMethods.InvokeObjectMethod (__id, __args);
				return global::Java.Lang.Object.GetObject<global::Java.Lang.Object> (__rm.Handle, JniHandleOwnership.TransferLocalRef);
			} finally {
				// Keeps the managed function wrapper alive until the Java call returns, so its
				// handle stays valid during the call.
				GC.KeepAlive (call);
			}
		}

	}
}
