using System;
using System.ComponentModel;
using Infragistics.Shared;
using System.Collections.Generic;

namespace Infragistics.Win.AppStyling.Runtime
{
	/// <summary>
	/// Represents a collection of style set objects.
	/// </summary>
	[TypeConverter(typeof(ExpandableCollectionConverter))]
	public class StyleSetSettingsCollection : KeyedSubObjectsCollectionBase
	{
		#region Member Variables

        /// <summary>
        /// Library whose raw data this collection mirrors; wrapper index i matches raw style set
        /// index i.
        /// </summary>
        private ApplicationStyleLibrary appStyle;

		#endregion Member variables

        #region Constructor

        /// <summary>
        /// Created empty; the owner calls Initialize to fill it from the raw data.
        /// </summary>
        internal StyleSetSettingsCollection(ApplicationStyleLibrary appStyle)
        {
            this.appStyle = appStyle;
        }

		#endregion Constructor

        #region Base Class Overrides

        #region AllowEmptyKeys
        /// <summary>
        /// When true null or zero length keys are permitted, otherwise a <see cref="System.ArgumentException"/> is thrown. Defaults to false.
        /// </summary>
        public override Boolean AllowEmptyKeys { get { return false; } }
        #endregion AllowEmptyKeys

        #region InitialCapacity
        /// <summary>
        /// Returns the initial hash table capacity.
        /// </summary>
        protected override int InitialCapacity
        {
            // Initial capacity for the hash table only; the collection still grows past three.
            get { return 3; }
        }
        #endregion InitialCapacity

        #region IsReadOnly
        /// <summary>
        /// Indicates if the collection is read only.
        /// </summary>
        public override Boolean IsReadOnly { get { return false; } }
        #endregion IsReadOnly

        #region ToString
        /// <summary>
        /// Returns the string representation of the instance.
        /// </summary>
        public override String ToString() { return SR.GetString("CollectionCount", this.Count); }
        #endregion ToString

        #endregion Base Class Overrides

        #region Properties

        #region Indexer
		/// <summary>
		/// Indexer.
		/// </summary>
		/// <param name="index">The ordinal position of the item to return.</param>
		/// <returns>An StyleSetInfo.</returns>
        public StyleSetSettings this[Int32 index]
        {
            // An out-of-range index is handled by the base GetItem; the cast gives null for any
            // other type.
            get { return this.GetItem(index) as StyleSetSettings; }
        }



		/// <summary>
		/// Indexer.
		/// </summary>
		/// <param name="name">The name of the item to return.</param>
		/// <returns>A <see cref="StyleSetInfo"/>, or null if the key was not found.</returns>
        public StyleSetSettings this[String name]
        {
            // Returns null when the name is not found.
            get { return this.GetItem(name) as StyleSetSettings; }
        }
        #endregion Indexer

        #endregion Properties

        #region Methods

        #region Add
		/// <summary>
		/// Adds a <see cref="StyleSetSettings"/> with the specified name and returns an instance.
		/// </summary>
		/// <param name="name">The name of the <see cref="StyleSetSettings"/>.</param>
		/// <returns></returns>
		/// <exception cref="ArgumentNullException">
		///		<para>
		///			<paramref name="name"/> is null.
		///		</para>
		///	</exception>
		/// <exception cref="ArgumentException">
		///		<para>
		///			<paramref name="name"/> is an empty string.
		///		-or-
		///     <paramref name="name"/> is already a key that exists in the collection.
		///		</para>
		///	</exception>
		public StyleSetSettings Add(String name)
		{
            // The key is validated before the raw data is changed, so a duplicate or empty name
            // throws without leaving a raw style set with no wrapper.
            this.ValidateKeyDoesNotExist(name);
            // The raw set is appended, and then its wrapper is appended, which keeps both lists in
            // the same order.
            Int32 index = this.Add(this.appStyle.Info.AddStyleSet(name));

			// Returns the wrapper at the index where it was added.
			return this[index];
		}

        /// <summary>
        /// Wraps the raw style set and appends it only to the wrapper list; the caller must already
        /// have added it to the raw data.
        /// </summary>
        private int Add(StyleSetInfo styleSet)
        {
            StyleSetSettings style = new StyleSetSettings(appStyle, styleSet);

            // Returns the index of the new item in the list.
            return this.Add(style);
        }
        #endregion Add

        #region Add

        private Int32 Add( StyleSetSettings settings )
        {
            // Appends to the list only; the raw data is not touched.
            return this.List.Add( settings );
        }

        #endregion Add

        #region Clear
		/// <summary>
		/// Clears the collection.
		/// </summary>
		/// <exception cref="NotSupportedException">
		///		<para>
		///			The collection is read only.
		///		</para>
		///	</exception>
		public void Clear()
        {
            // Removing from the end keeps the remaining indexes valid, and each removal also
            // removes the raw set and disposes its wrapper.
            for (Int32 i = this.Count - 1; 0 <= i; i--)
				this.RemoveAt(i);
        }

