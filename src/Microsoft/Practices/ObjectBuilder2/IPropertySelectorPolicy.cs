namespace Microsoft.Practices.ObjectBuilder2
{
    using System.Collections.Generic;

    /// <summary>
    /// Defines policy for selecting properties used when building up an object.
    /// </summary>
    public interface IPropertySelectorPolicy : IBuilderPolicy
    {
        /// <summary>
        /// Select properties that need injection.
        /// </summary>
        /// <param name="context">Current build context.</param>
        /// <param name="resolverPolicyDestination">
        /// List to store any dependency resolver policies that get calculated as part
        /// of the various operations.
        /// </param>
        /// <returns>Enumerable list of properties.</returns>
        IEnumerable<SelectedProperty> SelectProperties(IBuilderContext context,
            IPolicyList resolverPolicyDestination);
    }
}
