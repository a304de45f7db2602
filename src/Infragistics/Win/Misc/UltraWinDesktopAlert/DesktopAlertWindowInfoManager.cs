/*
 * Tracks the alert windows registered for one desktop alert component, so they can be looked up by
 * key, closed singly or all together, and dropped when their window info is disposed. Registering
 * adds the info to an ArrayList and subscribes to its disposed event, whose handler removes the
 * entry. Both changes mark a typed snapshot list dirty, so OpenWindowsList rebuilds it on its next
 * read. Closing goes through each info's BeforeCloseHelper, and a single entry leaves the list
 * only when its info raises the disposed event.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.Misc.UltraWinDesktopAlert
{
    internal class DesktopAlertWindowInfoManager
    {
        private UltraDesktopAlert desktopAlert;
        /// <summary>
        /// Created on first use by WindowInfoList, and set back to null by Dispose.
        /// </summary>
        private ArrayList windowInfoList;
        /// <summary>
        /// Set whenever windowInfoList gains or loses an entry, which tells OpenWindowsList that
        /// its copy is stale.
        /// </summary>
        private bool dirtyWindowInfoList;
        private List<UltraDesktopAlertWindowInfo> openWindowsList;

        internal DesktopAlertWindowInfoManager(UltraDesktopAlert desktopAlert)
        {
            this.desktopAlert = desktopAlert;
        }

        internal ArrayList WindowInfoList
        {
            get
            {
                if (windowInfoList == null)
                    windowInfoList = new ArrayList(5);
                return windowInfoList;
            }
        }

        /// <summary>
        /// Reads the field rather than the property, so the check never allocates the list.
        /// </summary>
        internal bool HasOpenWindows
        {
            get { return windowInfoList != null && windowInfoList.Count > 0; }
        }

        internal List<UltraDesktopAlertWindowInfo> OpenWindowsList
        {
            get
            {
                if (openWindowsList == null)
                    openWindowsList = new List<UltraDesktopAlertWindowInfo>(5);

                // The same list instance is cleared and refilled. A reference held from an earlier
                // read therefore changes on the first read after a registration or removal.
                if (dirtyWindowInfoList)
                {
                    openWindowsList.Clear();
                    if (HasOpenWindows)
                    {
                        foreach (UltraDesktopAlertWindowInfo info in WindowInfoList)
                            openWindowsList.Add(info);
                    }
                    dirtyWindowInfoList = false;
                }

                return openWindowsList;
            }
        }

        /// <summary>
        /// Keys match case-insensitively, and the first match in registration order wins. A null or
        /// empty key matches nothing, and infos without a key are never returned.
        /// </summary>
        public UltraDesktopAlertWindowInfo this[string key]
        {
            get
            {
                if (string.IsNullOrEmpty(key))
                    return null;

                ArrayList list = WindowInfoList;
                for (int i = 0; i < list.Count; i++)
                {
                    UltraDesktopAlertWindowInfo info = list[i] as UltraDesktopAlertWindowInfo;
                    if (info == null)
                        continue;

                    string infoKey = info.Key;
                    if (!string.IsNullOrEmpty(infoKey) && string.Compare(key, infoKey, true) == 0)
                        return info;
                }

                return null;
            }
        }

        /// <summary>
        /// Returns false for a null or already registered info, and throws while the component is
        /// initializing.
        /// </summary>
        public bool Register(UltraDesktopAlertWindowInfo windowInfo)
        {
            if (windowInfo == null)
                return false;

            if (desktopAlert.IsInitializing)
                throw new Exception(Infragistics.Shared.SR.GetString("UltraDesktopAlert_Exception_CannotShowWindowWhenInitializing"));

            if (Exists(windowInfo))
                return false;

            AddRemoveWindowInfoList(windowInfo, false);
            // The handler removes the info once it is disposed. This is the only path that drops a
            // single entry.
            windowInfo.WindowInfoDisposed += new DesktopAlertWindowInfoDisposedHandler(OnWindowInfoDisposed);
            return true;
        }

        /// <summary>
        /// Asks each live window to close with reason Disposed, then discards the whole list
        /// regardless of which entries were removed by their own disposal.
        /// </summary>
        public void Dispose()
        {
            if (windowInfoList == null)
                return;

            // Iterates an array copy, so removals from the list during the loop do not disturb
            // enumeration.
            UltraDesktopAlertWindowInfo[] infos = WindowInfoList.ToArray(typeof(UltraDesktopAlertWindowInfo)) as UltraDesktopAlertWindowInfo[];
            foreach (UltraDesktopAlertWindowInfo info in infos)
            {
                if (info != null && !info.Disposed)
                    info.BeforeCloseHelper(DesktopAlertCloseReason.Disposed);
            }

            if (windowInfoList != null)
            {
                windowInfoList.Clear();
                windowInfoList = null;
            }
        }

        /// <summary>
        /// A reference membership check that returns false before anything is registered, without
        /// creating the list.
        /// </summary>
        public bool Exists(UltraDesktopAlertWindowInfo windowInfo)
        {
            if (windowInfo == null || windowInfoList == null)
                return false;

            return windowInfoList.Contains(windowInfo);
        }

        public bool Exists(string key)
        {
            return this[key] != null;
        }

        /// <summary>
        /// Returns false when no window has the key or when the close did not remove it.
        /// </summary>
        public bool Close(string key)
        {
            UltraDesktopAlertWindowInfo info = this[key];
            return info != null && Close(info);
        }

        public bool Close(UltraDesktopAlertWindowInfo windowInfo)
        {
            if (windowInfo == null)
                return false;

            // Returns true if the window is no longer registered after the close request; false
            // when the close did not complete, for example when it was cancelled.
            windowInfo.BeforeCloseHelper(DesktopAlertCloseReason.Programmatic);
            return !Exists(windowInfo);
        }

        public void CloseAll()
        {
            // Unlike Dispose, this keeps the list itself, and entries leave only as their infos
            // are disposed.
            UltraDesktopAlertWindowInfo[] infos = WindowInfoList.ToArray(typeof(UltraDesktopAlertWindowInfo)) as UltraDesktopAlertWindowInfo[];
            foreach (UltraDesktopAlertWindowInfo info in infos)
            {
                if (info != null && !info.Disposed)
                    info.BeforeCloseHelper(DesktopAlertCloseReason.Programmatic);
            }
        }

        /// <summary>
        /// A null or empty key may be used any number of times. A non-empty key already registered,
        /// compared case-insensitively, throws.
        /// </summary>
        internal void VerifyKeyDoesNotExist(string key)
        {
            if (!string.IsNullOrEmpty(key) && Exists(key))
                throw new Exception(Infragistics.Shared.SR.GetString("UltraDesktopAlertWindowInfo_Exception_DuplicateKey", new object[] { key }));
        }

        /// <summary>
        /// A removal marks the list dirty only when something was actually removed. An addition
        /// always marks it dirty and does not check for duplicates, which Register guards against
        /// with Exists.
        /// </summary>
        private void AddRemoveWindowInfoList(UltraDesktopAlertWindowInfo windowInfo, bool remove)
        {
            ArrayList list = WindowInfoList;
            if (remove)
            {
                if (list.Contains(windowInfo))
                {
                    list.Remove(windowInfo);
                    dirtyWindowInfoList = true;
                }
            }
            else
            {
                list.Add(windowInfo);
                dirtyWindowInfoList = true;
            }
        }

        private void OnWindowInfoDisposed(UltraDesktopAlertWindowInfo windowInfo)
        {
            AddRemoveWindowInfoList(windowInfo, true);
        }
    }
}
