using System;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// How a saved layout names a column: its key, and its index among the bound or the unbound columns, with the
	/// column's sort settings. A column is looked up by key first, then by index.
	/// </summary>
	[Serializable]
	public class SerializedColumnID : ISerializable
	{
		private int relativeIndex;
		private bool bound;
		private SortIndicator sortIndicator;
		private bool isGroupByColumn;
		private string key;

		internal SerializedColumnID( int relativeIndex, bool bound, SortIndicator sortIndicator, bool isGroupByColumn, string key )
		{
			this.relativeIndex = relativeIndex;
			this.bound = bound;
			this.sortIndicator = sortIndicator;
			this.isGroupByColumn = isGroupByColumn;
			this.key = null != key ? key : string.Empty;
		}

		/// <summary>
		/// Creates the ID from its serialized form.
		/// </summary>
		protected SerializedColumnID( SerializationInfo info, StreamingContext context )
		{
			this.key = string.Empty;

			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "RelativeIndex":
						this.relativeIndex = (int)Utils.DeserializeProperty( entry, typeof( int ), this.relativeIndex );
						break;
					case "Bound":
						this.bound = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.bound );
						break;
					case "SortIndicator":
						this.sortIndicator = (SortIndicator)Utils.DeserializeProperty( entry, typeof( SortIndicator ), this.sortIndicator );
						break;
					case "IsGroupByColumn":
						this.isGroupByColumn = (bool)Utils.DeserializeProperty( entry, typeof( bool ), this.isGroupByColumn );
						break;
					case "Key":
						this.key = (string)Utils.DeserializeProperty( entry, typeof( string ), this.key );
						break;
				}
			}
		}

		/// <summary>
		/// Writes the ID.
		/// </summary>
		public void GetObjectData( SerializationInfo info, StreamingContext context )
		{
			Utils.SerializeProperty( info, "RelativeIndex", this.relativeIndex );
			Utils.SerializeProperty( info, "Bound", this.bound );
			Utils.SerializeProperty( info, "SortIndicator", this.sortIndicator );
			Utils.SerializeProperty( info, "IsGroupByColumn", this.isGroupByColumn );
			Utils.SerializeProperty( info, "Key", this.key );
		}

		/// <summary>The column's index among the bound columns, or among the unbound ones.</summary>
		internal int RelativeIndex
		{
			get { return this.relativeIndex; }
		}

		/// <summary>Whether the column is bound.</summary>
		internal bool Bound
		{
			get { return this.bound; }
		}

		/// <summary>The column's sort direction.</summary>
		internal SortIndicator SortIndicator
		{
			get { return this.sortIndicator; }
		}

		/// <summary>Whether the rows are grouped by the column.</summary>
		internal bool IsGroupByColumn
		{
			get { return this.isGroupByColumn; }
		}

		/// <summary>The column's key.</summary>
		internal string Key
		{
			get { return this.key; }
		}
	}
}
