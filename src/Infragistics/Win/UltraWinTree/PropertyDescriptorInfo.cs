#region Using directives

using System;
using System.ComponentModel;
using System.Collections;
using Infragistics.Win;
using Infragistics.Shared;

#endregion // Using directives

namespace Infragistics.Win.UltraWinTree
{
	/// <summary>
	/// Wrapper for PropertyDescriptorCollection
	/// </summary>
	internal class PropertyDescriptorInfo : DisposableObject
	{
		private PropertyDescriptorCollection props;

		private Hashtable chapteredPropHash;
		private Hashtable nonChapteredPropHash;

		private Hashtable originalPropNames;

		public PropertyDescriptorInfo(PropertyDescriptorCollection props)
		{
			this.props = props;
			PopulatePropHashtables();
		}

		#region Properties
		/// <summary>
		/// Returns the PropertyDescriptorCollection
		/// </summary>
		public PropertyDescriptorCollection PropertyDescriptorCollection
		{
			get { return props; }
		}


		/// <summary>
		/// Returns true if this collection of properties has any chaptered columns
		/// </summary>
		public bool HasChapteredColumns
		{
			// The tables are made only when a property of that kind is added, so null means there
			// are none; the ChapteredPropHash getter creates the table, after which this returns
			// true.
			get { return chapteredPropHash != null; }
		}

		/// <summary>
		/// Returns true if this collection of properties has any non chaptered columns
		/// </summary>
		public bool HasNonChapteredColumns
		{
			get { return nonChapteredPropHash != null; }
		}

		/// <summary>
		/// Returns the chaptered PropertyDescriptors
		/// </summary>
		public Hashtable ChapteredPropHash
		{
			get 
			{ 
				if (chapteredPropHash == null)
					chapteredPropHash = new Hashtable();

				return chapteredPropHash; 
			}
		}

		/// <summary>
		/// Returns the non chaptered PropertyDescriptors
		/// </summary>
		public Hashtable NonChapteredPropHash
		{
			get 
			{ 
				if (nonChapteredPropHash == null)
					nonChapteredPropHash = new Hashtable();

				return nonChapteredPropHash; 
			}
		}

		public Hashtable OriginalPropNames
		{
			get 
			{ 
				if (originalPropNames == null)
					originalPropNames = new Hashtable();

				return originalPropNames;
			}
		}
		#endregion Properties

		#region Static Helper Methods

		/// <summary>
		/// Returns the PropertyDescriptors in pdi1 that are not present in pdi2
		/// </summary>
		internal static PropertyDescriptor[] FindDifferentPropertyDescriptors(
			PropertyDescriptorInfo propertyDescriptorInfo1, PropertyDescriptorInfo propertyDescriptorInfo2)
		{
			// Null is returned, not an empty array, when there is nothing to report.
			if (propertyDescriptorInfo1 == null || propertyDescriptorInfo1.PropertyDescriptorCollection.Count == 0)
				return null;

			// If the other collection is empty, return all the props in propertyDescriptorInfo1
			if (propertyDescriptorInfo2 == null)
			{
				ArrayList retArrayLocal = new ArrayList(propertyDescriptorInfo1.PropertyDescriptorCollection);
					
				return (PropertyDescriptor[])retArrayLocal.ToArray(typeof(PropertyDescriptor));
			}						
				
			ArrayList retArray = new ArrayList();

			foreach(PropertyDescriptor pd in propertyDescriptorInfo1.PropertyDescriptorCollection)
			{
					// Names are matched ignoring case.
					PropertyDescriptor pdObj = propertyDescriptorInfo2.PropertyDescriptorCollection.Find(pd.Name, true);
					if (pdObj == null)
						retArray.Add(pd);
			}

			if (retArray.Count == 0)
				return null;

			return (PropertyDescriptor[])retArray.ToArray(typeof(PropertyDescriptor));
		}

		/// <summary>
		/// Returns the PropertyDescriptors that are present in both pdi1 and pdi2
		/// </summary>
		internal static PropertyDescriptor[] FindSamePropertyDescriptors(
			PropertyDescriptorInfo propertyDescriptorInfo1, PropertyDescriptorInfo propertyDescriptorInfo2)
		{
			if (propertyDescriptorInfo1 == null || propertyDescriptorInfo1.PropertyDescriptorCollection.Count == 0
				|| propertyDescriptorInfo2 == null || propertyDescriptorInfo2.PropertyDescriptorCollection.Count == 0)
				return null;
						
			ArrayList retArray = new ArrayList();

			foreach(PropertyDescriptor pd in propertyDescriptorInfo1.PropertyDescriptorCollection)
			{
				PropertyDescriptor pdObj = propertyDescriptorInfo2.PropertyDescriptorCollection.Find(pd.Name, true);
				if (pdObj != null)
					retArray.Add(pd);
			}

			if (retArray.Count == 0)
				return null;

			return (PropertyDescriptor[])retArray.ToArray(typeof(PropertyDescriptor));
		}

		#endregion Static Helper Methods

		#region Helper Methods

		/// <summary>
		/// Goes through the PropertyDescriptorCollection and puts it in the appropriate hash tables.
		/// </summary>
		private void PopulatePropHashtables()
		{
			foreach(PropertyDescriptor pd in props)
			{
				// A duplicate descriptor throws here; a name that repeats with another descriptor
				// throws in the name tables.
				OriginalPropNames.Add(pd, pd.Name);

				if (TreeUtils.IsChaptered(pd))
				{
					ChapteredPropHash.Add(pd.Name, pd);
				}
				else
				{					
					// Add any non chaptered properties
					NonChapteredPropHash.Add(pd.Name, pd);
						
				}
			}
		}

