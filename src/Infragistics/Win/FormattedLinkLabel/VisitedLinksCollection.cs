using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization.Formatters.Soap;
using Infragistics.Shared;
using Infragistics.Shared.Serialization;
using Infragistics.Win.Serialization;

namespace Infragistics.Win.FormattedLinkLabel
{
	/// <summary>
	/// The VisitedLinksCollection object is used to determine which links are 'visited'.
	/// </summary>
    /// <remarks>
	/// <para class="body">The FormattedLinkLabel control contains an instance of this class and therefore may be used without creating an instance of it. The reason you would create an instance and assign it to the <see cref="FormattedLinkLabel.VisitedLinksManager"/> property is so you can implement some of the more complex functionality that is supported such as saving and/ or loading the collection to a file.</para>
	/// </remarks>
	public class VisitedLinksCollection : ICollection, IVisitedLinksManager
	{
		/// <summary>
		/// Keys are the link hrefs and values are always null. A null table means the collection is
		/// empty; the table is created on first write.
		/// </summary>
		private Hashtable table = null;

		/// <summary>
		/// This stands in for a null href, because Hashtable does not accept a null key. It is
		/// serializable so the sentinel survives a save and load.
		/// </summary>
		[Serializable]
		private sealed class NullLinkRef
		{
            // A singleton is used so the hashtable lookup can
            // function properly regardless of whether this is contained.
            // 
            private static NullLinkRef val = null;

			/// <summary>
			/// Instances come only from Val and from deserialization.
			/// </summary>
			private NullLinkRef() { }

			/// <summary>
			/// Equality is by type, so a deserialized instance still matches Val, and the fixed
			/// hash of 0 keeps them in the same bucket.
			/// </summary>
			public override bool Equals(object o)
			{
				return o is NullLinkRef;
			}

			public override int GetHashCode()
			{
				return 0;
			}

            internal static NullLinkRef Val
            {
                get
                {
                    if (null == val)
                        val = new NullLinkRef();
                    
                    return val;
                }
            }
        }

		private static IFormatter CreateSoapFormatter()
		{
			SoapFormatter formatter = new SoapFormatter();
			// The deserializer only understands the SIMPLE assembly format
			// which only includes the assembly name in the type name.  Ideally,
			// we want to include enough information to say, "this class is
			// serializable no matter what the version - just load the type
			// from the current loaded version" but the deserializer tells us
			// that's not supported.
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
			return formatter;
		}

		#region XML Serialization

		/// <summary>
		/// Loads the collection from xml.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is can be used to load previously saved items (via <see cref="VisitedLinksCollection.SaveAsXml(Stream)"/>) to the current collection. If items already exist in the items with the same message then those items are replaced with the newly loaded items.</p>
		/// </remarks>
		/// <seealso cref="VisitedLinksCollection.SaveAsXml(Stream)"/>
		/// <param name="stream">A Stream that contains the items previously saved using the <see cref="VisitedLinksCollection.SaveAsXml(Stream)"/> method.</param>
		public void LoadFromXml(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException(SR.GetString("LE_V2_Exception_39"), SR.GetString("LE_V2_Exception_40"));

			IFormatter formatter = VisitedLinksCollection.CreateSoapFormatter();

			this.LoadHelper(stream, formatter);
		}

		/// <summary>
		/// Loads the collection from the specified file in xml format.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is can be used to load previously saved items (via <see cref="VisitedLinksCollection.SaveAsXml(String)"/>) to the current collection. If items already exist in the items with the same message then those items are replaced with the newly loaded items.</p>
		/// </remarks>
		/// <seealso cref="VisitedLinksCollection.SaveAsXml(String)"/>
		/// <param name="filename">The file that contains the items previously saved using the <see cref="VisitedLinksCollection.SaveAsXml(String)"/> method.</param>
		public void LoadFromXml(String filename)
		{
			// FileMode.Open throws if the file does not exist.
			using (FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read))
			{
				this.LoadFromXml(file);
			}
		}

		/// <summary>
		/// Serializes the collection to a stream in xml format.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is can be used to save items so that they may be loaded via the (<see cref="VisitedLinksCollection.LoadFromXml(Stream)"/>) method.</p>
		/// </remarks>
		/// <seealso cref="VisitedLinksCollection.LoadFromXml(Stream)"/>
		/// <param name="stream">The stream to save the items to.</param>
		public void SaveAsXml(Stream stream)
		{
			if (stream == null)
				throw new ArgumentNullException(SR.GetString("LE_V2_Exception_39"), SR.GetString("LE_V2_Exception_40"));

			IFormatter formatter = VisitedLinksCollection.CreateSoapFormatter();

			this.SaveHelper(stream, formatter);
		}

