/*
 * Lists an assembly's types without letting load failures escape. A missing file or an unsupported
 * assembly gives an empty array.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;

namespace TinyIoC
{
    public static class AssemblyExtensions
    {
        public static Type[] SafeGetTypes(this Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (FileNotFoundException)
            {
                return [];
            }
            catch (NotSupportedException)
            {
                return [];
            }
            catch (ReflectionTypeLoadException ex)
            {
                // Types holds null for each type that failed to load, so only the loaded types are
                // returned.
                return ex.Types.Where(t => t != null).ToArray()!;
            }
        }
    }
}
