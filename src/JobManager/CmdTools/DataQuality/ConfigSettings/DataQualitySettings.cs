/*
 * These classes form a mutable tree of data-quality data. An item holds revisions, and each
 * revision holds datasets plus part-family, status and BOM-view sub-objects. Each dataset holds
 * named references and dataset versions referenced by folders. Constructors call
 * ResetToDefaultValues where one exists, so new objects start with empty strings and ready-made
 * lists instead of nulls. RelStateCheckSettings_cls is a separate, grid-editable rule that decides
 * whether a second-to-last release status is acceptable.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Windows;
// VALSALOR
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.Tools;
using VALSALOR.Tools.OrderedPropertyGrid;

namespace JobManager.CmdTools.DataQuality.ConfigSettings
{
	/// <summary>
	/// Root of the tree; its revisions and the wrapped ObjectData_cls are filled in by callers
	/// after construction.
	/// </summary>
	public class DataQualityItem_cls
	{
		#region Properties

		private List<DataQualityItemRev_cls> _ItemRevisions;
		public List<DataQualityItemRev_cls> ItemRevisions
		{
			get { return _ItemRevisions; }
			set { _ItemRevisions = value; }
		}


		private VALSALOR.PlmJobManager.JobServer.ObjectData_cls _ItemObject;
		public VALSALOR.PlmJobManager.JobServer.ObjectData_cls ItemObject
		{
			get { return _ItemObject; }
			set { _ItemObject = value; }
		}

		#endregion 

		#region Constructor

		public DataQualityItem_cls()
		{
			this.ResetToDefaultValues();
		}

		#endregion

		#region Methoden
		
		/// <summary>
		/// The list is cleared in place rather than replaced, so any code still holding the old
		/// ItemRevisions reference sees it emptied, while ItemObject always gets a fresh instance;
		/// the null branch is taken only on the first call from the constructor.
		/// </summary>
		public void ResetToDefaultValues()
		{
			if (this.ItemRevisions == null)
			{
				this.ItemRevisions = new List<DataQualityItemRev_cls>();
			}
			else
			{
				this.ItemRevisions.Clear();	
			}
			this.ItemObject = new ObjectData_cls();
		}
		
		#endregion

	}

	/// <summary>
	/// One revision of an item, carrying its datasets, release statuses and optional BOM data.
	/// </summary>
	public class DataQualityItemRev_cls
	{

		#region Properties

		private List<DataQualityDataset_cls> _DataSets;
		public List<DataQualityDataset_cls> DataSets
		{
			get { return _DataSets; }
			set { _DataSets = value; }
		}
		
		private VALSALOR.PlmJobManager.JobServer.ObjectData_cls _ItemRefObject;
		public VALSALOR.PlmJobManager.JobServer.ObjectData_cls ItemRefObject
		{
			get { return _ItemRefObject; }
			set { _ItemRefObject = value; }
		}
		
		private List<string> _ReleaseStatusList;
		public List<string> ReleaseStatusList
		{
			get { return _ReleaseStatusList; }
			set { _ReleaseStatusList = value; }
		}
		
		/// <summary>
		/// Unlike the other sub-objects this one is not created by the reset, so it stays null
		/// until a caller assigns it.
		/// </summary>
		private BOMData_cls _BomDataObj;
		public BOMData_cls BomDataObj
		{
			get { return _BomDataObj; }
			set { _BomDataObj = value; }
		}
		
		#endregion

		
		#region Properties
		
		private PartFamilyData_cls _PartFamilyDataObj;
		public PartFamilyData_cls PartFamilyDataObj
		{
			get { return _PartFamilyDataObj; }
			set { _PartFamilyDataObj = value; }
		}
		
		private StatusObject_cls _StatusObjectObj;
		public StatusObject_cls StatusObjectObj
		{
			get { return _StatusObjectObj; }
			set { _StatusObjectObj = value; }
		}
		
		private BomViewRevision_cls _BomViewRevisionObj;
		public BomViewRevision_cls BomViewRevisionObj
		{
			get { return _BomViewRevisionObj; }
			set { _BomViewRevisionObj = value; }
		}

		#endregion

		#region Constructor

		public DataQualityItemRev_cls()
		{
			this.ResetToDefaultValues();
		}
		#endregion

		#region Methoden

		/// <summary>
		/// DataSets is emptied in place, but ReleaseStatusList and the part-family, status and
		/// BOM-view objects are replaced by new instances, so references taken before a reset keep
		/// the old data. BomDataObj is set to null, so readers must check it after construction or
		/// reset.
		/// </summary>
		public void ResetToDefaultValues()
		{
			if (this.DataSets == null)
			{
				this.DataSets = new List<DataQualityDataset_cls>();
			}
			else
			{
				this.DataSets.Clear();
			}
			this.ItemRefObject = new ObjectData_cls();
			this.BomDataObj = null;
			this.ReleaseStatusList = new List<string>();
			this.PartFamilyDataObj = new PartFamilyData_cls();
			this.StatusObjectObj = new StatusObject_cls();
			this.BomViewRevisionObj = new BomViewRevision_cls();
		}
		#endregion

	}

	public class StatusObject_cls
	{
		#region Properties

		private string _Status;
		public string Status
		{
			get { return _Status; }
			set { _Status = value; }
		}
		
		private DateTime _ReleaseDate;
		public DateTime ReleaseDate
		{
			get { return _ReleaseDate; }
			set { _ReleaseDate = value; }
		}

		#endregion

		#region Constructor

		/// <summary>
		/// Only Status is initialized; ReleaseDate keeps default(DateTime), that is
		/// DateTime.MinValue, until assigned.
		/// </summary>
		public StatusObject_cls()
		{
			this.Status = "";
		}
		#endregion

	}

	public class BomViewRevision_cls
	{
		#region Properties

		private string _BOMViewPuid;
		public string BOMViewPuid
		{
			get { return _BOMViewPuid; }
			set { _BOMViewPuid = value; }
		}
		
		private StatusObject_cls _ReleaseStatus;
		public StatusObject_cls ReleaseStatus
		{
			get { return _ReleaseStatus; }
			set { _ReleaseStatus = value; }
		}

		#endregion 

		#region Constructor

		/// <summary>
		/// ReleaseStatus is created here, so a freshly built BOM view revision never has a null
		/// status object.
		/// </summary>
		public BomViewRevision_cls()
		{
			this.BOMViewPuid = "";
			this.ReleaseStatus = new StatusObject_cls();
		}
		#endregion

	}

	public class PartFamilyData_cls
	{
		#region Properties

		private string _Member_ItemId;
		public string Member_ItemId
		{
			get { return _Member_ItemId; }
			set { _Member_ItemId = value; }
		}
		
		private string _Member_IrId;
		public string Member_IrId
		{
			get { return _Member_IrId; }
			set { _Member_IrId = value; }
		}
		
		private string _Master_ItemId;
		public string Master_ItemId
		{
			get { return _Master_ItemId; }
			set { _Master_ItemId = value; }
		}
		
		private string _Master_IrId;
		public string Master_IrId
		{
			get { return _Master_IrId; }
			set { _Master_IrId = value; }
		}
		
		private string _PFMFolderName;
		public string PFMFolderName
		{
			get { return _PFMFolderName; }
			set { _PFMFolderName = value; }
		}
		
		private bool _isPartFamilyMember;
		public bool isPartFamilyMember
		{
			get { return _isPartFamilyMember; }
			set { _isPartFamilyMember = value; }
		}
		
		private bool _isPartFamilyMaster;
		public bool isPartFamilyMaster
		{
			get { return _isPartFamilyMaster; }
			set { _isPartFamilyMaster = value; }
		}
		#endregion

		#region Constructor

		public PartFamilyData_cls()
		{
			ResetToDefaultValues();
		}
		#endregion

		/// <summary>
		/// Resets all five identifier strings to empty and both flags to false, so a new object is
		/// neither member nor master.
		/// </summary>
		public void ResetToDefaultValues()
		{
			this.Member_ItemId = "";
			this.Member_IrId = "";
			this.Master_ItemId = "";
			this.Master_IrId = "";
			this.PFMFolderName = "";
			this.isPartFamilyMember = false;
			this.isPartFamilyMaster = false;
		}
	}

	/// <summary>
	/// A dataset inside a revision, with its named references and the versions that folders point
	/// to.
	/// </summary>
	public class DataQualityDataset_cls
	{

		#region Properties

		private List<DataQualityNamedRef_cls> _NamedRefs;
		public List<DataQualityNamedRef_cls> NamedRefs
		{
			get { return _NamedRefs; }
			set { _NamedRefs = value; }
		}

		private VALSALOR.PlmJobManager.JobServer.ObjectData_cls _DataSetObject;
		public VALSALOR.PlmJobManager.JobServer.ObjectData_cls DataSetObject
		{
			get { return _DataSetObject; }
			set { _DataSetObject = value; }
		}
		
		private List<DSVersionReffernecedByFolder_cls> _DSVersionsReffernecedByFolder;
		public List<DSVersionReffernecedByFolder_cls> DSVersionsReffernecedByFolder
		{
			get { return _DSVersionsReffernecedByFolder; }
			set { _DSVersionsReffernecedByFolder = value; }
		}

		#endregion        

		#region Constructor

		public DataQualityDataset_cls()
		{
			// This list is created only in the constructor and is not touched by
			// ResetToDefaultValues, so its entries survive a reset while NamedRefs does not.
			DSVersionsReffernecedByFolder = new List<DSVersionReffernecedByFolder_cls>();
			this.ResetToDefaultValues();
		}
		#endregion

		#region Methoden

		public void ResetToDefaultValues()
		{
			if (this.NamedRefs == null)
			{
				this.NamedRefs = new List<DataQualityNamedRef_cls>();
			}
			else
			{
				this.NamedRefs.Clear();
			}
			this.DataSetObject = new ObjectData_cls();
		}
		#endregion


	}

	/// <summary>
	/// Plain record of three strings, all starting empty rather than null.
	/// </summary>
	public class DSVersionReffernecedByFolder_cls
	{
		#region Properties

		private string _DSPuid;
		public string DSPuid
		{
			get { return _DSPuid; }
			set { _DSPuid = value; }
		}
		
		private string _DSVersionPuid;
		public string DSVersionPuid
		{
			get { return _DSVersionPuid; }
			set { _DSVersionPuid = value; }
		}
		
		private string _RefferenceObjectName;
		public string RefferenceObjectName
		{
			get { return _RefferenceObjectName; }
			set { _RefferenceObjectName = value; }
		}

		#endregion

		#region Constructor

		public DSVersionReffernecedByFolder_cls()
		{
			this.DSPuid = "";
			this.DSVersionPuid = "";
			this.RefferenceObjectName = "";
		}
		#endregion

	}


	/// <summary>
	/// Holds a single PUID string, reset to empty.
	/// </summary>
	public class DataQualityNamedRef_cls
	{
		#region Properties 

		private string _PUID;
		public string PUID
		{
			get { return _PUID; }
			set { _PUID = value; }
		}
		#endregion 

		#region Constructor

		public DataQualityNamedRef_cls()
		{
			this.ResetToDefaultValues();
		}
		#endregion

		#region Methoden

		public void ResetToDefaultValues()
		{
			this.PUID = "";
		}
		#endregion

	}

	/// <summary>
	/// The numbers in the DisplayName texts line up with the PropertyOrder values 10, 20 and 30
	/// given to the three properties.
	/// </summary>
	[TypeConverter(typeof(PropertySorter))]
	[DisplayName("Release Status Check Settings")]
	public class RelStateCheckSettings_cls
	{
		#region Properties

		private string _LastReleaseStatus;
		[DisplayName("1. last release status")]
		[Description("defines the last release status for the item revision")]
		[Category("Release Status Check Settings")]
		[PropertyOrder(10)]
		public string LastReleaseStatus
		{
			get { return _LastReleaseStatus; }
			set { _LastReleaseStatus = value; }
		}
		
		private string[] _allowed2LastRelStates;
		[DisplayName("2. allowed 2 last release states")]
		[Description("defines the allowed 2 last release states for the current last release status\r\n" +
					 "define one allowed status per line\r\n" +
					 "* -> any satus is allowed")]
		[Category("Release Status Check Settings")]
		[PropertyOrder(20)]
		public string[] allowed2LastRelStates
		{
			get { return _allowed2LastRelStates; }
			set { _allowed2LastRelStates = value; }
		}
		
		private string[] _notAllowed2LastRelStates;
		[DisplayName("3. NOT allowed 2 last release states")]
		[Description("defines the NOT allowed 2 last release states for the current last release status\r\n" +
					 "define one NOT allowed status per line\r\n" +
					 "* -> any satus is NOT allowed")]
		[Category("Release Status Check Settings")]
		[PropertyOrder(30)]
		public string[] notAllowed2LastRelStates
		{
			get { return _notAllowed2LastRelStates; }
			set { _notAllowed2LastRelStates = value; }
		}


		#endregion

		#region Method

		/// <summary>
		/// Reads only the two arrays and the argument; LastReleaseStatus is not consulted. The
		/// result is true only if some allowed entry is "*" or equals the argument, and no
		/// NOT-allowed entry is "*" or equals it. Example: allowed {"A","B"} and NOT-allowed {}
		/// with "B" gives true; allowed {"*"} and NOT-allowed {" B "} with "B" gives false. An
		/// empty allowed array always yields false.
		/// </summary>
		public bool CheckLastAnd2LastRelaseStatesAreOK(string secondLastReleaseSate_p)
		{
			bool retval = false;
			foreach(string allowed2LastState in this.allowed2LastRelStates)
			{
				// Entries are trimmed but the argument is not, and Equals compares ordinally, so
				// matching is case-sensitive and a null argument can only be matched by "*".
				if((allowed2LastState.Trim().Equals("*")) || (allowed2LastState.Trim().Equals (secondLastReleaseSate_p)))
				{
					retval = true;
					break;
				}
			}	
			
			bool retvalNOT = false;
			foreach(string notAllowed2LastState in this.notAllowed2LastRelStates)
			{
				if((notAllowed2LastState.Trim().Equals("*")) || (notAllowed2LastState.Trim().Equals (secondLastReleaseSate_p)))
				{
					retvalNOT = true;
					break;
				}
			}	
			// A NOT-allowed match overrides an allowed one, including a "*" in the allowed list.
			return retval && (!retvalNOT);
		}
		
		public override string ToString(){
			// Label built from LastReleaseStatus alone, so two settings with the same last status
			// print identically.
			return string.Format("release state: {0}",this.LastReleaseStatus);
		}
		#endregion
		
		#region Constructor

		/// <summary>
		/// Starting with empty arrays means both loops in the check run zero times instead of
		/// failing, so a default instance rejects every status.
		/// </summary>
		public RelStateCheckSettings_cls()
		{
			this.LastReleaseStatus = "";
			this.allowed2LastRelStates = new string[]{};
			this.notAllowed2LastRelStates = new string[]{};
		}

		#endregion
	}
}
