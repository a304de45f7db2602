using System;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// An Office Art record of the drawing records of a BIFF8 workbook ([MS-ODRAW] 2.2.1 OfficeArtRecordHeader): its
	/// version, instance, type and the length of its data, and the data its class reads and writes through the current
	/// record stream of the load or save manager. A container (<see cref="EscherContainerBase"/>) holds records of
	/// its own.
	/// </summary>
	internal abstract class EscherRecordBase : IEscherRecord
	{
		#region Constants

		/// <summary>The length of the header that starts each record.</summary>
		public const int HeaderLength = 8;

		#endregion // Constants

		#region Member Variables

		private readonly byte version;
		private readonly ushort instance;
		private uint recordLength;

		#endregion // Member Variables

		#region Constructor

		protected EscherRecordBase( byte version, ushort instance, uint recordLength )
		{
			this.version = version;
			this.instance = instance;
			this.recordLength = recordLength;
		}

		#endregion // Constructor

		#region Properties

		/// <summary>The instance of the record (what it holds depends on its type: a count, a shape type, an id).</summary>
		public ushort Instance
		{
			get { return this.instance; }
		}

		/// <summary>The length of the record's data, after its header.</summary>
		public uint RecordLength
		{
			get { return this.recordLength; }
			set { this.recordLength = value; }
		}

		public abstract EscherRecordType Type { get; }

		public byte Version
		{
			get { return this.version; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Reads the record's data from the current record stream, which stands at its start; what the record does not
		/// read is skipped.
		/// </summary>
		public virtual void Load( WorkbookLoadManagerExcel2003 loadManager )
		{
		}

		/// <summary>
		/// Writes the record's header to the current record stream; a record writes its data after it.
		/// </summary>
		public virtual void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			Biff8RecordStream stream = saveManager.CurrentRecordStream;
			stream.Write( (ushort)( ( this.version & 0x0F ) | ( this.instance << 4 ) ) );
			stream.Write( (ushort)this.Type );
			stream.Write( this.recordLength );
		}

		public override string ToString()
		{
			return string.Format( "{0} (version {1}, instance {2}, {3} bytes)", this.Type, this.version, this.instance, this.recordLength );
		}

		#region LoadRecord

		/// <summary>
		/// Reads the record at the position of the current record stream with the records it holds, as far as the
		/// stream's data goes, and returns it; null for a record of a type that is skipped. A call for a drawing record
		/// (no parent) while the drawing of the sheet goes on from the drawing record before reads on into that drawing
		/// and returns it.
		/// </summary>
		public static EscherRecordBase LoadRecord( WorkbookLoadManagerExcel2003 loadManager, EscherContainerBase parent )
		{
			DrawingContainer drawing = loadManager.CurrentDrawing;
			if ( parent == null && drawing != null && drawing.IsLoaded == false )
			{
				drawing.LoadChildren( loadManager );
				drawing.OnRecordLoaded( loadManager );
				return drawing;
			}

			Biff8RecordStream stream = loadManager.CurrentRecordStream;
			if ( stream.Length - stream.Position < HeaderLength )
			{
				stream.Position = stream.Length;
				return null;
			}

			ushort versionAndInstance = stream.ReadUInt16();
			EscherRecordType type = (EscherRecordType)stream.ReadUInt16();
			uint length = stream.ReadUInt32();
			long start = stream.Position;

			EscherRecordBase record = EscherRecordBase.CreateRecord( type, (byte)( versionAndInstance & 0x0F ), (ushort)( versionAndInstance >> 4 ), length );

			EscherContainerBase container = record as EscherContainerBase;
			if ( container != null )
			{
				container.LoadContainer( loadManager, parent );

				// A drawing that starts in this record takes note of the data of the record.
				if ( record == loadManager.CurrentDrawing )
					loadManager.CurrentDrawing.OnRecordLoaded( loadManager );

				return record;
			}

			if ( record != null )
				record.Load( loadManager );

			stream.Position = Math.Min( stream.Length, start + length );
			return record;
		}

		// The record of the type; null for a type that is skipped.
		private static EscherRecordBase CreateRecord( EscherRecordType type, byte version, ushort instance, uint length )
		{
			switch ( type )
			{
				case EscherRecordType.DrawingGroupContainer: return new DrawingGroupContainer( version, instance, length );
				case EscherRecordType.BStoreContainer: return new BStoreContainer( version, instance, length );
				case EscherRecordType.DrawingContainer: return new DrawingContainer( version, instance, length );
				case EscherRecordType.GroupContainer: return new GroupContainer( version, instance, length );
				case EscherRecordType.ShapeContainer: return new ShapeContainer( version, instance, length );
				case EscherRecordType.SolverContainer: return new SolverContainer( version, instance, length );
				case EscherRecordType.BStoreEntry: return new BStoreEntry( version, instance, length );
				case EscherRecordType.GroupShape: return new GroupShape( version, instance, length );
				case EscherRecordType.Shape: return new Shape( version, instance, length );
				case EscherRecordType.PropertyTable1: return new PropertyTable1( version, instance, length );
				case EscherRecordType.PropertyTable2: return new PropertyTable2( version, instance, length );
				case EscherRecordType.PropertyTable3: return new PropertyTable3( version, instance, length );
				case EscherRecordType.ChildAnchor: return new ChildAnchor( version, instance, length );
				case EscherRecordType.ClientAnchor: return new ClientAnchor( version, instance, length );
				case EscherRecordType.CalloutRule: return new CalloutRule( version, instance, length );
				case EscherRecordType.Regroup: return new Regroup( version, instance, length );
				case EscherRecordType.Selections: return new Selections( version, instance, length );
				default: return null;
			}
		}

		#endregion // LoadRecord

		#endregion // Methods
	}
}