        #endregion Clear
	
        #region Flush
        internal void Flush()
        {
            // Writes pending edits of every style set into the raw data; Save calls this first.
            for (int i = 0; i < this.Count; i++)
                this[i].Flush();
        }

        #endregion Flush

        #region GetStyleSet
		/// <summary>
		/// Retrieves the <see cref="StyleSetSettings"/> with the specified name and optionally creates it if it does not exist.
		/// </summary>
		/// <param name="name"></param>
		/// <param name="createIfNull"></param>
		/// <returns></returns>
		public StyleSetSettings GetStyleSet(String name, Boolean createIfNull)
        {
            // A missing name gives a negative index.
            Int32 index = this.IndexOf(name);
            StyleSetSettings styleSetSettings;

            // With createIfNull, Add validates the name, so a null or empty name throws instead of
            // returning null.
            if (index >= 0)
                styleSetSettings = this[index];
            else if (createIfNull)
				styleSetSettings = this.Add(name);
            else
				styleSetSettings = null;

            return styleSetSettings;
        }

        #endregion GetStyleSet

        #region Remove
        /// <summary>
        /// Removes the <see cref="StyleSetSettings"/> with the specified <paramref name="name"/> from the collection.
        /// </summary>
        /// <param name="name">The name of the <see cref="StyleSetInfo"/> whose value is to be removed.</param>
        /// <exception cref="NotSupportedException">
        ///		<para>
        ///			The collection is read only.
        ///		</para>
        /// </exception>
        public void Remove(String name)
        {
            // An unknown name gives a negative index, and RemoveAt does not reject negative values
            // itself.
            this.RemoveAt(this.IndexOf(name));
        }
        /// <summary>
        /// Removes the specified <paramref name="settings"/> from the collection.
        /// </summary>
        /// <param name="settings">The <see cref="StyleSetInfo"/> to remove.</param>
        /// <exception cref="NotSupportedException">
        ///		<para>
        ///			The collection is read only.
        ///		</para>
        /// </exception>
        public void Remove(StyleSetSettings settings)
        {
            // Matches on key alone, so any wrapper with the same key is removed.
            this.Remove(settings.Key);
        }
        #endregion Remove

        #region RemoveAt
		/// <summary>
		/// Removes the item at the specified index.
		/// </summary>
		/// <param name="index">Index of the item.</param>
		/// <exception cref="NotSupportedException">
		///		<para>
		///			The collection is read only.
		///		</para>
		///	</exception>
		/// <exception cref="ArgumentOutOfRangeException">
		///		<para>
		///			<paramref name="index"/>is out of range.
		///		</para>
		///	</exception>
		public void RemoveAt(Int32 index)
        {
            // Only the upper bound is checked here.
            if (index >= this.Count)
                throw new ArgumentOutOfRangeException();

            // Read before removal so it can be disposed after both lists are updated.
            StyleSetSettings settings = this[index];

            // The wrapper and the raw set are removed at the same index, which relies on both
            // lists being in the same order.
            this.InternalRemoveAt(index);
            this.appStyle.Info.RemoveStyleSet(index);

            // Disposed last, after nothing in the collection refers to it.
            settings.Dispose();
        }

        #endregion RemoveAt

        #region Initialize

        /// <summary>
        /// Initializes the collection.
        /// </summary>
        internal void Initialize( )
        {
            // Maps each existing wrapper by its raw info so it can be reused. This keeps
            // references held by callers valid across a reload whenever the raw object is the
            // same.
            Dictionary< StyleSetInfo, StyleSetSettings > lookup = new Dictionary< StyleSetInfo, StyleSetSettings >( );
            for ( int i = 0; i < this.Count; i++ )
                lookup.Add( this[i].Info, this[i] );

            // Only the list is cleared; the old wrappers are kept in the lookup.
            List.Clear();

            // recreate all styles
            for (int i = 0; i < this.appStyle.Info.StyleSetCount; i++)
            {
                // The list is rebuilt in raw order, which keeps the index match that RemoveAt
                // depends on.
                StyleSetInfo info = this.appStyle.Info.GetStyleSet(i);

                // A raw set with no existing wrapper gets a new one.
                if (!lookup.TryGetValue(info, out var style))
                    this.Add(this.appStyle.Info.GetStyleSet(i));
                else
                {
                    // Removed from the lookup once reused. Wrappers still left in it afterwards
                    // are dropped without being disposed.
                    lookup.Remove(info);
                    this.Add(style);
                }
            }
        }
        #endregion Initialize

		#endregion Methods
	}
}
