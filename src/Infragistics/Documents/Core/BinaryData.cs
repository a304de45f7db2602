namespace Infragistics.Documents.Core
{
	/// <summary>
	/// The bytes of a part that are kept as they are and written back unchanged.
	/// </summary>
	internal class BinaryData : IRelationshipData
	{
		private readonly byte[] _buffer;

		public BinaryData(byte[] buffer)
		{
			_buffer = buffer;
		}

		public byte[] Buffer
		{
			get { return _buffer; }
		}
	}
}
