// Stand-in for the java.io classes the parts use: File, the ISerializable marker and the I/O exceptions.
using Android.Runtime;

namespace Java.IO
{
    public partial class File : Java.Lang.Object
    {
        public File(string pathname)
        {
            AbsolutePath = System.IO.Path.GetFullPath(pathname);
        }

        protected File(IntPtr javaReference, JniHandleOwnership transfer)
            : base(javaReference, transfer)
        {
        }

        public string AbsolutePath { get; }

        public override string ToString() => AbsolutePath;
    }

    /// <summary>
    /// Marks objects that can be written out and read back whole.
    /// </summary>
    public partial interface ISerializable
    {
    }

    public partial class IOException : Java.Lang.Exception
    {
        public IOException(string message)
            : base(message)
        {
        }
    }

    public partial class FileNotFoundException : IOException
    {
        public FileNotFoundException(string message)
            : base(message)
        {
        }
    }
}
