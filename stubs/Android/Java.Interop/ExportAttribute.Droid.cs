// Stand-in for Java.Interop.ExportAttribute (Mono.Android.Export): marks a managed method that Java
// code calls by name. The host has no Java side; the attribute marks the method as such.
namespace Java.Interop
{
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Constructor, AllowMultiple = false)]
    public sealed partial class ExportAttribute : Attribute
    {
        public ExportAttribute()
        {
        }

        public ExportAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; }
    }
}
