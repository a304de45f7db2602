/*
 * Provides the list of saved object filters, either from a given sequence or read from two folders
 * of XML files. In the folder mode the list is built on first access to FilterCollection and
 * cached: customer default filters come first, then a null entry, then ring-buffer filters. Each
 * loaded store gets its source path, its position and a display formatter for its group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using System.IO;

namespace VALSALOR.PlmJobManager.JobServer.ObjectFiltering
{
    public class StoredObjectFilterCollection
    {
        private readonly string customerDefaultDP;
        private readonly string customerDefaultFilemask;
        private readonly string ringbufferDP;
        private readonly string ringbufferFilemask;

        private List<ObjectFilterStore> objectFilterStoreList;

        /// <summary>
        /// Copies the sequence into a new list, and the folder fields stay null; FilterCollection
        /// then returns this list as it is.
        /// </summary>
        public StoredObjectFilterCollection(IEnumerable<ObjectFilterStore> objectFilterStoreCollection)
        {
            this.objectFilterStoreList = new List<ObjectFilterStore>(objectFilterStoreCollection);
        }

        /// <summary>
        /// Stores folder paths and file masks only; nothing is read until FilterCollection is first
        /// used.
        /// </summary>
        public StoredObjectFilterCollection(string customerDefaultDP, string customerDefaultFilemask, string ringbufferDP, string ringbufferFilemask)
        {
            this.customerDefaultDP = customerDefaultDP;
            this.customerDefaultFilemask = customerDefaultFilemask;
            this.ringbufferDP = ringbufferDP;
            this.ringbufferFilemask = ringbufferFilemask;
        }

        public List<ObjectFilterStore> FilterCollection
        {
            get { return GetFilterCollection(); }
        }

        private List<ObjectFilterStore> GetFilterCollection()
        {
            var returnList = default(List<ObjectFilterStore>);

            // Once built, the same list instance is returned on every call, so a caller that
            // changes it changes what later callers get.
            if (this.objectFilterStoreList != null)
            {
                returnList = this.objectFilterStoreList;
            }
            else
            {
                Func<ObjectFilterStore, string> formatCustomer = (filterStore_p) => filterStore_p.RestoredFromN;
                // The index is padded to two digits, so IndexNumber 3 shows as "Recent 03: "
                // followed by the Overview.
                Func<ObjectFilterStore, string> formatRingbuffer = (filterStore_p) => string.Format("Recent {0:00}: {1}", filterStore_p.IndexNumber, filterStore_p.Overview);

                this.objectFilterStoreList = new List<ObjectFilterStore>();

                this.objectFilterStoreList.AddRange(LoadFilterStores(customerDefaultDP, customerDefaultFilemask, toStringFormatFunc: formatCustomer));
                // A null entry marks the boundary between the two groups, so readers of the list
                // must handle null items.
                this.objectFilterStoreList.Add(null);
                this.objectFilterStoreList.AddRange(LoadFilterStores(ringbufferDP, ringbufferFilemask, toStringFormatFunc: formatRingbuffer));

                returnList = this.objectFilterStoreList;
            }

            return returnList;
        }

        /// <summary>
        /// Runs lazily, and AddRange enumerates it. Errors from Directory.GetFiles, such as a
        /// missing folder, are outside the try and reach the caller.
        /// </summary>
        private IEnumerable<ObjectFilterStore> LoadFilterStores(string path_DP_p, string filemask_p, Func<ObjectFilterStore, string> toStringFormatFunc = null)
        {
            // Counts only stores that load successfully, so with files a, b and c where b is
            // empty, a gets 0 and c gets 1.
            int indexNumber = 0;

            // Files are read in sorted full-path order, which sets both the list order and the
            // index numbers.
            foreach (var filterStore_DPNE in Directory.GetFiles(path_DP_p, filemask_p).OrderBy(filterStore_DPNE => filterStore_DPNE))
            {
                ObjectFilterStore loadedFilterStore = null;

                try
                {
                    var xmlFile = File.ReadAllText(filterStore_DPNE);
                    if (string.IsNullOrEmpty(xmlFile))
                        continue;

                    var objectFilterStore = JF_Tools.ObjectFromXml<ObjectFilterStore>(xmlFile);
                    if (objectFilterStore == null)
                        continue;

                    objectFilterStore.RestoredFromDPNE = filterStore_DPNE;
                    objectFilterStore.ToStringFormatFunc = toStringFormatFunc;
                    objectFilterStore.IndexNumber = indexNumber;
                    indexNumber++;

                    loadedFilterStore = objectFilterStore;
                }
                catch (Exception)
                {
                }

                // C# does not allow yield return inside a try block that has a catch clause, so
                // the result is passed out through loadedFilterStore.
                if (loadedFilterStore != null)
                    yield return loadedFilterStore;
            }
        }

    }
}
