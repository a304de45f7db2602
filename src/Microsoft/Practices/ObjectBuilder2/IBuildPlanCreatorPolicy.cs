/*
 * Policy that creates a build plan for a context and build key.
 */
namespace Microsoft.Practices.ObjectBuilder2
{
    public interface IBuildPlanCreatorPolicy : IBuilderPolicy
    {
        IBuildPlanPolicy CreatePlan(IBuilderContext context, NamedTypeBuildKey buildKey);
    }
}
