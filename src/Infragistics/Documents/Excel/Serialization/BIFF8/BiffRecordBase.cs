using System;
using Infragistics.Documents.Core;

namespace Infragistics.Documents.Excel.Serialization.BIFF8
{
	/// <summary>
	/// A record of a BIFF workbook stream of the record type <typeparamref name="TType"/>, loaded by the load manager
	/// <typeparamref name="TLoadManager"/> and saved by the save manager <typeparamref name="TSaveManager"/>.
	/// </summary>
	internal abstract class BiffRecordBase<TType, TLoadManager, TSaveManager>
	{
		#region Properties

		/// <summary>Returns false for the records a file's encryption leaves as they are.</summary>
		public virtual bool CanBeEncrypted { get { return true; } }

		/// <summary>Returns true if the record is loaded through <see cref="LoadAsync"/>.</summary>
		public virtual bool IsAsyncLoadingSupported { get { return false; } }

		/// <summary>Returns type of this record.</summary>
		public abstract TType Type { get; }

		#endregion // Properties

		#region Methods

		/// <summary>
		/// Creates the record of the type with the callback, or returns null for a record type the callback does not
		/// know (the record is skipped).
		/// </summary>
		public static BiffRecordBase<TType, TLoadManager, TSaveManager> GetBiffRecord( TType type, Func<TType, BiffRecordBase<TType, TLoadManager, TSaveManager>> createRecordCallback )
		{
			return createRecordCallback( type );
		}

		/// <summary>Loads this record from the current record stream of the load manager.</summary>
		public abstract void Load( TLoadManager loadManager );

		/// <summary>Loads this record; the work item, if any, finishes the loading.</summary>
		public virtual WorkItem LoadAsync( TLoadManager loadManager )
		{
			this.Load( loadManager );
			return null;
		}

		/// <summary>Saves this record to the current record stream of the save manager.</summary>
		public abstract void Save( TSaveManager saveManager );

		/// <summary>Saves this record; the work item, if any, finishes the saving.</summary>
		public virtual WorkItem SaveAsync( TSaveManager saveManager )
		{
			this.Save( saveManager );
			return null;
		}

		#endregion // Methods
	}
}
