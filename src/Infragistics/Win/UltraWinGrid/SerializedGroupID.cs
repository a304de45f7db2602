using System;
using System.Runtime.Serialization;
using Infragistics.Shared.Serialization;

namespace Infragistics.Win.UltraWinGrid
{
	/// <summary>
	/// How a saved layout names a group: its key and its index. A group is looked up by key first, then by index.
	/// </summary>
	[Serializable]
	public class SerializedGroupID : ISerializable
	{
		private int relativeIndex;
		private string key;

		internal SerializedGroupID( int relativeIndex, string key )
		{
			this.relativeIndex = relativeIndex;
			this.key = null != key ? key : string.Empty;
		}

		/// <summary>
		/// Creates the ID from its serialized form.
		/// </summary>
		protected SerializedGroupID( SerializationInfo info, StreamingContext context )
		{
			this.key = string.Empty;

			foreach ( SerializationEntry entry in info )
			{
				switch ( entry.Name )
				{
					case "RelativeIndex":
						this.relativeIndex = (int)Utils.DeserializeProperty( entry, typeof( int ), this.relativeIndex );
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
			Utils.SerializeProperty( info, "Key", this.key );
		}

		/// <summary>The group's index.</summary>
		internal int RelativeIndex
		{
			get { return this.relativeIndex; }
		}

		/// <summary>The group's key.</summary>
		internal string Key
		{
			get { return this.key; }
		}
	}
}
