namespace Microsoft.Practices.ObjectBuilder2
{
    /// <summary>
    /// Policy that allows you to select a constructor based on buildup context.
    /// </summary>
    public interface IConstructorSelectorPolicy : IBuilderPolicy
    {
        /// <summary>
        /// Select the constructor for building the current object.
        /// </summary>
        /// <param name="context">Context of the build operation.</param>
        /// <param name="resolverPolicyDestination">
        /// The policy list to add any generated resolver policies to.
        /// </param>
        /// <returns></returns>
        SelectedConstructor SelectConstructor(IBuilderContext context, 
            IPolicyList resolverPolicyDestination);
    }
}
