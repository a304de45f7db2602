namespace Microsoft.Practices.ObjectBuilder2
{
    using System.Collections.Generic;

    /// <summary>
    /// Interface defining policy for selecting which methods are called
    /// while constructing a built up object.
    /// </summary>
    public interface IMethodSelectorPolicy : IBuilderPolicy
    {
        /// <summary>
        /// Select which methods to call.
        /// </summary>
        /// <param name="context">Current build context.</param>
        /// <param name="resolverPolicyDestination">
        /// List to store any dependency resolver policies that get calculated as part
        /// of the various operations.
        /// </param>
        /// <returns>Enumerable collection of selected methods.</returns>
        IEnumerable<SelectedMethod> SelectMethods(IBuilderContext context, 
            IPolicyList resolverPolicyDestination);
    }
}
