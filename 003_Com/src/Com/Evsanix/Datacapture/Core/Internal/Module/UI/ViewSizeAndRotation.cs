/*
 * Wraps a Java object constructed from three ints. The constructor creates the Java object, and A,
 * B and C each read an int back from it. Equals, GetHashCode and ToString forward to Java's
 * equals, hashCode and toString, so equality and hashing follow the Java class rather than .NET
 * reference identity. Every method call is made non-virtually, which suits a sealed type that has
 * no managed overrides to reach.
 */
using System;
using System.Text;
using Android.Runtime;
using Java.Interop;
namespace Com.Evsanix.Datacapture.Core.Internal.Module.UI {
	// Metadata.xml XPath class reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSizeAndRotation']"
	[global::Android.Runtime.Register ("com/evsanix/datacapture/core/internal/module/ui/ViewSizeAndRotation", DoNotGenerateAcw=true)]
	public sealed class ViewSizeAndRotation : global::Java.Lang.Object {

		internal static IntPtr class_ref {
			get {
				return _members.JniPeerType.PeerReference.Handle;
			}
		}

		public override global::Java.Interop.JniPeerMembers JniPeerMembers {
			get {
				return _members;
			}
		}

		protected override IntPtr ThresholdClass {
			get { return _members.JniPeerType.PeerReference.Handle; }
		}

		protected override global::System.Type ThresholdType {
			get { return _members.ManagedPeerType; }
		}

		/// <summary>
		/// Internal wrapper for an existing Java instance; transfer decides ownership of the
		/// reference.
		/// </summary>
		internal ViewSizeAndRotation (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer)
		{
		}

		// Metadata.xml XPath constructor reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSizeAndRotation']/constructor[@name='ViewSizeAndRotation' and count(parameter)=3 and parameter[1][@type='int'] and parameter[2][@type='int'] and parameter[3][@type='int']]"
		[Register (".ctor", "(III)V", "")]
		public unsafe ViewSizeAndRotation (int p0, int p1, int p2) : base (IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
		{
			// Skips creation when the runtime has already bound a Java instance.
			if (Handle != IntPtr.Zero)
				return;

			// "(III)V" selects the Java constructor taking three ints, and the arguments go in the
			// order p0, p1, p2.
			const string __id = "(III)V";
			JniArgumentValue* __args = stackalloc JniArgumentValue [3];
			__args [0] = new JniArgumentValue (p0);
			__args [1] = new JniArgumentValue (p1);
			__args [2] = new JniArgumentValue (p2);
			// StartCreateInstance and FinishCreateInstance receive the same signature and
			// arguments, so one Java constructor runs for both steps.
			var __r = _members.InstanceMethods.StartCreateInstance (__id, this.GetType (), __args);
			SetHandle (__r.Handle, JniHandleOwnership.TransferLocalRef);
			_members.InstanceMethods.FinishCreateInstance (__id, this, __args);
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSizeAndRotation']/method[@name='a' and count(parameter)=0]"
		[Register ("a", "()I", "")]
		public unsafe int A ()
		{
			// Calls Java method "a" with no arguments, non-virtually, and returns its int
			// unchanged.
			const string __id = "a.()I";
			var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSizeAndRotation']/method[@name='b' and count(parameter)=0]"
		[Register ("b", "()I", "")]
		public unsafe int B ()
		{
			// Calls Java method "b" the same way as A and returns its int.
			const string __id = "b.()I";
			var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSizeAndRotation']/method[@name='c' and count(parameter)=0]"
		[Register ("c", "()I", "")]
		public unsafe int C ()
		{
			// Calls Java method "c" the same way as A and returns its int.
			const string __id = "c.()I";
			var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSizeAndRotation']/method[@name='equals' and count(parameter)=1 and parameter[1][@type='java.lang.Object']]"
		[Register ("equals", "(Ljava/lang/Object;)Z", "")]
		public override unsafe bool Equals (global::Java.Lang.Object? p0)
		{
			// Forwards to Java equals and returns its result, so the outcome is decided entirely
			// on the Java side.
			const string __id = "equals.(Ljava/lang/Object;)Z";
			try {
				JniArgumentValue* __args = stackalloc JniArgumentValue [1];
				// A null argument is passed to Java as a null reference.
				__args [0] = new JniArgumentValue ((p0 == null) ? IntPtr.Zero : ((global::Java.Lang.Object) p0).Handle);
				var __rm = _members.InstanceMethods.InvokeNonvirtualBooleanMethod (__id, this, __args);
				return __rm;
			} finally {
				// Keeps p0's wrapper alive until equals returns.
				GC.KeepAlive (p0);
			}
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSizeAndRotation']/method[@name='hashCode' and count(parameter)=0]"
		[Register ("hashCode", "()I", "")]
		public override unsafe int GetHashCode ()
		{
			// Backing GetHashCode with Java hashCode keeps it consistent with the Java-backed
			// Equals for .NET dictionaries and sets, as long as the Java pair is consistent.
			const string __id = "hashCode.()I";
			var __rm = _members.InstanceMethods.InvokeNonvirtualInt32Method (__id, this, null);
			return __rm;
		}

		// Metadata.xml XPath method reference: path="/api/package[@name='com.evsanix.datacapture.core.internal.module.ui']/class[@name='ViewSizeAndRotation']/method[@name='toString' and count(parameter)=0]"
		[Register ("toString", "()Ljava/lang/String;", "")]
		public override unsafe string? ToString ()
		{
			// Converts the Java string to a .NET string and releases its local reference through
			// TransferLocalRef.
			const string __id = "toString.()Ljava/lang/String;";
			var __rm = _members.InstanceMethods.InvokeNonvirtualObjectMethod (__id, this, null);
			return JNIEnv.GetString (__rm.Handle, JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Member table keyed by the Java class name.
		/// </summary>
		static readonly JniPeerMembers _members = new XAPeerMembers ("com/evsanix/datacapture/core/internal/module/ui/ViewSizeAndRotation", typeof (ViewSizeAndRotation));
	}
}
