using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

namespace TinyIoC
{
 /// <summary>  
 /// Indicates that the attributed constructor should be used to construct the type.  
 /// </summary>  
 [AttributeUsage(AttributeTargets.Constructor, Inherited = false, AllowMultiple = false)]
 public sealed class TinyIoCConstructorAttribute : Attribute
 {
  public TinyIoCConstructorAttribute()
  {
  }
 }

 /// <summary>
 /// Caches constructor and closed generic type lookups per type, so repeated resolutions skip
 /// reflection.
 /// </summary>
 public static class TinyIoCReflectionCache
 {
  private static readonly SafeDictionary<Type, ConstructorInfo[]> _UsableConstructors = new SafeDictionary<Type, ConstructorInfo[]>();
  private static readonly SafeDictionary<string, Type> _GenericTypes = new SafeDictionary<string, Type>();

  public static IEnumerable<ConstructorInfo> GetUsableConstructors(Type type)
  {
   ConstructorInfo[] ctors;

   if (!_UsableConstructors.TryGetValue(type, out ctors))
   {
    // Get constructors in reverse order based on the number of parameters  
    // i.e. be as "greedy" as possible so we satify as many dependencies as possible  
    var ordered = type.GetConstructors(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
     .Where(x => !x.IsPrivate) // exclude private and 'protected private' constructors
     .Where(x => !x.IsFamily)  // exclude protected (NB: protected == public or protected in F# :/ )
     .ToList();
    // If any usable constructor has TinyIoCConstructorAttribute, only those stay candidates;
    // otherwise every non-private, non-protected one does.
    var preferred = ordered.Where(x => x.GetCustomAttributes(typeof(TinyIoCConstructorAttribute), false).Any()).ToList();
    if (preferred.Any())
    {
     ordered = preferred;
    }

    // Most parameters first, so with (A) and (A, B) constructors, (A, B) is tried first.
    ctors = ordered.OrderByDescending(ctor => ctor.GetParameters().Length).ToArray();

    _UsableConstructors[type] = ctors;
   }

   return ctors;
  }

  internal static Type GetGenericImplementationType(Type typeToConstruct, Type requestedType)
  {
   // Keyed on both full names, so each open type gets one closed type per requested type.
   string cacheKey = typeToConstruct.FullName + ":" + requestedType.FullName;

   if (!_GenericTypes.TryGetValue(cacheKey, out var typeToCreate))
   {
    Type[] genericTypeArguments = null;

    // Throws when the requested type has no generic arguments to close the open type with.
    if (requestedType == null || !requestedType.IsGenericType || !(genericTypeArguments = requestedType.GetGenericArguments()).Any())
    {
     throw new TinyIoCResolutionException(typeToConstruct);
    }

    typeToCreate = typeToConstruct.MakeGenericType(genericTypeArguments);

    _GenericTypes[cacheKey] = typeToCreate;
   }

   return typeToCreate;
  }
 }
}
