namespace Microsoft.Practices.ObjectBuilder2
{
    /// <summary>
    /// Base interface for all dependency resolver policies. It resolves a dependency
    /// represented by an instance of <see cref="DependencyResolutionAttribute"/>.
    /// </summary>
    /// <remarks>
    /// A resolver is stored at most once per container (either in the context
    /// as a transient or attached to a <see cref="IPolicyList"/> in a container).
    /// </remarks>
    public interface IDependencyResolverPolicy : IBuilderPolicy
    {
        /// <summary>
        /// <para>Resolve the dependency for the given container.</para>
        /// <para>Resolves a dependency that is associated with an instance
        /// of <see cref="DependencyResolutionAttribute"/> into an actual
        /// object instance.</para>
        /// </summary>
        /// <param name="context">
        /// The current build context.
        /// </param>
        /// <returns>
        /// The resolved object.
        /// </returns>
        object Resolve(IBuilderContext context);
    }
}