		#endregion Helper Methods

		/// <summary>
		/// Returns the non chaptered PropertyDescriptor with the specified name
		/// </summary>
		public PropertyDescriptor GetNonChapteredPropertyDescriptor(string Name)
		{
			// Reads the field, not the property, so a lookup does not create an empty table.
			if (this.nonChapteredPropHash == null)
			{
				return null;
			}

			return this.nonChapteredPropHash[Name] as PropertyDescriptor;
		}

		/// <summary>
		/// Returns the chaptered PropertyDescriptor with the specified name
		/// </summary>
		public PropertyDescriptor GetChapteredPropertyDescriptor(string Name)
		{
			if (this.chapteredPropHash == null)
			{
				return null;
			}

			return this.chapteredPropHash[Name] as PropertyDescriptor;
		}

		/// <summary>
		/// Returns the names of the non chaptered PropertyDescriptors
		/// </summary>
		public string [] GetNonChapteredPropertyDescriptorNames()
		{
			if ( this.nonChapteredPropHash == null )
				return new string[0];

			string [] returnKeys = new string[ this.NonChapteredPropHash.Keys.Count ];

			this.NonChapteredPropHash.Keys.CopyTo( returnKeys, 0 );

			return returnKeys;
		}

		/// <summary>
		/// Returns the names of the chaptered PropertyDescriptors
		/// </summary>
		public string [] GetChapteredPropertyDescriptorNames()
		{
			return this.GetChapteredPropertyDescriptorNames( null );
		}

		/// <summary>
		/// Returns the names of the chaptered PropertyDescriptors, limited to the
		/// visible chaptered columns of the column set if one is specified
		/// </summary>
		public string [] GetChapteredPropertyDescriptorNames( UltraTreeColumnSet columnSet )
		{
			if ( this.chapteredPropHash == null )
				return new string[0];
			if ( columnSet == null )
			{
				string [] returnKeys = new string[ this.ChapteredPropHash.Keys.Count ];

				this.ChapteredPropHash.Keys.CopyTo( returnKeys, 0 );

				return returnKeys;
			}

			ArrayList list = new ArrayList( );

			// Hashtable order is not defined, so the order of the names, and the "first" name
			// below, is not fixed.
			foreach( string name in this.ChapteredPropHash.Keys )
			{
				int index = columnSet.Columns.IndexOf( name );

				if ( index >= 0 )
				{
					UltraTreeNodeColumn column = columnSet.Columns[ index ];

					// Only columns that are chaptered and visible are listed; names not present in
					// the column set are skipped.
					if ( column.IsChaptered && column.Visible )
						list.Add( name );
				}
			}

			return (string[])list.ToArray(typeof(string));
		}

		/// <summary>
		/// Returns the first chaptered PropertyDescriptor name
		/// </summary>
		public string GetFirstChapteredPropertyDescriptorName( UltraTreeColumnSet columnSet )
		{
			string [] chapteredPropNameArray = columnSet == null ? this.GetChapteredPropertyDescriptorNames( ) : this.GetChapteredPropertyDescriptorNames( columnSet );

			if ( chapteredPropNameArray.Length > 0 )
				return chapteredPropNameArray[ 0 ];
	
			return null;
		}

		/// <summary>
		/// Returns the first chaptered PropertyDescriptor name
		/// </summary>
		public string GetFirstChapteredPropertyDescriptorName( )
		{
			return this.GetFirstChapteredPropertyDescriptorName( null );
		}


		/// <summary>
		/// overridden.
		/// </summary>
		public override int GetHashCode()
		{
			if ( props.Count == 0 )
				return 0;

			// XOR of all descriptor hashes does not depend on order, so the same properties in any
			// order give the same hash, matching Equals.
			int hash = props[0].GetHashCode();

			for ( int i = 1; i < props.Count; i++ )
			{
				PropertyDescriptor pd = props[i];

				hash ^= pd.GetHashCode(); 
			}

			return hash;
		}

		/// <summary>
		/// overridden.
		/// </summary>
		/// <param name="obj">The object to compare with.</param>
		public override bool Equals( object obj)
		{
			PropertyDescriptorInfo pdi = obj as PropertyDescriptorInfo;
			PropertyDescriptorCollection pdc = pdi != null ? pdi.PropertyDescriptorCollection : null;
			if ( null == pdc )
				return false;

			if ( props.Count != pdc.Count )
				return false;

			foreach( PropertyDescriptor pd in props )
			{
				// Equal means the same count and, for every name ignoring case, a match with the
				// same name and type.
				PropertyDescriptor pd2 = pdc.Find( pd.Name, true );

				if ( null == pd2 ||
					pd2.Name != pd.Name ||
					pd2.PropertyType != pd.PropertyType )
					return false;
			}
		
			return true;
		}

		/// <summary>
		/// overridden.
		/// </summary>
		protected override void OnDispose()
		{
			if ( this.HasChapteredColumns )
				chapteredPropHash = null;

			if ( this.HasNonChapteredColumns )
				nonChapteredPropHash = null;

			originalPropNames = null;
		}
	}
}
