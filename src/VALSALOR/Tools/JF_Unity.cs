using System;
using Unity;
using Unity.Lifetime;

namespace VALSALOR.Tools
{
    /// <summary>
    /// The process-wide Unity container that holds the application's shared instances
    /// (settings, data source, command line, title, ...), with named registration and lookup.
    /// </summary>
    public static class JF_Unity
    {
        private static readonly object Lock_Obj = new object();
        private static IUnityContainer UnityContainer_Obj;

        public static IUnityContainer GetUnityContainer()
        {
            lock (Lock_Obj)
            {
                if (UnityContainer_Obj == null)
                {
                    UnityContainer_Obj = new UnityContainer();
                }
                return UnityContainer_Obj;
            }
        }

        /// <summary>
        /// Registers the instance as the singleton of type t; a second call replaces it.
        /// </summary>
        public static void RegisterInstance<t>(IUnityContainer Container_p, t Instance_p)
        {
            RegisterInstance<t>(Container_p, null, Instance_p);
        }

        /// <summary>
        /// Registers the instance as the singleton of type t under the name (null: no name).
        /// </summary>
        public static void RegisterInstance<t>(IUnityContainer Container_p, string Name_p, t Instance_p)
        {
            Container_p.RegisterInstance(typeof(t), Name_p, Instance_p, new ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// Returns the instance registered for type t under the name (null: no name); throws
        /// ResolutionFailedException when none can be built.
        /// </summary>
        public static t Resolve<t>(IUnityContainer Container_p, string Name_p = null)
        {
            return (t)Container_p.Resolve(typeof(t), Name_p);
        }
    }
}
