// Stand-in: the base types of Unity 2/3's ObjectBuilder2 (Microsoft.Practices.ObjectBuilder2), which
// the interfaces copied into 001_Infragistics/src/Microsoft/Practices/ObjectBuilder2 build on. That old
// Unity is not served by NuGet here (only Unity 5, which has no ObjectBuilder2). Nothing in the tree
// calls these types, so they carry no members; they only let the copied interfaces compile.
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
