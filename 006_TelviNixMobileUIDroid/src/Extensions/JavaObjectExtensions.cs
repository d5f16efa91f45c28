namespace TelviNix.Mobile.UI.Droid.Extensions
{
    /// <summary>
    /// Carries a .NET object where Android expects a Java object, such as a view's Tag.
    /// </summary>
    public static class JavaObjectExtensions
    {
        public static Java.Lang.Object ToJavaObject<T>(this T value)
        {
            return new JavaHolder(value);
        }

        /// <summary>
        /// The .NET object that ToJavaObject wrapped, or null for any other Java object.
        /// </summary>
        public static object ToNetObject(this Java.Lang.Object value)
        {
            return (value as JavaHolder)?.Instance;
        }

        private class JavaHolder : Java.Lang.Object
        {
            public JavaHolder(object instance)
            {
                Instance = instance;
            }

            public object Instance { get; }
        }
    }
}
