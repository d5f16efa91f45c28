// Stand-in for the java.lang exceptions that the Android host throws. They derive from System.Exception
// so that they can be thrown and caught in C#, as in Mono.Android (here Throwable is a plain peer class,
// so they do not derive from it).
namespace Java.Lang
{
    public partial class Exception : System.Exception
    {
        public Exception(string message)
            : base(message)
        {
        }

        public Exception(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public partial class RuntimeException : Exception
    {
        public RuntimeException(string message)
            : base(message)
        {
        }

        public RuntimeException(string message, System.Exception innerException)
            : base(message, innerException)
        {
        }
    }

    public partial class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException(string message)
            : base(message)
        {
        }
    }

    public partial class IllegalStateException : RuntimeException
    {
        public IllegalStateException(string message)
            : base(message)
        {
        }
    }

    public partial class NullPointerException : RuntimeException
    {
        public NullPointerException()
            : base("null")
        {
        }
    }

    public partial class ClassCastException : RuntimeException
    {
        public ClassCastException(string message)
            : base(message)
        {
        }
    }

    public partial class IndexOutOfBoundsException : RuntimeException
    {
        public IndexOutOfBoundsException(string message)
            : base(message)
        {
        }
    }
}
