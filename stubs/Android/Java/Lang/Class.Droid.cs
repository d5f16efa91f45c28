// Stand-in for java.lang.Class as the Android host uses it: the class of a managed type, and the
// instance test that typed lookups (such as Intent.GetParcelableExtra) make.
using Android.Runtime;

namespace Java.Lang
{
    public sealed partial class Class
    {
        private Class(Type type)
            : base(IntPtr.Zero, JniHandleOwnership.DoNotTransfer)
        {
            ManagedType = type;
        }

        internal Type ManagedType { get; }

        public static Class FromType(Type type) => new Class(type);

        public bool IsInstance(Object @object) => @object != null && ManagedType != null && ManagedType.IsInstanceOfType(@object);
    }
}
