/*
 * Implements IIocContainer by passing each call to TinyIoC's static Current container, so every
 * instance of this class shares one set of registrations. Multi-instance registrations yield a new
 * object per Resolve, singleton registrations yield one shared object, and Register(instance)
 * hands back the given object.
 */
using System;
using System.Collections.Generic;

namespace TelviNix.Mobile
{
    public class IoCImplementation : IIocContainer
    {
        public T Resolve<T>() where T: class
        {
            return TinyIoC.TinyIoCContainer.Current.Resolve<T>();
        }

        public T Resolve<T>(IDictionary<string, object> namedParameters) where T: class
        {
            // The dictionary is converted into TinyIoC named overloads, so its keys are matched by
            // name to the parameters of the resolved type's constructor.
            return TinyIoC.TinyIoCContainer.Current.Resolve<T>(TinyIoC.NamedParameterOverloads.FromIDictionary(namedParameters));
        }

        public void RegisterAsMultiInstance<TInterface, TConcrete>() where TInterface : class where TConcrete : class, TInterface
        {
            TinyIoC.TinyIoCContainer.Current.Register<TInterface, TConcrete>().AsMultiInstance();
        }

        public void RegisterAsMultiInstance<TConcrete>() where TConcrete : class
        {
            TinyIoC.TinyIoCContainer.Current.Register<TConcrete>().AsMultiInstance();
        }

        public void Register<T>(T instance) where T : class
        {
            TinyIoC.TinyIoCContainer.Current.Register<T>(instance);
        }

        public void RegisterAsSingleton<TInterface, TConcrete>() where TInterface : class where TConcrete : class, TInterface
        {
            TinyIoC.TinyIoCContainer.Current.Register<TInterface, TConcrete>().AsSingleton();
        }

        public void RegisterAsSingleton<TConcrete>() where TConcrete : class
        {
            TinyIoC.TinyIoCContainer.Current.Register<TConcrete>().AsSingleton();
        }

        /// <summary>
        /// Registers several implementation types under one interface in a single call.
        /// </summary>
        public void RegisterMultiple<TInterface>(IEnumerable<Type> implementationTypes) where TInterface : class
        {
            TinyIoC.TinyIoCContainer.Current.RegisterMultiple<TInterface>(implementationTypes);
        }
    }
}