		/// <summary>
		/// Serializes the list of items to a file in xml format.
		/// </summary>
		/// <remarks>
		/// <p class="body">This method is can be used to save items so that they may be loaded via the (<see cref="VisitedLinksCollection.LoadFromXml(String)"/>) method.</p>
		/// </remarks>
		/// <seealso cref="VisitedLinksCollection.LoadFromXml(String)"/>
		/// <param name="filename">The filename to save the items to.</param>
		public void SaveAsXml(string filename)
		{
			// FileMode.Create overwrites any existing file.
			using (FileStream file = new FileStream(filename, FileMode.Create, FileAccess.Write))
			{
				this.SaveAsXml(file);
			}
		}
		#endregion //XML Serialization

		/// <summary>
		/// Initializes a new instance of the VisitedLinksCollection.
		/// </summary>
		public VisitedLinksCollection() {}

		private Hashtable Table
		{
			get 
			{
				if (this.table == null)
					this.table = new Hashtable();

				return this.table;
			}
		}

		/// <summary>
		/// A null href maps to the shared sentinel and any other string is its own key. Every
		/// lookup must go through here so that null links can be found again.
		/// </summary>
		private static object GetKey(string linkRef)
		{
			if (linkRef == null) return VisitedLinksCollection.NullLinkRef.Val;
			else                 return linkRef;
		}
		
		/// <summary>
		/// Adds the specified link to the collection.
		/// </summary>
		/// <param name="linkRef">The HRef of the link to add.</param>
		public void Add(string linkRef)
		{
			// Indexer assignment makes adding a link that is already present a no-op instead of a
			// duplicate-key exception.
			this.Table[GetKey(linkRef)] = null;
		}

		/// <summary>
		/// Removes the specified link from the collection.
		/// </summary>
		/// <param name="linkRef">The HRef of the link to remove.</param>
		public void Remove(string linkRef)
		{
			// Remove does not create the table just to find nothing, and a missing link is
			// ignored.
			if (null != this.table)
			{
				object key = GetKey(linkRef);

				if (this.table.ContainsKey( key ))
				{
					this.table.Remove( key );
				}
			}
		}

		/// <summary>
		/// Empties the collection.
		/// </summary>
		public void Clear()
		{
			if (this.table != null)
				this.table.Clear();

			// The table is dropped; the next write, Count or enumeration creates an empty one.
			this.table = null;
		}

		/// <summary>
		/// Gets a value indicating whether the specified link has been added to the collection. Returns false if the link has not been added.
		/// </summary>
		public bool Contains(string linkRef)
		{
			// Contains answers false without creating the table.
			if (null != this.table)
			{
				// Use the GetKey so that we translate the string to 
				// an object.
				// 
				object key = GetKey(linkRef);
				return table.ContainsKey(key);
			}
			else
				return false;
		}

		/// <summary>
		/// IEnumerable method to ennumerate the items contained in this collection.
		/// </summary>
		public IEnumerator GetEnumerator()
		{
			// Items are DictionaryEntry pairs whose Value is null. A null link shows up as the
			// sentinel key, not as null.
			return this.Table.GetEnumerator();
		}

		/// <summary>
		/// The number of items in the collection.
		/// </summary>
		public int Count
		{
			get 
			{
				return this.Table.Count;
			}
		}

		#region ICollection Implementation

		/// <summary>
		/// This copies DictionaryEntry pairs, not href strings.
		/// </summary>
		void ICollection.CopyTo(Array arr, int startIndex)
		{
			this.Table.CopyTo(arr, startIndex);
		}

		bool ICollection.IsSynchronized 
		{
			get 
			{
				return this.Table.IsSynchronized;
			}
		}

		object ICollection.SyncRoot 
		{
			get 
			{
				return this.Table.SyncRoot;
			}
		}
		#endregion //ICollection Implementation

        #region Non-Infragistics Code

        internal bool IsLinkVisited(string href)
        {
            return this.Contains(href);
        }

        #endregion //Non-Infragistics Code

        #region IVisitedLinksManager Implementation
        /// <summary>
        /// Only the href is tracked; the link text and context are ignored.
        /// </summary>
        void IVisitedLinksManager.AddToVisitedList(string linkRef, string linkText, object context)
        {
            this.Add(linkRef);
        }

        /// <summary>
        /// The result depends on the href alone, so two links with the same href but different text
        /// share their visited state.
        /// </summary>
        bool IVisitedLinksManager.IsLinkVisited(string linkRef, string linkText, object context)
        {
            return this.Contains(linkRef);
        }
        #endregion //IVisitedLinksManager Implementation

        #region Binary Serialization

        /// <summary>
        /// Loads the collection from the specified stream.
        /// </summary>
        /// <remarks>
        /// <p class="body">This method can be used to load binary items (via <see cref="VisitedLinksCollection.SaveAsBinary(Stream)"/>) to the current collection. If items already exist in the items with the same message then those items are replaced with the newly loaded items.</p>
        /// </remarks>
        /// <seealso cref="VisitedLinksCollection.SaveAsBinary(Stream)"/>
        /// <param name="stream">A Stream that contains the items previously saved using the <see cref="VisitedLinksCollection.SaveAsBinary(Stream)"/> method.</param>
        public void LoadFromBinary(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(SR.GetString("LE_V2_Exception_39"), SR.GetString("LE_V2_Exception_40"));

            IFormatter formatter = VisitedLinksCollection.CreateBinaryFormatter();

            this.LoadHelper(stream, formatter);
        }

