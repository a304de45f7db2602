namespace Microsoft.Practices.ObjectBuilder2
{
    /// <summary>
    /// Delegate to implement the <see cref="IDynamicBuildPlanCreatorPolicy.CreatePlan"/> method as
    /// a lambda function.
    /// </summary>
    /// <param name="context">Current build context.</param>
    public delegate void DynamicBuildPlanMethod(IBuilderContext context);
}
