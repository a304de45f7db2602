using System.ComponentModel.Design.Serialization;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// An object that is also told when the designer's code serializer has finished with the whole
	/// component tree.
	/// </summary>
	public interface ICodeDomSerializableEX : ICodeDomSerializable
	{
		/// <summary>
		/// Called when reading the designer's code is complete.
		/// </summary>
		void AfterDeserializationCompleted(IDesignerSerializationManager manager);

		/// <summary>
		/// Called when writing the designer's code is complete.
		/// </summary>
		void AfterSerializationCompleted(IDesignerSerializationManager manager);
	}
}