        /// <summary>
        /// Loads the collection from the specified file in binary format.
        /// </summary>
        /// <remarks>
        /// <p class="body">This method is can be used to load previously saved items (via <see cref="VisitedLinksCollection.SaveAsBinary(String)"/>) to the current collection. If items already exist in the items with the same message then those items are replaced with the newly loaded items.</p>
        /// </remarks>
        /// <seealso cref="VisitedLinksCollection.SaveAsBinary(String)"/>
        /// <param name="filename">The file that contains the items previously saved using the <see cref="VisitedLinksCollection.SaveAsBinary(String)"/> method.</param>
        public void LoadFromBinary(String filename)
        {
            using (FileStream file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                this.LoadFromBinary(file);
            }
        }

        private void LoadHelper(Stream stream, IFormatter formatter)
        {
            // The binder is set before deserializing so that type lookups go through it.
            formatter.Binder = new Infragistics.Win.Serialization.Binder();

			ObjectStreamer os = formatter.Deserialize(stream) as ObjectStreamer;

            // The clear comes after deserialization, so a stream that fails to deserialize leaves
            // the current contents unchanged. A successful load replaces the whole collection, not
            // only matching links.
            this.Clear();

			Hashtable table = null;

			// Entries that are not SerializationEntry values and names other than "Table" are
			// skipped.
			foreach (DictionaryEntry de in os.Dictionary)
			{
				if (!(de.Value is SerializationEntry))
					continue;

				SerializationEntry se = (SerializationEntry)de.Value;

				switch (se.Name)
				{
					case "Table":
						table = (Hashtable)Utils.DeserializeProperty(se, typeof(Hashtable), null);
						break;
				}
			}

			// A missing "Table" entry, which the saver writes only when the collection is
			// non-empty, loads as an empty collection.
			if ( null != table )
			{
				foreach ( DictionaryEntry entry in table )
				{
					// The entries come from a Hashtable, so their keys are already distinct and
					// Add cannot meet a duplicate after the clear.
					this.Table.Add( entry.Key, entry.Value );
				}
			}
        }
        #endregion //Binary Serialization

        #region SaveAsBinary

        /// <summary>
        /// Serializes the collection to the specified stream.
        /// </summary>
        /// <remarks>
        /// <p class="body">This method is can be used to save items so that they may be loaded via the (<see cref="VisitedLinksCollection.LoadFromBinary(Stream)"/>) method.</p>
        /// </remarks>
        /// <seealso cref="VisitedLinksCollection.LoadFromBinary(Stream)"/>
        /// <param name="stream">The stream to save the items to.</param>
        public void SaveAsBinary(Stream stream)
        {
            if (stream == null)
                throw new ArgumentNullException(SR.GetString("LE_V2_Exception_39"), SR.GetString("LE_V2_Exception_40"));

            IFormatter formatter = VisitedLinksCollection.CreateBinaryFormatter();

            this.SaveHelper(stream, formatter);
        }

        /// <summary>
        /// Serializes the list of items to a file in binary format.
        /// </summary>
        /// <remarks>
        /// <p class="body">This method is can be used to save items so that they may be loaded via the (<see cref="VisitedLinksCollection.LoadFromBinary(String)"/>) method.</p>
        /// </remarks>
        /// <seealso cref="VisitedLinksCollection.LoadFromBinary(String)"/>
        /// <param name="filename">The filename to save the items to.</param>
        public void SaveAsBinary(string filename)
        {
            using (FileStream file = new FileStream(filename, FileMode.Create, FileAccess.Write))
            {
                this.SaveAsBinary(file);
            }
        }

        private void SaveHelper( Stream stream, IFormatter formatter )
        {
            ObjectStreamer os = new ObjectStreamer("Infragistics.Win", 4);

            IDictionary d = os.Dictionary;

			// An empty collection is saved without a "Table" entry, and the loader reads that as
			// empty.
			if ( this.Table.Count > 0 )
				d.Add( "Table", this.Table );

            formatter.Serialize(stream, os);
        }

        private static IFormatter CreateBinaryFormatter()
        {
            BinaryFormatter formatter = new BinaryFormatter();
			// The deserializer only understands the SIMPLE assembly format
			// which only includes the assembly name in the type name.  Ideally,
			// we want to include enough information to say, "this class is
			// serializable no matter what the version - just load the type
			// from the current loaded version" but the deserializer tells us
			// that's not supported.
			formatter.AssemblyFormat = System.Runtime.Serialization.Formatters.FormatterAssemblyStyle.Simple;
            return formatter;
        }
        #endregion //SaveAsBinary
    }
}
