/*
 * Implements IIocContainer by forwarding every call to TinyIoCContainer.Current, TinyIoC's
 * process-wide default container. Every instance of this class therefore shares one set of
 * registrations. AsSingleton registrations build one object per container, and AsMultiInstance
 * registrations build one per resolve.
 */
using System;
using System.Collections.Generic;
using TinyIoC;

namespace TelviNix.Mobile
{
    public class IoCImplementation : IIocContainer
    {
        public T Resolve<T>() where T : class
        {
            return TinyIoCContainer.Current.Resolve<T>();
        }

        public T Resolve<T>(IDictionary<string, object> namedParameters) where T : class
        {
            // FromIDictionary turns the dictionary into TinyIoC overloads, whose keys are matched
            // to constructor parameter names when an object is built.
            return TinyIoCContainer.Current.Resolve<T>(NamedParameterOverloads.FromIDictionary(namedParameters));
        }

        public void RegisterAsMultiInstance<TInterface, TConcrete>()
            where TInterface : class
            where TConcrete : class, TInterface
        {
            TinyIoCContainer.Current.Register<TInterface, TConcrete>().AsMultiInstance();
        }

        public void RegisterAsMultiInstance<TConcrete>() where TConcrete : class
        {
            TinyIoCContainer.Current.Register<TConcrete>().AsMultiInstance();
        }

        public void Register<T>(T instance) where T : class
        {
            // Hands the object to TinyIoC's instance registration for T. RegisterAsSingleton(T
            // instance) below uses a factory instead.
            TinyIoCContainer.Current.Register(instance);
        }

        public void RegisterAsSingleton<TInterface, TConcrete>()
            where TInterface : class
            where TConcrete : class, TInterface
        {
            TinyIoCContainer.Current.Register<TInterface, TConcrete>().AsSingleton();
        }

        public void RegisterAsSingleton<TConcrete>() where TConcrete : class
        {
            TinyIoCContainer.Current.Register<TConcrete>().AsSingleton();
        }

        public void RegisterMultiple<TInterface>(IEnumerable<Type> implementationTypes) where TInterface : class
        {
            TinyIoCContainer.Current.RegisterMultiple<TInterface>(implementationTypes);
        }

        /// <summary>
        /// Registers a factory that always returns the given instance, so
        /// every resolve returns that object.
        /// </summary>
        public void RegisterAsSingleton<T>(T instance) where T : class
        {
            // Both lambda arguments, the container and the named-parameter overloads, are ignored,
            // so parameters passed to Resolve do not change the object returned.
            TinyIoCContainer.Current.Register(
                (c, o) => {
                    return instance;
                });
        }
    }
}
