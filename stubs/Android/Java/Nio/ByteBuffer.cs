// Stand-in for java.nio.ByteBuffer and java.security.cert.X509Certificate, which the binding parts
// name in their signatures; the host never hands any of them out.
using Android.Runtime;

namespace Java.Nio
{
    public abstract partial class ByteBuffer : Java.Lang.Object
    {
        protected ByteBuffer(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}

namespace Java.Security.Cert
{
    public abstract partial class X509Certificate : Java.Lang.Object
    {
        protected X509Certificate(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }
    }
}
