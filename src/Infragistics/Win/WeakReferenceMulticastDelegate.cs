namespace Infragistics.Win
{
    using System;
    using System.Reflection;
    using System.Collections.Generic;

    /// <summary>
    /// Keeps subscribers only through WeakReference, so being subscribed does not keep a subscriber
    /// alive. All members lock on eventLock. Static-method handlers have no target, so they are
    /// never pruned and stay until removed.
    /// </summary>
    internal class WeakReferenceMulticastDelegate<EventArgsType> where EventArgsType : EventArgs
    {
        #region Private Members

        private int addCounter = 0;
        // Note: Since we're not tagging each event handler proxy with the type of delegate
        // that was "proxied", we are going to make the assumption that any single instance
        // of this class will only ever be utilized for a single type of delegate.
        private Type delegateType;
        private object eventLock = new object();
        private List<WeakReferenceProxyEventHandler> proxies = new List<WeakReferenceProxyEventHandler>();
        #endregion // Private Members

        #region Constructor

        public WeakReferenceMulticastDelegate(Type delegateType)
        {
            this.delegateType = delegateType;
        }
        #endregion // Constructor

        #region Methods

        #region AddHandler

        public void AddHandler(Delegate handler)
        {
            if (handler == null)
                return;

            // The runtime type must equal delegateType exactly; any other delegate type, even one
            // with the same signature, is ignored without error.
            if (handler.GetType() != this.delegateType)
                return;

            lock (this.eventLock)
            {
                // For a combined delegate, Target and Method give only its last entry, so only
                // that one is recorded. Adding the same handler twice makes two entries, and it
                // then runs twice per event.
                WeakReferenceProxyEventHandler proxy = new WeakReferenceProxyEventHandler(handler.Target, handler.Method);
                this.proxies.Add(proxy);

                // Every 50 adds - to maintain our list - go ahead and scan 
                if (++this.addCounter % 50 == 0)
                {
                    // Iterate the collection backwards because we're going to remove items for our
                    // collection if they are "dead".
                    for (int i = this.proxies.Count - 1; i >= 0; i--)
                    {
                        proxy = this.proxies[i];
                        if (proxy.IsInstanceMethod && proxy.Target == null)
                            this.proxies.RemoveAt(i);
                    }
                }
            }
        }
        #endregion // AddHandler

        #region Invoke
        public void Invoke(object sender, EventArgsType e)
        {
            // Handlers run while the lock is held. Monitor is reentrant, so a handler that adds or
            // removes on the same thread changes the list mid-loop; the loop walks a copy taken
            // before the first handler runs.
            lock (this.eventLock)
            {
                WeakReferenceProxyEventHandler[] snapshot = this.proxies.ToArray();
                for (int i = 0; i < snapshot.Length; i++)
                {
                    WeakReferenceProxyEventHandler proxy = snapshot[i];
                    // An exception from a handler, wrapped by DynamicInvoke in
                    // TargetInvocationException, leaves the loop, so later handlers do not run for
                    // this event.
                    if (proxy.OnEventFired(sender, e, this.delegateType) == false)
                    {
                        // Dead entries are dropped from the list here.
                        this.proxies.Remove(proxy);
                    }
                }
            }
        }
        #endregion // Invoke

        #region RemoveHandler
        public void RemoveHandler(Delegate handler)
        {
            if (handler == null)
                return;

            if (handler.GetType() != this.delegateType)
                return;

            lock (this.eventLock)
            {
                object target = handler.Target;
                MethodInfo method = handler.Method;
                // Only the first entry matching both target and method is removed; after that
                // found is false and later duplicates stay. Dead entries are pruned across the
                // whole list regardless.
                bool found = true;

                for (int i = 0; i < this.proxies.Count; i++)
                {
                    WeakReferenceProxyEventHandler proxy = this.proxies[i];
                    object proxyTarget = proxy.Target;

                    // If the target has been garbage collected,
                    // the handler can no longer be invoked, so remove it.
                    if (proxyTarget == null && proxy.IsInstanceMethod)
                    {
                        this.proxies.RemoveAt(i);
                        --i;
                    }
                    // If this target and method match, remove it.
                    else if (found && target == proxyTarget && method == proxy.Method)
                    {
                        this.proxies.RemoveAt(i);
                        --i;
                        found = false;
                    }
                }
            }
        }
        #endregion // RemoveHandler

        #endregion // Methods

        #region WeakReferenceProxyEventHandler Class
        
        private class WeakReferenceProxyEventHandler
        {
            private MethodInfo method;
            private WeakReference targetRef;

            public WeakReferenceProxyEventHandler(object target, MethodInfo method)
            {
                if (target != null)
                    this.targetRef = new WeakReference(target);
                this.method = method;
            }

            public bool OnEventFired(object sender, EventArgsType e, Type delegateType)
            {
                object target = null;
                if (this.IsInstanceMethod)
                {
                    // Held in a local so the target stays strongly reachable until the call ends
                    // and cannot be collected between the null check and the invoke.
                    target = this.Target;

                    // target is null and this is an instance method handler - the
                    // target has been collected
                    if (target == null)
                        return false;
                }

                // Create the delegate on the fly for just this event
                Delegate proxyDelegate = Delegate.CreateDelegate(delegateType, target, this.method);

                // Invoke the delegate
                proxyDelegate.DynamicInvoke(new object[] { sender, e });
                return true;
            }

            public bool IsInstanceMethod { get { return this.targetRef != null; } }

            public MethodInfo Method { get { return this.method; } }

            public object Target { get { return Utilities.GetWeakReferenceTarget(this.targetRef); } }
        }
        #endregion // WeakReferenceProxyEventHandler Class
    }
}
