using System.ComponentModel.Design.Serialization;

namespace Infragistics.Shared.Serialization
{
	/// <summary>
	/// What the designer's code serializer hands an object it writes: its serialization manager.
	/// </summary>
	public class CodeDomSerializationInfo
	{
		private IDesignerSerializationManager manager;

		/// <summary>
		/// Initializes a new <see cref="CodeDomSerializationInfo"/>.
		/// </summary>
		public CodeDomSerializationInfo(IDesignerSerializationManager manager)
		{
			this.manager = manager;
		}

		/// <summary>
		/// The serialization manager writing the object.
		/// </summary>
		public IDesignerSerializationManager Manager { get { return this.manager; } }
	}
}
