// Stand-in for TinyIoC: a small container. Registered instances and types are resolved by their
// registered type; a concrete class that is not registered is built through its longest
// constructor whose parameters all resolve.
using System;
using System.Collections.Generic;
using System.Linq;

namespace TinyIoC
{
    /// <summary>
    /// Only instance and type registration and Resolve are offered; the library's TinyIoCContainer
    /// also has Current, named registrations, CanResolve, TryResolve and AutoRegister, none of
    /// which exist in this stub.
    /// </summary>
    public sealed class TinyIoCContainer
    {
        private readonly Dictionary<Type, Func<object>> _factories = new Dictionary<Type, Func<object>>();

        /// <summary>Lets a type registration be kept as one shared instance or built on every resolve.</summary>
        public sealed class RegisterOptions
        {
            private readonly TinyIoCContainer _container;
            private readonly Type _registerType;
            private readonly Type _implementationType;

            internal RegisterOptions(TinyIoCContainer container, Type registerType, Type implementationType)
            {
                _container = container;
                _registerType = registerType;
                _implementationType = implementationType;
            }

            // An instance registration (no implementation type) stays the one instance.
            public RegisterOptions AsSingleton()
            {
                if (_implementationType != null)
                {
                    _container.RegisterFactory(_registerType, _implementationType, true);
                }
                return this;
            }

            public RegisterOptions AsMultiInstance()
            {
                if (_implementationType != null)
                {
                    _container.RegisterFactory(_registerType, _implementationType, false);
                }
                return this;
            }
        }

        public RegisterOptions Register<RegisterType>(RegisterType instance)
            where RegisterType : class
        {
            return RegisterInstance(typeof(RegisterType), instance);
        }

        public RegisterOptions Register<RegisterType, RegisterImplementation>(RegisterImplementation instance)
            where RegisterType : class
            where RegisterImplementation : class, RegisterType
        {
            return RegisterInstance(typeof(RegisterType), instance);
        }

        /// <summary>An interface or abstract type gets one shared instance; a class gets a new one each time.</summary>
        public RegisterOptions Register<RegisterType, RegisterImplementation>()
            where RegisterType : class
            where RegisterImplementation : class, RegisterType
        {
            var type = typeof(RegisterType);
            return RegisterFactory(type, typeof(RegisterImplementation), type.IsInterface || type.IsAbstract);
        }

        public RegisterOptions Register<RegisterType>()
            where RegisterType : class
        {
            return RegisterFactory(typeof(RegisterType), typeof(RegisterType), false);
        }

        public ResolveType Resolve<ResolveType>()
            where ResolveType : class
        {
            return (ResolveType)Resolve(typeof(ResolveType));
        }

        public object Resolve(Type resolveType)
        {
            Func<object> factory;
            lock (_factories)
            {
                _factories.TryGetValue(resolveType, out factory);
            }
            return factory != null ? factory() : Construct(resolveType);
        }

        private RegisterOptions RegisterInstance(Type registerType, object instance)
        {
            lock (_factories)
            {
                _factories[registerType] = () => instance;
            }
            return new RegisterOptions(this, registerType, null);
        }

        private RegisterOptions RegisterFactory(Type registerType, Type implementationType, bool singleton)
        {
            Func<object> factory = () => Construct(implementationType);
            if (singleton)
            {
                var shared = new Lazy<object>(factory);
                factory = () => shared.Value;
            }
            lock (_factories)
            {
                _factories[registerType] = factory;
            }
            return new RegisterOptions(this, registerType, implementationType);
        }

        private object Construct(Type type)
        {
            if (type.IsAbstract || type.IsInterface || type.IsPrimitive || type == typeof(string))
            {
                throw new TinyIoCResolutionException(type);
            }
            Exception failure = null;
            foreach (var constructor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                object[] arguments;
                try
                {
                    arguments = constructor.GetParameters().Select(p => Resolve(p.ParameterType)).ToArray();
                }
                catch (TinyIoCResolutionException e)
                {
                    failure = e;
                    continue;
                }
                return constructor.Invoke(arguments);
            }
            throw new TinyIoCResolutionException(type, failure);
        }
    }

    public class TinyIoCResolutionException : Exception
    {
        public TinyIoCResolutionException(Type type, Exception innerException = null)
            : base($"Unable to resolve type: {type.FullName}", innerException)
        {
        }
    }
}
