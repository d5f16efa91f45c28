/*
 * Exposes a Java camera-configuration class to C# through JNI, with one instance property, two
 * static methods and one static field. Each member looks up its JNI method or field ID the first
 * time it is used, caches it in a static field, and reuses it on later calls. Calls go through the
 * Java class handle held in class_ref. Returned Java objects are wrapped as managed Point objects.
 */
using System;
using Android.Runtime;

namespace Com.Valtetix {
	/// <summary>
	/// <para>Detect available camera configuration for the current device.
	/// Pick the camera configuration yields the best result for the given device and content being scanned.
	/// </para>
	/// </summary>
	/// <remarks>
	/// <para>Detect available camera configuration for the current device.
	/// Pick the camera configuration yields the best result for the given device and content being scanned.
	/// </para>
	/// </remarks>
	[global::Android.Runtime.Register ("com/valtetix/CameraConfigurationManager", DoNotGenerateAcw=true)]
	public sealed class CameraConfigurationManager : global::Java.Lang.Object {
		/// <summary>
		/// Cached JNI field ID for the static screenResolution field. The getter and setter share
		/// it, and a zero value means it has not been looked up yet.
		/// </summary>
		static IntPtr screenResolution_jfieldId;

		internal static IntPtr java_class_handle;
		/// <summary>
		/// FindClass fills java_class_handle on the first access and returns the stored handle
		/// after that, so every member resolves against the same class reference.
		/// </summary>
		internal static IntPtr class_ref {
			get {
				return JNIEnv.FindClass ("com/valtetix/CameraConfigurationManager", ref java_class_handle);
			}
		}

		protected override global::System.IntPtr ThresholdClass {
			get { return class_ref; }
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (CameraConfigurationManager); }
		}

		/// <summary>
		/// Wraps an existing Java object; transfer tells the base class whether to take over, copy
		/// or ignore ownership of javaReference.
		/// </summary>
		internal CameraConfigurationManager (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) {}

		static IntPtr id_getCameraResolution;
		public global::Android.Graphics.Point CameraResolution {
			// Metadata.xml XPath method reference: path="/api/package[@name='com.valtetix']/class[@name='CameraConfigurationManager']/method[@name='getCameraResolution' and count(parameter)=0]"
			[global::Android.Runtime.Register ("getCameraResolution", "()Landroid/graphics/Point;", "GetGetCameraResolutionHandler")]
			get {
				// Looks up the method ID only once; the instance call below runs against this
				// object's Handle.
				if (id_getCameraResolution == IntPtr.Zero)
					id_getCameraResolution = JNIEnv.GetMethodID (class_ref, "getCameraResolution", "()Landroid/graphics/Point;");

				// TransferLocalRef hands the local reference returned by the call to the new
				// wrapper, so no separate delete is needed here.
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (JNIEnv.CallObjectMethod (Handle, id_getCameraResolution), JniHandleOwnership.TransferLocalRef);
			}
		}

		static IntPtr id_getCameraResolution_Landroid_hardware_Camera_Parameters_Landroid_graphics_Point_;
		[global::Android.Runtime.Register ("getCameraResolution", "(Landroid/hardware/Camera$Parameters;Landroid/graphics/Point;)Landroid/graphics/Point;", "")]
		public static unsafe global::Android.Graphics.Point GetCameraResolution (global::Android.Hardware.Camera.Parameters p0, global::Android.Graphics.Point p1)
		{
			if (id_getCameraResolution_Landroid_hardware_Camera_Parameters_Landroid_graphics_Point_ == IntPtr.Zero)
				id_getCameraResolution_Landroid_hardware_Camera_Parameters_Landroid_graphics_Point_ = JNIEnv.GetStaticMethodID (class_ref, "getCameraResolution", "(Landroid/hardware/Camera$Parameters;Landroid/graphics/Point;)Landroid/graphics/Point;");
			// The argument array is allocated on the stack, which is why the method is unsafe. Its
			// order, p0 then p1, must match the JNI signature above.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			// Static call on the class, so no instance handle is involved.
			return global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getCameraResolution_Landroid_hardware_Camera_Parameters_Landroid_graphics_Point_, __args), JniHandleOwnership.TransferLocalRef);
		}

		static IntPtr id_getMaxResolution_Landroid_hardware_Camera_Parameters_;
		[global::Android.Runtime.Register ("getMaxResolution", "(Landroid/hardware/Camera$Parameters;)Landroid/graphics/Point;", "")]
		public static unsafe global::Android.Graphics.Point GetMaxResolution (global::Android.Hardware.Camera.Parameters p0)
		{
			if (id_getMaxResolution_Landroid_hardware_Camera_Parameters_ == IntPtr.Zero)
				id_getMaxResolution_Landroid_hardware_Camera_Parameters_ = JNIEnv.GetStaticMethodID (class_ref, "getMaxResolution", "(Landroid/hardware/Camera$Parameters;)Landroid/graphics/Point;");
			// Same pattern as GetCameraResolution, but with a single argument slot.
			JValue* __args = stackalloc JValue [1];
			__args [0] = new JValue (p0);
			return global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (JNIEnv.CallStaticObjectMethod  (class_ref, id_getMaxResolution_Landroid_hardware_Camera_Parameters_, __args), JniHandleOwnership.TransferLocalRef);
		}

		/// <summary>
		/// Maps to a static Java field, so reads and writes affect the class as a whole rather than
		/// one instance.
		/// </summary>
		[global::Android.Runtime.RegisterAttribute ("screenResolution")]
		public static global::Android.Graphics.Point ScreenResolution {
			get {
				if (screenResolution_jfieldId == IntPtr.Zero)
					screenResolution_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "screenResolution", "Landroid/graphics/Point;");
				return global::Java.Lang.Object.GetObject<global::Android.Graphics.Point> (JNIEnv.GetStaticObjectField (class_ref, screenResolution_jfieldId), JniHandleOwnership.TransferLocalRef);
			}
			set {
				if (screenResolution_jfieldId == IntPtr.Zero)
					screenResolution_jfieldId = JNIEnv.GetStaticFieldID (class_ref, "screenResolution", "Landroid/graphics/Point;");
				// Converts the managed value into a temporary local JNI reference for the write.
				IntPtr native_value = JNIEnv.ToLocalJniHandle (value);
				try {
					JNIEnv.SetStaticField (class_ref, screenResolution_jfieldId, native_value);
				} finally {
					// Runs in finally so the local reference is released even if the write throws.
					JNIEnv.DeleteLocalRef (native_value);
				}
			}
		}

	}
}
