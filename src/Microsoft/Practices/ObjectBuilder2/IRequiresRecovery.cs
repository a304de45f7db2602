namespace Microsoft.Practices.ObjectBuilder2
{
    /// <summary>
    /// Implemented by objects that must undo partial work after a build failure.
    /// </summary>
    public interface IRequiresRecovery
    {
        /// <summary>
        /// <para>
        /// Recovers the current instance from a build failure. This method is
        /// called when a failure occurs in object creation, after <see cref="BuilderStage.Initialization"/>
        /// but before <see cref="BuilderStage.PostInitialization"/>.
        /// </para>
        /// </summary>
        void Recover();
    }
}
