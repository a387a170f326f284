using Unity; using Unity.Lifetime; using Unity.Injection;
using System.Diagnostics.CodeAnalysis;

namespace Telsarel.Dtm.Common.BusinessLogic
{
    /// <summary>
    /// This ContainerExtensions class is a workaround to provide a "RegisterIfNotYetRegistered"-Method. The RegisterInstance-Method of the interface
    /// is not able anymore to ignore double registration.
    /// </summary>
    public static class ContainerExtensions
    {
        /// <summary>
        /// This method registers the given instance only if it has not been registered before.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="instance">The instance.</param>
        /// <param name="lifetimeManager">the lifetime management behavior.</param>
        /// <typeparam name="TInterface">The type of the interface.</typeparam>
        /// <returns>Unity container</returns>
        public static IUnityContainer RegisterInstanceIfNotYetRegistered<TInterface>(this IUnityContainer container, TInterface instance, IInstanceLifetimeManager lifetimeManager)
        {
            // The check is by type only; an existing registration of TInterface, named or not,
            // leaves the container unchanged and the given instance is ignored.
            if(container.IsRegistered<TInterface>())
            {
                return container;
            }

            return container.RegisterInstance(instance, lifetimeManager);
        }

        /// <summary>
        /// This method registers the given instance only if it has not been registered before.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="lifetimeManager">the lifetime management behavior.</param>
        /// <param name="injectionMembers">The injection members.</param>
        /// <typeparam name="T">The type the is registered.</typeparam>
        /// <returns>Unity container</returns>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Original Unity Container is the same.")]
        public static IUnityContainer RegisterTypeIfNotYetRegistered<T>(this IUnityContainer container, ITypeLifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            // If T is already registered the given lifetime manager and injection members are
            // discarded, so the first registration wins.
            if(container.IsRegistered<T>())
            {
                return container;
            }

            return container.RegisterType<T>(lifetimeManager, injectionMembers);
        }

        /// <summary>
        /// This method registers the given instance only if it has not been registered before.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="lifetimeManager">the lifetime management behavior.</param>
        /// <param name="injectionMembers">The injection members.</param>
        /// <typeparam name="TFrom">The type the is registered from.</typeparam>
        /// <typeparam name="TTo">The type the is registered to.</typeparam>
        /// <returns>Unity container</returns>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Original Unity Container is the same.")]
        public static IUnityContainer RegisterTypeIfNotYetRegistered<TFrom, TTo>(this IUnityContainer container, ITypeLifetimeManager lifetimeManager, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            // Only TFrom is checked, so an earlier mapping of TFrom to another type is kept and
            // TTo is never registered.
            if(container.IsRegistered<TFrom>())
            {
                return container;
            }

            return container.RegisterType<TFrom, TTo>(lifetimeManager, injectionMembers);
        }

        /// <summary>
        /// This method registers the given instance only if it has not been registered before.
        /// </summary>
        /// <param name="container">The container.</param>
        /// <param name="injectionMembers">The injection members.</param>
        /// <typeparam name="TFrom">The type the is registered from.</typeparam>
        /// <typeparam name="TTo">The type the is registered to.</typeparam>
        /// <returns>Unity container</returns>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Original Unity Container is the same.")]
        public static IUnityContainer RegisterTypeIfNotYetRegistered<TFrom, TTo>(this IUnityContainer container, params InjectionMember[] injectionMembers) where TTo : TFrom
        {
            // Same first-wins rule as the overload above, using the container's default lifetime.
            if(container.IsRegistered<TFrom>())
            {
                return container;
            }

            return container.RegisterType<TFrom, TTo>(injectionMembers);
        }
    }
}
