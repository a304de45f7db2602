using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Read-only collection of <see cref="ValidationResult"/> instances.
    /// </summary>
    public class ValidationResultsCollection : System.Collections.ReadOnlyCollectionBase
    {
        #region Nested Type : ValidationResultsEnumerator

        /// <summary>
        /// Collection enumerator.
        /// </summary>
        public class ValidationResultsEnumerator : IEnumerator
        {
            private ValidationResultsCollection collection;
            /// <summary>
            /// Starts before the first item; Current returns null until MoveNext has succeeded
            /// once.
            /// </summary>
            private int position = -1;


            public ValidationResultsEnumerator(ValidationResultsCollection collection)
            {
                this.collection = collection;
            }

            bool IEnumerator.MoveNext()
            {
                // Uses the collection's Count, which is 0 for a non-modifiable collection, so such
                // a collection enumerates nothing.
                if (position < collection.Count - 1)
                {
                    position ++;
                    return true;
                }

                return false;
            }

            void IEnumerator.Reset()
            {
                position = -1;
            }
            object IEnumerator.Current
            {
                get
                {
                    if (position < 0)
                        return null;
                    else
                        return collection[position];
                }
            }

        }

        #endregion // ValidationResultsEnumerator

        #region Private Members

        private List<ValidationResult> list;

        #endregion // Private Members 

        #region Constructor

        /// <summary>
        /// The parameterless constructor creates a collection that accepts Add.
        /// </summary>
        internal ValidationResultsCollection() : this( true )
        {
        }

        private bool allowModification = true;

        // When false, this is used for a ReadOnly purpose only and cannot be 
        // changed. Since changes will always be made to the other collection,
        // this collection is not updated. The real collection cannot be 
        // reached because it is internal and we want to expose the object model.
        // For now, we have modes so that our internal classes can put this
        // collection directly inside another collection with a private constructor.
        //
        internal ValidationResultsCollection( bool allowModification )
        {
            this.allowModification = allowModification;
        }

        /// <summary>
        /// The backing list is created on first access; reading Count creates it too.
        /// </summary>
        private List<ValidationResult> List
        {
            get
            {
                if (this.list == null) this.list = new List<ValidationResult>();
                return this.list;
            }
        }
        #endregion   // Constructor

        #region Base Class Overrides

        public override int Count
        {
            get
            {
                // Reports 0 whenever modification is off, whatever the list holds.
                return this.allowModification ? this.List.Count : 0;
            }
        }

        #endregion // Base Class Overrides

        #region Indexer
        /// <summary>
        /// Returns the item at the specified index.
        /// </summary>
        public ValidationResult this [int index]
        {
            get
            {
                // Reads the field directly, so indexing a collection whose list was never created
                // throws instead of allocating the list.
                if (list == null)
                    throw new IndexOutOfRangeException();
                return list[index];
            }
        }

        #endregion // Indexer

        #region Public Methods

        internal void Add(ValidationResult validationResult)
        {
            // Only Add is guarded; Remove and Clear do not check this flag.
            if ( !this.allowModification )
                throw new InvalidOperationException("Cannot modify collection.");

            this.List.Add(validationResult);
        }

        internal void Remove(ValidationResult validationResult)
        {
            this.List.Remove(validationResult);
        }

        internal void Clear()
        {
            List.Clear();
        }
        #endregion //Public Methods

}
}
