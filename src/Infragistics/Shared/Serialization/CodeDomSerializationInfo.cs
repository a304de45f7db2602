using System;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// What the designer's code serializer tells a component before and after it writes the component to code.
	/// </summary>
	public class CodeDomSerializationInfo
	{
	}
}
