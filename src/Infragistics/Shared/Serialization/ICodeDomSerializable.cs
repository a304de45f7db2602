using System;
using System.ComponentModel.Design.Serialization;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// A component told by the designer's code serializer before and after it is written to and read from code.
	/// </summary>
	public interface ICodeDomSerializable
	{
		/// <summary>Called before the component is written to code.</summary>
		void BeforeSerialize( CodeDomSerializationInfo serializationInfo );

		/// <summary>Called after the component is written to code.</summary>
		void AfterSerialize( CodeDomSerializationInfo serializationInfo );

		/// <summary>Called after the component is read from code.</summary>
		void AfterDeserialize( IDesignerSerializationManager manager );
	}
}
