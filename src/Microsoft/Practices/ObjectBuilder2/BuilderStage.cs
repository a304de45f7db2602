namespace Microsoft.Practices.ObjectBuilder2
{
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// Defines the build stages.
    /// </summary>
    public enum BuilderStage
    {
        /// <summary>
        /// The first build stage, before the object has been created.
        /// </summary>
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", Justification = "Backwards compatibility")]
        PreCreation,

        /// <summary>
        /// The second build stage, during actual object creation.
        /// </summary>
        Creation,

        /// <summary>
        /// The third build stage, after the object has been created, generally used to set its public properties.
        /// </summary>
        Initialization,

        /// <summary>
        /// The final build stage, after the object has been created and initialized.
        /// </summary>
        PostInitialization
    }
}
