using System;
using System.Collections;
using System.Runtime.Serialization;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// A named bag of values that a component saves with a formatter (SaveAsBinary/SaveAsXml) and
	/// reads back. Each entry of <see cref="Dictionary"/> is written as one value of the
	/// serialization info under its key. Read back, the dictionary holds each value as the
	/// <see cref="SerializationEntry"/> it was read as, which the components hand to
	/// <see cref="Utils.DeserializeProperty"/>; <see cref="GetValue"/> gives the plain value.
	/// </summary>
	[Serializable]
	public class ObjectStreamer : ISerializable
	{
		// The name the assembly name is written under; it is not part of the dictionary.
		private const string AssemblyNameKey = "ObjectStreamer.AssemblyName";

		private string assemblyName;
		private Hashtable dictionary;

		/// <summary>
		/// Creates an empty streamer with no assembly name.
		/// </summary>
		public ObjectStreamer() : this(null, 0)
		{
		}

		/// <summary>
		/// Creates an empty streamer for the assembly (or component) named
		/// <paramref name="assemblyName"/>, sized for <paramref name="capacity"/> values.
		/// </summary>
		public ObjectStreamer(string assemblyName, int capacity)
		{
			this.assemblyName = assemblyName;
			this.dictionary = new Hashtable(Math.Max(0, capacity));
		}

		/// <summary>
		/// Reads a streamer written by <see cref="GetObjectData"/>.
		/// </summary>
		protected ObjectStreamer(SerializationInfo info, StreamingContext context)
		{
			this.dictionary = new Hashtable(info.MemberCount);
			foreach (SerializationEntry entry in info)
			{
				if (entry.Name == AssemblyNameKey)
					this.assemblyName = entry.Value as string;
				else
					this.dictionary[entry.Name] = entry;
			}
		}

		/// <summary>
		/// The name of the assembly (or component) that wrote the streamer.
		/// </summary>
		public string AssemblyName
		{
			get { return this.assemblyName; }
		}

		/// <summary>
		/// The values of the streamer by name.
		/// </summary>
		public IDictionary Dictionary
		{
			get { return this.dictionary; }
		}

		/// <summary>
		/// The value stored under <paramref name="key"/>, or null when there is none. A value read
		/// back from a stream is unwrapped from its serialization entry.
		/// </summary>
		public object GetValue(string key)
		{
			object value = this.dictionary[key];
			if (value is SerializationEntry)
				return Utils.DeserializeObjectProperty((SerializationEntry)value);
			return value;
		}

		/// <summary>
		/// Writes the assembly name and each value of the dictionary under its key.
		/// </summary>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			if (this.assemblyName != null)
				info.AddValue(AssemblyNameKey, this.assemblyName);
			foreach (DictionaryEntry entry in this.dictionary)
			{
				object value = entry.Value;
				if (value is SerializationEntry)
					value = ((SerializationEntry)value).Value;
				Utils.SerializeObjectProperty(info, entry.Key.ToString(), value);
			}
		}
	}
}
