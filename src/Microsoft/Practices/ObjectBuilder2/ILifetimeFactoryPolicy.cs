namespace Microsoft.Practices.ObjectBuilder2
{
    using System;

    /// <summary>
    /// Defines a factory for creating <see cref="ILifetimePolicy"/> instances for registration.
    /// </summary>
    public interface ILifetimeFactoryPolicy : IBuilderPolicy
    {
        /// <summary>
        /// Creates a lifetime policy to be registered for a type mapping.
        /// </summary>
        /// <returns></returns>
        ILifetimePolicy CreateLifetimePolicy();

        /// <summary>
        /// Returns the type of the <see cref="ILifetimePolicy"/> created by this factory.
        /// </summary>
        Type LifetimeType { get; }
    }
}
