namespace Microsoft.Practices.ObjectBuilder2
{
    /// <summary>
    /// Policy that maps a requested build key to another one, for example from an interface to the
    /// type that is built.
    /// </summary>
    public interface IBuildKeyMappingPolicy : IBuilderPolicy
    {
        /// <summary>
        /// Map a build key based on the policy.
        /// </summary>
        /// <param name="buildKey">The current build key.</param>
        /// <param name="context">Context for the current build operation.</param>
        /// <returns>The mapped build key.</returns>
        NamedTypeBuildKey Map(NamedTypeBuildKey buildKey, IBuilderContext context);
    }
}
