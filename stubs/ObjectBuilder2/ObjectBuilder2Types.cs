// Stand-in: the base types of Unity 2/3's ObjectBuilder2 (Microsoft.Practices.ObjectBuilder2), which
// the interfaces of src/Microsoft/Practices/ObjectBuilder2 build on (Unity 5, the DI
// container the code uses, has no ObjectBuilder2). Nothing calls these types, so they carry no members;
// the interfaces are declared on them.
namespace Microsoft.Practices.ObjectBuilder2
{
    /// <summary>Marker of a build policy.</summary>
    public interface IBuilderPolicy
    {
    }

    /// <summary>The context of one build operation.</summary>
    public interface IBuilderContext
    {
    }

    /// <summary>A list of build policies.</summary>
    public interface IPolicyList
    {
    }

    /// <summary>A chain of build strategies.</summary>
    public interface IStrategyChain
    {
    }

    /// <summary>The plan that builds one object.</summary>
    public interface IBuildPlanPolicy : IBuilderPolicy
    {
    }

    /// <summary>The lifetime of a built object.</summary>
    public interface ILifetimePolicy : IBuilderPolicy
    {
    }

    /// <summary>A type with an optional name, the key of a build.</summary>
    public class NamedTypeBuildKey
    {
    }

    /// <summary>The constructor chosen for a build.</summary>
    public class SelectedConstructor
    {
    }

    /// <summary>A method chosen to be called during a build.</summary>
    public class SelectedMethod
    {
    }

    /// <summary>A property chosen to be set during a build.</summary>
    public class SelectedProperty
    {
    }
}
