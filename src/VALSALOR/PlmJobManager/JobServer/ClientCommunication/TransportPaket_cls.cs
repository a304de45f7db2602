/*
 * Turns a message with optional attached files into gzip-compressed XML bytes and back. A
 * TransportPaket_cls holds a packet kind, usually one payload set by its constructor, and a
 * dictionary of attached files keyed by FileType. Each attached file is a FileInformation_cls
 * holding the file's full bytes, read when it is attached. ToByteArray serializes the packet
 * through the hand-written WriteXml methods and gzips the result, and FromByteArray reverses both
 * steps. ReadXml must meet elements in the order WriteXml emits them, and
 * PrepareSerializedByteArray computes the bytes once and caches them for every later ToByteArray
 * call.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;
using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer.ClientCommunication
{
	/// <summary>
	/// Outside code can change an instance only through AddFile. Payload fields are set by the
	/// constructors or by ReadXml, and the public properties are read-only. Which payload field is
	/// filled depends on the constructor used, and the others stay at their defaults.
	/// </summary>
	[Serializable()]
	public class TransportPaket_cls : IXmlSerializable
	{
		private static NLog.Logger Log = NLog.LogManager.GetCurrentClassLogger();
		#region "Constructors"
		/// <summary>
		/// XmlSerializer needs this constructor to create an instance before it calls ReadXml. The
		/// FileInfo constructor and GetKeepAlivePacket also start from it. PaketType stays at the
		/// enum's default value.
		/// </summary>
		public TransportPaket_cls()
		{
			Files = new SerializableDictionary<FileType, FileInformation_cls>();
			preparedSerializedByteArray = null;
		}

		public TransportPaket_cls(Command Command)
		{
			Files = new SerializableDictionary<FileType, FileInformation_cls>();
			preparedSerializedByteArray = null;
			PaketType_lp = PaketTyp.Command;
			Command_lp = Command;
		}

		public TransportPaket_cls(HostInfo_cls HostInfo)
		{
			Files = new SerializableDictionary<FileType, FileInformation_cls>();
			preparedSerializedByteArray = null;
			PaketType_lp = PaketTyp.HostInfo;
			HostInfo_lp = HostInfo;
		}

		/// <summary>
		/// Chains through the FileInfo constructor, so the job file is read from disk and attached
		/// as FileType.JobZip before the packet kind is set.
		/// </summary>
		public TransportPaket_cls(JobToExecute_cls JobToExecute, FileInfo JobFileInfo)
			: this(JobFileInfo)
		{
			PaketType_lp = PaketTyp.JobToExecute;
			JobToExecute_lp = JobToExecute;
		}

		public TransportPaket_cls(string Message)
		{
			Files = new SerializableDictionary<FileType, FileInformation_cls>();
			preparedSerializedByteArray = null;
			PaketType_lp = PaketTyp.Message;
			Message_lp = Message;
		}

		public TransportPaket_cls(TimeSpan WaitTimeNew)
		{
			Files = new SerializableDictionary<FileType, FileInformation_cls>();
			preparedSerializedByteArray = null;
			PaketType_lp = PaketTyp.WaitTimeNew;
			WaitTimeNew_lp = WaitTimeNew;
		}

		/// <summary>
		/// Same chain as the job constructor: the file is attached as FileType.JobZip first, then
		/// the kind becomes JobResults.
		/// </summary>
		public TransportPaket_cls(ExecutingJobInfo_cls ExecutedJobInfo, FileInfo JobFileInfo)
			: this(JobFileInfo)
		{
			PaketType_lp = PaketTyp.JobResults;
			ExecutedJobInfo_lp = ExecutedJobInfo;
		}

		/// <summary>
		/// Reads the whole file into memory via FileInformation_cls, so a missing or unreadable
		/// file makes this constructor throw. PaketType stays at its default because no payload is
		/// set.
		/// </summary>
		public TransportPaket_cls(FileInfo FileInfo)
			: this()
		{
			AddFile(FileType.JobZip, FileInfo);
		}

		public TransportPaket_cls(ErrorInformation_cls ErrorInformation)
		{
			Files = new SerializableDictionary<FileType, FileInformation_cls>();
			preparedSerializedByteArray = null;
			PaketType_lp = PaketTyp.ErrorInformation;
			ErrorInformation_lp = ErrorInformation;
		}

		/// <summary>
		/// For packet kinds that carry no payload; every payload field keeps its default.
		/// </summary>
		public TransportPaket_cls(PaketTyp PaketType_p)
		{
			Files = new SerializableDictionary<FileType, FileInformation_cls>();
			preparedSerializedByteArray = null;
			PaketType_lp = PaketType_p;
		}

		/// <summary>
		/// A null or empty message is stored as string.Empty, so Message_lp is not null here and
		/// WriteXml emits a Message_lp element for keep-alive packets.
		/// </summary>
		public static TransportPaket_cls GetKeepAlivePacket(string message = null)
		{
			TransportPaket_cls tsp = new TransportPaket_cls();
			tsp.PaketType_lp = PaketTyp.KeepAlive;
			if ((!string.IsNullOrEmpty(message)))
			{
				tsp.Message_lp = message;
			}
			else
			{
				tsp.Message_lp = string.Empty;
			}
			return tsp;
		}
		#endregion
		#region "Properties"
		private PaketTyp PaketType_lp;
		public PaketTyp PaketType
		{
			get { return PaketType_lp; }
		}
		private Command Command_lp;
		public Command Command
		{
			get { return Command_lp; }
		}
		private HostInfo_cls HostInfo_lp;
		public HostInfo_cls HostInfo
		{
			get { return HostInfo_lp; }
		}
		private JobToExecute_cls JobToExecute_lp;
		public JobToExecute_cls JobToExecute
		{
			get { return JobToExecute_lp; }
		}
		private string Message_lp;
		public string Message
		{
			get { return Message_lp; }
		}
		/// <summary>
		/// The TimeSpan does not go into the XML directly; it travels as text through
		/// WaitTimeNew_lpXML.
		/// </summary>
		[XmlIgnore()]
		private TimeSpan WaitTimeNew_lp;
		public TimeSpan WaitTimeNew
		{
			get { return WaitTimeNew_lp; }
		}

		/// <summary>
		/// Round-trips the TimeSpan as text: 90 seconds becomes "00:01:30" through ToString, and
		/// TimeSpan.Parse turns that back into the same value. A default TimeSpan gives "00:00:00",
		/// so the element is never empty.
		/// </summary>
		[XmlElement("WaitTimeNew_lp", DataType = "duration")]
		public string WaitTimeNew_lpXML
		{
			get { return WaitTimeNew_lp.ToString(); }
			set { WaitTimeNew_lp = TimeSpan.Parse(value); }
		}
		private ExecutingJobInfo_cls ExecutedJobInfo_lp;
		public ExecutingJobInfo_cls ExecutedJobInfo
		{
			get { return ExecutedJobInfo_lp; }
		}
		/// <summary>
		/// Holds one entry per FileType, because AddFile replaces an existing entry rather than
		/// adding a second one. ReadXml replaces the whole dictionary when a Files element is
		/// present.
		/// </summary>
		private SerializableDictionary<FileType, FileInformation_cls> Files;
		private ErrorInformation_cls ErrorInformation_lp;

		/// <summary>
		/// The FileInformation_cls is built first and reads the file's bytes, so a missing file
		/// throws before the dictionary changes. A second file of the same type overwrites the
		/// first. Files added after PrepareSerializedByteArray do not appear in ToByteArray's
		/// output, which keeps returning the cached bytes.
		/// </summary>
		public void AddFile(FileType fileType, FileInfo fileInfo)
		{
			FileInformation_cls newFile = new FileInformation_cls(fileType, fileInfo);
			if ((ContainsFile(fileType)))
			{
				Files[fileType] = newFile;
			}
			else
			{
				Files.Add(fileType, newFile);
			}
		}

		public IEnumerable<FileInformation_cls> GetAllFiles()
		{
			return Files.Values;
		}

		/// <summary>
		/// When the type is absent, this returns false and leaves fileInformation as the caller
		/// passed it.
		/// </summary>
		public bool TryGetFile(FileType fileType, ref FileInformation_cls fileInformation)
		{
			bool found = false;

			if (ContainsFile(fileType))
			{
				fileInformation = GetFile(fileType);
				found = true;
			}

			return found;
		}

		/// <summary>
		/// Returns null instead of throwing when no file of that type is attached.
		/// </summary>
		public FileInformation_cls GetFile(FileType fileType)
		{
			if ((ContainsFile(fileType)))
			{
				return Files[fileType];
			}
			else
			{
				return null;
			}
		}

		public bool ContainsFile(FileType fileType)
		{
			return Files.ContainsKey(fileType);
		}

		public ErrorInformation_cls ErrorInformation
		{
			get { return ErrorInformation_lp; }
		}
		#endregion
		#region "Methoden"
		/// <summary>
		/// Cache filled by PrepareSerializedByteArray. While it is null, ToByteArray serializes and
		/// compresses anew on each call, and nothing in this class sets it back to null once
		/// filled.
		/// </summary>
		private byte[] preparedSerializedByteArray;
		/// <summary>
		/// After this call, every ToByteArray returns this same array instance, so a change made to
		/// the returned bytes shows up in later calls.
		/// </summary>
		public void PrepareSerializedByteArray()
		{
			Log.Debug("Preparing serialized byte array...");
			preparedSerializedByteArray = ToByteArray();
			Log.Debug("Serialized byte array with length of {0} computed and cached.", preparedSerializedByteArray.Length);
		}


		public byte[] ToByteArray()
		{
			if (preparedSerializedByteArray != null)
			{
				Log.Debug("Returning previously prepared serialized byte array of size {0}.", preparedSerializedByteArray.Length);
				return preparedSerializedByteArray;
			}
			XML_Serialization xmlSerializer = new XML_Serialization();
			Log.Trace("XML Serializing transport package to memory stream...");
			using (MemoryStream xmlStream = xmlSerializer.serialize(this))
			{
				Log.Trace("Transport package serialized to memory stream containing XML data with length of {0} bytes.", xmlStream.Length);

				// Rewinds so the copy loop reads the whole XML, wherever the serializer left the
				// position.
				xmlStream.Seek(0, SeekOrigin.Begin);
				Log.Trace("Creating zipStream for compressing data...");
				using (MemoryStream zipStreamBacking = new MemoryStream())
				{
					using (GZipStream zipStream = new GZipStream(zipStreamBacking, CompressionMode.Compress))
					{
						Log.Trace("Copying {0} bytes from xmlStream into zipStream...", xmlStream.Length);
						// Copies in fixed-size chunks until Read returns 0, which marks the end of
						// the XML stream.
						byte[] zipBuf = new byte[4097];
						while (true)
						{
							int numberOfBytesRead = xmlStream.Read(zipBuf, 0, zipBuf.Length);
							if (numberOfBytesRead == 0)
								break;
							zipStream.Write(zipBuf, 0, numberOfBytesRead);
						}
					}
					// The GZipStream is disposed by now, which writes the last compressed block
					// and the gzip footer into the backing stream. Reading the bytes before that
					// would give truncated data, and MemoryStream.ToArray still works after the
					// stream is closed.
					Log.Trace("Converting compressed stream to a byte array...");
					byte[] result = zipStreamBacking.ToArray();
					Log.Trace("Returning {0} bytes.", result.Length);
					return result;
				}
			}
		}

		/// <summary>
		/// Reverses ToByteArray: it gunzips into a memory stream, rewinds it and passes the XML to
		/// the deserializer. Any failure, including null input or bytes that are not gzip data, is
		/// rethrown as TransportPaketDeserializationException built from the caught exception.
		/// </summary>
		public static TransportPaket_cls FromByteArray(byte[] bytes)
		{
			try
			{
				Log.Trace("Creating TranyportPackage from byte array of length {0}. Initializing streams...", bytes.Length);

				TransportPaket_cls resultingTransportPackage = null;
				using (MemoryStream xmlStream = new MemoryStream())
				using (MemoryStream zipStream = new MemoryStream(bytes))
				using (GZipStream unzipStream = new GZipStream(zipStream, CompressionMode.Decompress))
				{
					Log.Trace("Decompressing data...");
					byte[] unzipBuf = new byte[4097];
					while (true)
					{
						int countOfBytesInUnzipBuf = unzipStream.Read(unzipBuf, 0, unzipBuf.Length);
						if (countOfBytesInUnzipBuf == 0)
							break;
						xmlStream.Write(unzipBuf, 0, countOfBytesInUnzipBuf);
					}
					// Rewinds so deserialization starts at the first decompressed byte rather than
					// at the end just written.
					xmlStream.Seek(0, SeekOrigin.Begin);
					Log.Trace("Decompressed data to {0} bytes.", xmlStream.Length);
					XML_Serialization xmlDeserializer = new XML_Serialization();
					Log.Trace("Deserializing {0} bytes into a new TransportPaket_cls instance.", xmlStream.Length);
					resultingTransportPackage = (TransportPaket_cls)xmlDeserializer.deserialize(xmlStream, typeof(TransportPaket_cls));
				}
				Log.Trace("Returning deserialized TransportPaket_cls instance.");
				return resultingTransportPackage;
			}
			catch (Exception ex)
			{
				throw new TransportPaketDeserializationException(ex);
			}
		}

		/// <summary>
		/// Compares packet kind, command, host info, message, wait time and error information.
		/// Files, JobToExecute_lp and ExecutedJobInfo_lp take no part, so packets that differ only
		/// in those count as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if ((obj == null))
			{
				return false;
			}
			if ((ReferenceEquals(obj, this)))
			{
				return true;
			}
			if ((!(GetType() == (obj.GetType()))))
			{
				return false;
			}
			else
			{
				var tp = (TransportPaket_cls)obj;
				if ((!JF_Tools.ObjectsAreEqual(PaketType_lp, tp.PaketType_lp)))
				{
					return false;
				}
				if ((!JF_Tools.ObjectsAreEqual(Command_lp, tp.Command_lp)))
				{
					return false;
				}
				if ((!JF_Tools.ObjectsAreEqual(HostInfo_lp, tp.HostInfo_lp)))
				{
					return false;
				}
				if ((!JF_Tools.ObjectsAreEqual(Message_lp, tp.Message_lp)))
				{
					return false;
				}
				if ((!JF_Tools.ObjectsAreEqual(WaitTimeNew_lp, tp.WaitTimeNew_lp)))
				{
					return false;
				}
				if ((!JF_Tools.ObjectsAreEqual(ErrorInformation_lp, tp.ErrorInformation_lp)))
				{
					return false;
				}
				return true;
			}
		}

		/// <summary>
		/// Builds a summary from the field matching PaketType. JobResults adds nothing after the
		/// prefix, and kinds missing from the switch, such as KeepAlive, also give only the prefix.
		/// </summary>
		public override string ToString()
		{
			var sb = new System.Text.StringBuilder();
			sb.AppendFormat("PaketType={0}: ", PaketType.ToString());
			switch (PaketType)
			{
				case PaketTyp.Command:
					sb.Append(Command_lp.ToString());
					break;
				case PaketTyp.HostInfo:
					sb.Append(HostInfo_lp.ToString());
					break;
				case PaketTyp.JobToExecute:
					sb.Append((JobToExecute.ToString() + ", "));
					break;
				case PaketTyp.Message:
					sb.Append(Message_lp.ToString());
					break;
				case PaketTyp.WaitTimeNew:
					sb.Append(WaitTimeNew_lp.ToString());
					break;
				case PaketTyp.JobResults:
					break;
				case PaketTyp.ErrorInformation:
					// ErrorInformation_lp is null when the packet was built with the PaketTyp
					// constructor, so it is checked before use.
					if ((ErrorInformation_lp != null))
					{
						if ((ErrorInformation_lp.ErrorException == null))
						{
							sb.AppendFormat("{0}", ErrorInformation_lp.ErrorMessage);
						}
						else
						{
							sb.AppendFormat("{0}; Exception: {1}", ErrorInformation_lp.ErrorMessage, ErrorInformation_lp.ErrorException);
						}
					}
					else
					{
						sb.Append("ErrorInformation Is Nothing!");
					}
					break;
			}
			return sb.ToString();
		}

		#endregion


		#region "IXmlSerializable-Functions"
		public XmlSchema GetSchema()
		{
			return null;
		}

		/// <summary>
		/// Reads child elements in the order WriteXml writes them. Each of the seven optional
		/// elements is tested with IsStartElement and skipped when absent. PaketType_lp and
		/// WaitTimeNew_lp are read without a test, and ReadStartElement throws if the next element
		/// has another name. Enums come back boxed from XmlSerializer and pass through
		/// Convert.ToInt32 before the cast restores the enum.
		/// </summary>
		public void ReadXml(XmlReader reader_p)
		{
			XmlSerializer serializer0 = new XmlSerializer(typeof(Command));
			XmlSerializer serializer1 = new XmlSerializer(typeof(ErrorInformation_cls));
			XmlSerializer serializer2 = new XmlSerializer(typeof(ExecutingJobInfo_cls));
			XmlSerializer serializer3 = new XmlSerializer(typeof(SerializableDictionary<FileType, FileInformation_cls>));
			XmlSerializer serializer4 = new XmlSerializer(typeof(HostInfo_cls));
			XmlSerializer serializer5 = new XmlSerializer(typeof(JobToExecute_cls));
			XmlSerializer serializer6 = new XmlSerializer(typeof(string));
			XmlSerializer serializer7 = new XmlSerializer(typeof(PaketTyp));
			XmlSerializer serializer8 = new XmlSerializer(typeof(string));


			// A self-closing packet element carries no fields, so every member keeps its
			// constructor default.
			bool wasEmpty = reader_p.IsEmptyElement;
			if ((wasEmpty))
			{
				return;
			}
			// Moves from the packet's start tag to its first child element.
			reader_p.Read();
			while ((reader_p.NodeType != System.Xml.XmlNodeType.EndElement))
			{
				if ((reader_p.IsStartElement("Command_lp")))
				{
					reader_p.ReadStartElement("Command_lp");
					Command_lp = ((Command)(Convert.ToInt32(serializer0.Deserialize(reader_p))));
					reader_p.ReadEndElement();
				}
				if ((reader_p.IsStartElement("ErrorInformation_lp")))
				{
					reader_p.ReadStartElement("ErrorInformation_lp");
					ErrorInformation_lp = ((ErrorInformation_cls)(serializer1.Deserialize(reader_p)));
					reader_p.ReadEndElement();
				}
				if ((reader_p.IsStartElement("ExecutedJobInfo_lp")))
				{
					reader_p.ReadStartElement("ExecutedJobInfo_lp");
					ExecutedJobInfo_lp = ((ExecutingJobInfo_cls)(serializer2.Deserialize(reader_p)));
					reader_p.ReadEndElement();
				}
				if ((reader_p.IsStartElement("Files")))
				{
					reader_p.ReadStartElement("Files");
					Files = ((SerializableDictionary<FileType, FileInformation_cls>)(serializer3.Deserialize(reader_p)));
					reader_p.ReadEndElement();
				}
				if ((reader_p.IsStartElement("HostInfo_lp")))
				{
					reader_p.ReadStartElement("HostInfo_lp");
					HostInfo_lp = ((HostInfo_cls)(serializer4.Deserialize(reader_p)));
					reader_p.ReadEndElement();
				}
				if ((reader_p.IsStartElement("JobToExecute_lp")))
				{
					reader_p.ReadStartElement("JobToExecute_lp");
					JobToExecute_lp = ((JobToExecute_cls)(serializer5.Deserialize(reader_p)));
					reader_p.ReadEndElement();
				}
				if ((reader_p.IsStartElement("Message_lp")))
				{
					reader_p.ReadStartElement("Message_lp");
					Message_lp = Convert.ToString(serializer6.Deserialize(reader_p));
					reader_p.ReadEndElement();
				}
				reader_p.ReadStartElement("PaketType_lp");
				PaketType_lp = ((PaketTyp)(Convert.ToInt32(serializer7.Deserialize(reader_p))));
				reader_p.ReadEndElement();
				reader_p.ReadStartElement("WaitTimeNew_lp");
				WaitTimeNew_lpXML = Convert.ToString(serializer8.Deserialize(reader_p));
				reader_p.ReadEndElement();
				// Skips whitespace so the loop test sees the packet's closing tag.
				reader_p.MoveToContent();
			}
			// Consumes the packet's end tag so the calling reader continues after this element.
			reader_p.ReadEndElement();
		}

		/// <summary>
		/// Command_lp, PaketType_lp and WaitTimeNew_lp are always written, and the reference-typed
		/// fields only when they are not null. ReadXml expects elements in exactly this order, so
		/// adding or moving an element needs the same change in both methods.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			XmlSerializer serializer0 = new XmlSerializer(typeof(Command));
			XmlSerializer serializer1 = new XmlSerializer(typeof(ErrorInformation_cls));
			XmlSerializer serializer2 = new XmlSerializer(typeof(ExecutingJobInfo_cls));
			XmlSerializer serializer3 = new XmlSerializer(typeof(SerializableDictionary<FileType, FileInformation_cls>));
			XmlSerializer serializer4 = new XmlSerializer(typeof(HostInfo_cls));
			XmlSerializer serializer5 = new XmlSerializer(typeof(JobToExecute_cls));
			XmlSerializer serializer6 = new XmlSerializer(typeof(string));
			XmlSerializer serializer7 = new XmlSerializer(typeof(PaketTyp));
			XmlSerializer serializer8 = new XmlSerializer(typeof(string));

			writer.WriteStartElement("Command_lp");
			serializer0.Serialize(writer, Command_lp);
			writer.WriteEndElement();
			if ((ErrorInformation_lp != null))
			{
				writer.WriteStartElement("ErrorInformation_lp");
				serializer1.Serialize(writer, ErrorInformation_lp);
				writer.WriteEndElement();
			}
			if ((ExecutedJobInfo_lp != null))
			{
				writer.WriteStartElement("ExecutedJobInfo_lp");
				serializer2.Serialize(writer, ExecutedJobInfo_lp);
				writer.WriteEndElement();
			}
			if ((Files != null))
			{
				writer.WriteStartElement("Files");
				serializer3.Serialize(writer, Files);
				writer.WriteEndElement();
			}
			if ((HostInfo_lp != null))
			{
				writer.WriteStartElement("HostInfo_lp");
				serializer4.Serialize(writer, HostInfo_lp);
				writer.WriteEndElement();
			}
			if ((JobToExecute_lp != null))
			{
				writer.WriteStartElement("JobToExecute_lp");
				serializer5.Serialize(writer, JobToExecute_lp);
				writer.WriteEndElement();
			}
			if ((Message_lp != null))
			{
				writer.WriteStartElement("Message_lp");
				serializer6.Serialize(writer, Message_lp);
				writer.WriteEndElement();
			}
			writer.WriteStartElement("PaketType_lp");
			serializer7.Serialize(writer, PaketType_lp);
			writer.WriteEndElement();
			writer.WriteStartElement("WaitTimeNew_lp");
			serializer8.Serialize(writer, WaitTimeNew_lpXML);
			writer.WriteEndElement();
		}

		#endregion
	}

	/// <summary>
	/// Holds one attached file: its type, full path, name, local and UTC write times and its
	/// complete content. All of these are captured at construction or by ReadXml and are read-only
	/// afterwards.
	/// </summary>
	[Serializable()]
	public class FileInformation_cls : IXmlSerializable
	{
		#region "Constructors"
		/// <summary>
		/// XmlSerializer needs this constructor to create the instance before ReadXml fills the
		/// fields.
		/// </summary>
		public FileInformation_cls()
		{
		}

		/// <summary>
		/// Reads the entire file into memory with File.ReadAllBytes, and throws if the path does
		/// not exist or cannot be read. The bytes travel inside the XML, so the packet grows with
		/// the file.
		/// </summary>
		public FileInformation_cls(FileType fileType, FileInfo fileInfo)
		{
			FileType_lp = fileType;
			FileLastWriteTime_lp = fileInfo.LastWriteTime;
			FileLastWriteTimeUTC_lp = fileInfo.LastWriteTimeUtc;
			file_DpneLp = fileInfo.FullName;
			file_NELp = fileInfo.Name;
			FileContent_lp = File.ReadAllBytes(fileInfo.FullName);
		}
		#endregion
		#region "Properties"
		private FileType FileType_lp;

		public FileType FileType
		{
			get { return FileType_lp; }
		}
		private string file_DpneLp;

		public string File_DPNE
		{
			get { return file_DpneLp; }
		}
		private string file_NELp;

		public string File_NE
		{
			get { return file_NELp; }
		}
		private DateTime FileLastWriteTime_lp;

		public DateTime FileLastWriteTime
		{
			get { return FileLastWriteTime_lp; }
		}
		private DateTime FileLastWriteTimeUTC_lp;

		public DateTime FileLastWriteTimeUTC
		{
			get { return FileLastWriteTimeUTC_lp; }
		}
		private byte[] FileContent_lp;

		public byte[] FileContent
		{
			get { return FileContent_lp; }
		}
		#endregion
		#region "Methoden"
		/// <summary>
		/// FileType_lp is not compared, so two entries for the same file under different types
		/// count as equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if ((obj == null))
			{
				return false;
			}
			if ((ReferenceEquals(obj, this)))
			{
				return true;
			}
			if ((!(GetType() == (obj.GetType()))))
			{
				return false;
			}
			else
			{
				var tp = (FileInformation_cls)obj;
				if ((!JF_Tools.ObjectsAreEqual(file_DpneLp, tp.file_DpneLp)))
				{
					return false;
				}
				if ((!JF_Tools.ObjectsAreEqual(file_NELp, tp.file_NELp)))
				{
					return false;
				}
				if ((!JF_Tools.ObjectsAreEqual(FileLastWriteTime_lp, tp.FileLastWriteTime_lp)))
				{
					return false;
				}
				if ((!JF_Tools.ObjectsAreEqual(FileLastWriteTimeUTC_lp, tp.FileLastWriteTimeUTC_lp)))
				{
					return false;
				}
				if ((!JF_Tools.ObjectsAreEqual(FileContent_lp, tp.FileContent_lp)))
				{
					return false;
				}
				return true;
			}
		}

		public override string ToString()
		{
			return string.Format("FileType: {0}, FileName: {1}", FileType, File_NE);
		}

		#endregion

		#region "IXmlSerializable-Functions"
		public XmlSchema GetSchema()
		{
			return null;
		}


		/// <summary>
		/// Unlike the packet's reader, this one treats every element as required and in the exact
		/// order WriteXml writes it; ReadStartElement throws on any other name. The reader moves
		/// past the start tag before the empty check, so an empty element is consumed entirely.
		/// </summary>
		public void ReadXml(XmlReader reader)
		{
			XmlSerializer serializer0 = new XmlSerializer(typeof(FileType));
			XmlSerializer serializer1 = new XmlSerializer(typeof(DateTime));
			XmlSerializer serializer2 = new XmlSerializer(typeof(DateTime));
			XmlSerializer serializer3 = new XmlSerializer(typeof(string));
			XmlSerializer serializer4 = new XmlSerializer(typeof(string));
			XmlSerializer serializer5 = new XmlSerializer(typeof(byte[]));

			bool wasEmpty = reader.IsEmptyElement;
			reader.Read();
			if ((wasEmpty))
				return;

			// Each pass reads one full set of six elements; a second set would overwrite the
			// first.
			while ((reader.NodeType != System.Xml.XmlNodeType.EndElement))
			{
				reader.ReadStartElement("FileType_lp");
				FileType_lp = ((FileType)(Convert.ToInt32(serializer0.Deserialize(reader))));
				reader.ReadEndElement();
				reader.ReadStartElement("FileLastWriteTime_lp");
				FileLastWriteTime_lp = Convert.ToDateTime(serializer1.Deserialize(reader));
				reader.ReadEndElement();
				reader.ReadStartElement("FileLastWriteTimeUTC_lp");
				FileLastWriteTimeUTC_lp = Convert.ToDateTime(serializer2.Deserialize(reader));
				reader.ReadEndElement();
				reader.ReadStartElement("file_DpneLp");
				file_DpneLp = Convert.ToString(serializer3.Deserialize(reader));
				reader.ReadEndElement();
				reader.ReadStartElement("file_NELp");
				file_NELp = Convert.ToString(serializer4.Deserialize(reader));
				reader.ReadEndElement();
				reader.ReadStartElement("FileContent_lp");
				// XmlSerializer writes a byte array as base64 text, so the content grows by about
				// a third before compression.
				FileContent_lp = ((byte[])(serializer5.Deserialize(reader)));
				reader.ReadEndElement();
			}
			reader.ReadEndElement();
		}

		/// <summary>
		/// Writes all six fields unconditionally, in the order ReadXml reads them.
		/// </summary>
		public void WriteXml(XmlWriter writer)
		{
			XmlSerializer serializer0 = new XmlSerializer(typeof(FileType));
			XmlSerializer serializer1 = new XmlSerializer(typeof(DateTime));
			XmlSerializer serializer2 = new XmlSerializer(typeof(DateTime));
			XmlSerializer serializer3 = new XmlSerializer(typeof(string));
			XmlSerializer serializer4 = new XmlSerializer(typeof(string));
			XmlSerializer serializer5 = new XmlSerializer(typeof(byte[]));


			writer.WriteStartElement("FileType_lp");
			serializer0.Serialize(writer, FileType_lp);
			writer.WriteEndElement();
			writer.WriteStartElement("FileLastWriteTime_lp");
			serializer1.Serialize(writer, FileLastWriteTime_lp);
			writer.WriteEndElement();
			writer.WriteStartElement("FileLastWriteTimeUTC_lp");
			serializer2.Serialize(writer, FileLastWriteTimeUTC_lp);
			writer.WriteEndElement();
			writer.WriteStartElement("file_DpneLp");
			serializer3.Serialize(writer, file_DpneLp);
			writer.WriteEndElement();
			writer.WriteStartElement("file_NELp");
			serializer4.Serialize(writer, file_NELp);
			writer.WriteEndElement();
			writer.WriteStartElement("FileContent_lp");
			serializer5.Serialize(writer, FileContent_lp);
			writer.WriteEndElement();
		}

		#endregion
	}
}
