namespace Telsarel.Dtm.Common.BusinessLogic
{
    using System.Diagnostics.CodeAnalysis;

    using Microsoft.Practices.Unity;

    /// <summary>
    /// Extensions for IUnityContainer
    /// </summary>
    public static class ContainerExtensions
    {
        /// <summary>
        /// Registers the instance if not yet registered.
        /// </summary>
        /// <typeparam name="TInterface">The type of the interface.</typeparam>
        /// <param name="container">The container.</param>
        /// <param name="instance">The instance.</param>
        /// <param name="lifetimeManager">The lifetime manager.</param>
        /// <returns>The IUnityContainer</returns>
        public static IUnityContainer RegisterInstanceIfNotYetRegistered<TInterface>(this IUnityContainer container, TInterface instance, LifetimeManager lifetimeManager)
        {
            // Registration is keyed on the interface type only, so any earlier registration for
            // TInterface wins and the given instance is ignored; this is what lets a derived
            // driver register its own instance before the base one.
            if (container.IsRegistered<TInterface>())
            {
                return container;
            }

            // The lifetime manager is only applied when this call actually registers; on an early
            // return it is left untouched.
            return container.RegisterInstance(instance, lifetimeManager);
        }

        /// <summary>
        /// Registers the type if not yet registered.
        /// </summary>
        /// <typeparam name="T">The type to register.</typeparam>
        /// <param name="container">The container.</param>
        /// <param name="lifetimeManager">The lifetime manager.</param>
        /// <param name="injectionMembers">The injection members.</param>
        /// <returns>The IUnityContainer</returns>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Original Unity Container is the same.")]
        public static IUnityContainer RegisterTypeIfNotYetRegistered<T>(this IUnityContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
        {
            // The check uses the default (unnamed) registration for T; named registrations of T do
            // not count as registered here.
            if (container.IsRegistered<T>())
            {
                return container;
            }

            return container.RegisterType<T>(lifetimeManager, injectionMembers);
        }

        /// <summary>
        /// Registers the type mapping if not yet registered.
        /// </summary>
        /// <typeparam name="TFrom">From type.</typeparam>
        /// <typeparam name="TTo">To type.</typeparam>
        /// <param name="container">The container.</param>
        /// <param name="lifetimeManager">The lifetime manager.</param>
        /// <param name="injectionMembers">The injection members.</param>
        /// <returns>The IUnityContainer</returns>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Original Unity Container is the same.")]
        public static IUnityContainer RegisterTypeIfNotYetRegistered<TFrom, TTo>(this IUnityContainer container, LifetimeManager lifetimeManager, params InjectionMember[] injectionMembers)
            where TTo : TFrom
        {
            // Keyed on TFrom, not TTo: if a derived driver already mapped TFrom to another type,
            // that mapping stays and TTo is never used.
            if (container.IsRegistered<TFrom>())
            {
                return container;
            }

            return container.RegisterType<TFrom, TTo>(lifetimeManager, injectionMembers);
        }

        /// <summary>
        /// Registers the type mapping if not yet registered.
        /// </summary>
        /// <typeparam name="TFrom">From type.</typeparam>
        /// <typeparam name="TTo">To type.</typeparam>
        /// <param name="container">The container.</param>
        /// <param name="injectionMembers">The injection members.</param>
        /// <returns>The IUnityContainer</returns>
        [SuppressMessage("Microsoft.Design", "CA1004:GenericMethodsShouldProvideTypeParameter", Justification = "Original Unity Container is the same.")]
        public static IUnityContainer RegisterTypeIfNotYetRegistered<TFrom, TTo>(this IUnityContainer container, params InjectionMember[] injectionMembers)
            where TTo : TFrom
        {
            // Same rule as the overload above, but with no lifetime manager; Unity then creates a
            // new TTo on every resolve.
            if (container.IsRegistered<TFrom>())
            {
                return container;
            }

            return container.RegisterType<TFrom, TTo>(injectionMembers);
        }
    }

}
