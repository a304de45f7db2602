namespace Microsoft.Practices.ObjectBuilder2
{

    /// <summary>
    /// This interface is used to more transparently handle building and tearing down objects by
    /// giving them an opportunity to do work at the end of the build process or before tear down
    /// begins.
    /// </summary>
    public interface IBuilderAware
    {
        /// <summary>
        /// <para>Notification that an object has been built up. New objects may be returned which will
        /// replace the built up object being returned to the client.</para>
        /// <para>Objects are typically notified that they have been built up in "top down order". That
        /// is, objects see that they have been built up before their dependencies.</para>
        /// </summary>
        /// <param name="buildKey">The build key that the object is registered as</param>
        void OnBuiltUp(NamedTypeBuildKey buildKey);

        /// <summary>
        /// <para>Notification that an object is about to be torn down.</para>
        /// <para>The <see cref="IBuilderAware.OnBuiltUp"/> method is always called before the item is put into the
        /// container so that the configuration code may perform necessary initialization.
        /// Similarly, OnTearingDown is called when the item is removed from the container
        /// to allow reverse cleanup.</para>
        /// <para>Objects are typically called in "bottom up" order. That is, a given object
        /// sees that it is about to be torn down before its dependencies see it about to be torn down.</para>
        /// <para>Note that when a container tears down the internally registered singletons, it
        /// doesn't call OnTearingDown since they have never been given a chance to work with the items.
        /// Also, when a container is disposed, it does not pass a disposed event to the items that
        /// it contains, in order to prevent double clean up.</para>
        /// </summary>
        void OnTearingDown();
    }
}
