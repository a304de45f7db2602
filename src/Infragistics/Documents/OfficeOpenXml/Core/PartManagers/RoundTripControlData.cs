using System.Collections.Generic;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.OfficeOpenXml.Core.PartManagers
{
	/// <summary>
	/// An xml part that is not understood, kept with the parts it refers to, so that it can be written
	/// back as it was read.
	/// </summary>
	internal class RoundTripControlData : IRelationshipData
	{
		private readonly string _contentType;
		private readonly string _partPath;
		private readonly byte[] _xmlData;
		private readonly List<RoundTripPartData> _relationships = new List<RoundTripPartData>();

		public RoundTripControlData(string contentType, string partPath, byte[] xmlData)
		{
			_contentType = contentType;
			_partPath = partPath;
			_xmlData = xmlData;
		}

		public string ContentType
		{
			get { return _contentType; }
		}

		public string PartPath
		{
			get { return _partPath; }
		}

		/// <summary>
		/// The bytes of the xml part.
		/// </summary>
		public byte[] XmlData
		{
			get { return _xmlData; }
		}

		/// <summary>
		/// The parts the xml part refers to.
		/// </summary>
		public List<RoundTripPartData> Relationships
		{
			get { return _relationships; }
		}

		/// <summary>
		/// Whether an owner (a control of a sheet) has taken the data while the package was read.
		/// </summary>
		public bool HasBeenConsumed { get; set; }
	}

	/// <summary>
	/// A part referred to by a <see cref="RoundTripControlData"/>, with the relationship that leads to it.
	/// </summary>
	internal class RoundTripPartData
	{
		public string ContentType { get; set; }
		public string RelationshipId { get; set; }
		public string RelationshipType { get; set; }
		public string PartPath { get; set; }
		public BinaryData Data { get; set; }
	}
}
