using System.ComponentModel.Design.Serialization;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// An object that is told when the designer's code serializer writes or reads it.
	/// </summary>
	public interface ICodeDomSerializable
	{
		/// <summary>
		/// Called after the object was read back from the designer's code.
		/// </summary>
		void AfterDeserialize(IDesignerSerializationManager manager);

		/// <summary>
		/// Called before the object is written to the designer's code.
		/// </summary>
		void BeforeSerialize(CodeDomSerializationInfo serializationInfo);

		/// <summary>
		/// Called after the object was written to the designer's code.
		/// </summary>
		void AfterSerialize(CodeDomSerializationInfo serializationInfo);
	}
}
