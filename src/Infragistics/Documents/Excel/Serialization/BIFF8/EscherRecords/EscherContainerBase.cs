using System.Collections.Generic;

namespace Infragistics.Documents.Excel.Serialization.BIFF8.EscherRecords
{
	/// <summary>
	/// An Office Art container record ([MS-ODRAW] 2.2.1, version 0xF): the records it holds follow its header, and
	/// its length is theirs with their headers. The drawing of a sheet is one container whose data runs on through the
	/// sheet's drawing records (the OBJ and TXO records of its shapes between them), so a container that the data of
	/// the current record stream ends in goes on in the next drawing record.
	/// </summary>
	internal abstract class EscherContainerBase : EscherRecordBase
	{
		#region Member Variables

		private readonly List<EscherRecordBase> children = new List<EscherRecordBase>();
		private EscherContainerBase parent;
		private long endOffset;
		private bool isLoaded;

		#endregion // Member Variables

		#region Constructor

		protected EscherContainerBase( byte version, ushort instance, uint recordLength )
			: base( version, instance, recordLength )
		{
		}

		/// <summary>
		/// Makes a container for saving; its length is that of the records added to it.
		/// </summary>
		protected EscherContainerBase( ushort instance )
			: base( 0x0F, instance, 0 )
		{
		}

		#endregion // Constructor

		#region Properties

		public List<EscherRecordBase> Children
		{
			get { return this.children; }
		}

		/// <summary>Whether all the records of the container have been read.</summary>
		public bool IsLoaded
		{
			get { return this.isLoaded; }
		}

		/// <summary>The container that holds this one (null for a container of a drawing record).</summary>
		public EscherContainerBase Parent
		{
			get { return this.parent; }
		}

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Adds a record to a container being made for saving.
		/// </summary>
		public void Add( EscherRecordBase record )
		{
			this.children.Add( record );
			this.RecordLength += HeaderLength + record.RecordLength;
		}

		// Reads the container whose header has been read (EscherRecordBase.LoadRecord).
		internal void LoadContainer( WorkbookLoadManagerExcel2003 loadManager, EscherContainerBase parent )
		{
			this.parent = parent;
			this.OnLoading( loadManager );
			this.endOffset = EscherContainerBase.GetOffset( loadManager ) + this.RecordLength;
			this.LoadChildren( loadManager );
		}

		/// <summary>
		/// Reads the records of the container until its data or that of the current record stream ends: a container
		/// left open in the record before goes on first.
		/// </summary>
		internal void LoadChildren( WorkbookLoadManagerExcel2003 loadManager )
		{
			Biff8RecordStream stream = loadManager.CurrentRecordStream;

			EscherContainerBase openChild = this.children.Count == 0 ? null : this.children[ this.children.Count - 1 ] as EscherContainerBase;
			if ( openChild != null && openChild.isLoaded == false )
			{
				openChild.LoadChildren( loadManager );
				if ( openChild.isLoaded == false )
					return;
			}

			while ( EscherContainerBase.GetOffset( loadManager ) < this.endOffset && stream.Position + HeaderLength <= stream.Length )
			{
				EscherRecordBase child = EscherRecordBase.LoadRecord( loadManager, this );
				if ( child == null )
					continue;

				this.children.Add( child );
				this.OnChildLoaded( loadManager, child );

				EscherContainerBase childContainer = child as EscherContainerBase;
				if ( childContainer != null && childContainer.isLoaded == false )
					return;
			}

			if ( EscherContainerBase.GetOffset( loadManager ) >= this.endOffset )
				this.isLoaded = true;
		}

		/// <summary>
		/// Called when the header of the container has been read, before its records.
		/// </summary>
		protected virtual void OnLoading( WorkbookLoadManagerExcel2003 loadManager )
		{
		}

		/// <summary>
		/// Called when a record of the container has been read (a container as far as the current record goes).
		/// </summary>
		protected virtual void OnChildLoaded( WorkbookLoadManagerExcel2003 loadManager, EscherRecordBase child )
		{
		}

		/// <summary>
		/// Writes the header and the records of the container.
		/// </summary>
		public override void Save( WorkbookSaveManagerExcel2003 saveManager )
		{
			base.Save( saveManager );

			foreach ( EscherRecordBase child in this.children )
				child.Save( saveManager );
		}

		// The position in the data of the drawing being read: the data of the drawing records before the current one
		// and the position in the current one.
		private static long GetOffset( WorkbookLoadManagerExcel2003 loadManager )
		{
			DrawingContainer drawing = loadManager.CurrentDrawing;
			return ( drawing == null ? 0 : drawing.LengthOfEarlierRecords ) + loadManager.CurrentRecordStream.Position;
		}

		#endregion // Methods
	}
}
