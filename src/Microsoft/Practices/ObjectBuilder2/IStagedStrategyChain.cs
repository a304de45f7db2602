namespace Microsoft.Practices.ObjectBuilder2
{
    /// <summary>
    /// Interface for a strategy that produces a chain based on the current.
    /// build stage.
    /// </summary>
    public interface IStagedStrategyChain
    {
        /// <summary>
        /// Create a new strategy chain configured for the current build
        /// stage.
        /// </summary>
        /// <returns>A ready to use strategy chain</returns>
        IStrategyChain MakeStrategyChain();
    }
}
