/*
 * Steps through a LayoutItemsCollection by index so foreach can visit it, reading each item
 * through GetItem.
 */
using System.Collections.Generic;
using System.Collections;

namespace Infragistics.Win.Layout
{
    /// <summary>
    /// Used for foreach use.
    /// </summary>
    public class LayoutItemsEnumerator : IEnumerator
    {
        LayoutItemsCollection objects;
        int position = -1;

        public LayoutItemsEnumerator(LayoutItemsCollection objects)
        {
            this.objects = objects;
        }

        public bool MoveNext()
        {
            // Position starts at -1, so the first call moves to index 0; with a Count of 0 it
            // returns false at once.
            if (position < objects.Count - 1)
            {
                position++;
                return true;
            }
            else
            {
                return false;
            }
        }

        public void Reset()
        {
            position = -1;
        }

        /// <summary>
        /// Valid only after MoveNext has returned true.
        /// </summary>
        object IEnumerator.Current
        {
            get
            {
                return objects.GetItem(position);
            }
        }
    }
}
