using System;

namespace Infragistics.Documents.Core
{
	/// <summary>
	/// Thrown when an encrypted document cannot be opened: the password is wrong or missing, or the
	/// encryption is one the library cannot read.
	/// </summary>
	[Serializable]
	public class DocumentEncryptedException : Exception
	{
		public DocumentEncryptedException()
		{
		}

		public DocumentEncryptedException(string message)
			: base(message)
		{
		}

		public DocumentEncryptedException(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		protected DocumentEncryptedException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
			: base(info, context)
		{
		}
	}
}
