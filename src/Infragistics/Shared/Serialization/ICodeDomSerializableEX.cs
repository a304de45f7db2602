using System;
using System.ComponentModel.Design.Serialization;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// A code serializable component also told when the whole serialization or deserialization is completed.
	/// </summary>
	public interface ICodeDomSerializableEX : ICodeDomSerializable
	{
		/// <summary>Called when the serialization of every component is completed.</summary>
		void AfterSerializationCompleted( IDesignerSerializationManager manager );

		/// <summary>Called when the deserialization of every component is completed.</summary>
		void AfterDeserializationCompleted( IDesignerSerializationManager manager );
	}
}
