using System;

// The native callback shapes of this binding: P/L are JNI handles (IntPtr), Z bool, I int, J long,
// F float, D double, V void; the letters after the underscore give the return type.
delegate void _JniMarshal_PPL_V (IntPtr jnienv, IntPtr klass, IntPtr p2);
delegate void _JniMarshal_PPZ_V (IntPtr jnienv, IntPtr klass, bool p2);
delegate IntPtr _JniMarshal_PP_L (IntPtr jnienv, IntPtr klass);
delegate void _JniMarshal_PP_V (IntPtr jnienv, IntPtr klass);
delegate bool _JniMarshal_PP_Z (IntPtr jnienv, IntPtr klass);
