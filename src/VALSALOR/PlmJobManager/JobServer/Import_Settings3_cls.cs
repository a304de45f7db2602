/*
 * Holds the import settings that a property grid edits and that are stored as XML, and turns six
 * CAD-family flags into a dataset object-type list and into quoted, comma-separated value strings
 * for SQL scripts. Reading ObjectTypeLists brings the shared list in line with the flags: it adds
 * the predefined entries of each enabled family and removes those of each disabled one. The
 * SQL-string properties read that property rather than the field, so they always work on a list
 * that matches the current flags. GetFromXmlData and GetAsXml convert to and from XML. The
 * constructor must create the list before anything reads it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Web;
using System.Xml.Serialization;
using VALSALOR.Tools;
using OrderedPropertyGrid = VALSALOR.Tools.OrderedPropertyGrid;

namespace VALSALOR.PlmJobManager.JobServer
{
	/// <summary>
	/// Besides being marked serializable, instances are turned into XML and back through JF_Tools
	/// in GetAsXml and GetFromXmlData.
	/// </summary>
	[Serializable()]
	public class Import_Settings3_cls
	{
		
		#region "Category01 - Import DS Types"

		/// <summary>
		/// The leading number in each category name keeps the categories in a fixed order in a grid
		/// that sorts them by name.
		/// </summary>
		private const string Category01 = "1 - Import DS Types";

		/// <summary>
		/// ResetToDefaultValues sets this to true, so NX is the only family enabled by default. It
		/// drives the nine NX entries in the ObjectTypeLists getter and the 'NX' prefix in
		/// ImpDsTypes.
		/// </summary>
		private bool _ImpDsTypeNx; 
		[DisplayName("1-NX"),
		Description("NX Datasets"),
		Category(Category01),
		OrderedPropertyGrid.PropertyOrder(1)] 
		public bool ImpDsTypeNx { get { return _ImpDsTypeNx; } set { _ImpDsTypeNx = value; } }

		/// <summary>
		/// When true, the getter adds three Ideas entries (part, assembly, drawing) and ImpDsTypes
		/// adds 'Ideas'. When false, the getter removes those entries.
		/// </summary>
		private bool _ImpDsTypeIdeas; 
		[DisplayName("2-Ideas"),
		Description("2 - Ideas Datasets"),
		Category(Category01),
		OrderedPropertyGrid.PropertyOrder(2)] 
		public bool ImpDsTypeIdeas { get { return _ImpDsTypeIdeas; } set { _ImpDsTypeIdeas = value; } }

		/// <summary>
		/// Controls three ProE entries and the 'ProE' token in ImpDsTypes, in the same
		/// add-or-remove way as the other family flags.
		/// </summary>
		private bool _ImpDsTypeProE; 
		[DisplayName("3-ProE"),
		Description("ProE Datasets"),
		Category(Category01),
		OrderedPropertyGrid.PropertyOrder(3)] 
		public bool ImpDsTypeProE { get { return _ImpDsTypeProE; } set { _ImpDsTypeProE = value; } }

		/// <summary>
		/// Controls three Catia entries and the 'Catia' token in ImpDsTypes.
		/// </summary>
		private bool _ImpDsTypeCatia; 
		[DisplayName("4-Catia"),
		Description("Catia Datasets"),
		Category(Category01),
		OrderedPropertyGrid.PropertyOrder(4)] 
		public bool ImpDsTypeCatia { get { return _ImpDsTypeCatia; } set { _ImpDsTypeCatia = value; } }

		/// <summary>
		/// Controls two JT entries, part and assembly, and the 'JT' token in ImpDsTypes.
		/// </summary>
		private bool _ImpDsTypeJt; 
		[DisplayName("5-JT"),
		Description("JT Datasets"),
		Category(Category01),
		OrderedPropertyGrid.PropertyOrder(5)] 
		public bool ImpDsTypeJt { get { return _ImpDsTypeJt; } set { _ImpDsTypeJt = value; } }

		/// <summary>
		/// Controls two STEP entries and the 'STEP' token in ImpDsTypes. It also makes the
		/// dataset-type site string start with 'STEP','StepAssembly'.
		/// </summary>
		private bool _ImpDsTypeStep; 
		[DisplayName("6-Step"),
		Description("Step Datasets"),
		Category(Category01),
		OrderedPropertyGrid.PropertyOrder(6)] 
		public bool ImpDsTypeStep { get { return _ImpDsTypeStep; } set { _ImpDsTypeStep = value; } }



		/// <summary>
		/// Backing list that the property grid editor changes in place. The constructor creates it,
		/// and the setter replaces it with no check. The getter dereferences it on every read, so
		/// it has to be non-null by then.
		/// </summary>
		private DatsetObjectTypesList_cls ObjectTypeLists_lp;
		/// <summary>
		/// The custom editor edits this object. Because the getter changes the list, every read (by
		/// the grid, the editor, the SQL-string properties or a serializer) first brings it in line
		/// with the six flags.
		/// </summary>
		[DisplayName("7-ObjectType List"),
		Description("Please define the ObjectTypes which should be import\r\n" +
		            "#Example for one Object: 'NX', 'UGMASTER', 'master (UGMASTER)', 'UGMASTER', 'Master', 'UGMASTER', 'UGPART'"),
		Category(Category01),
		OrderedPropertyGrid.PropertyOrder(4)]
		[Editor(typeof(ProcessGroupConfig.ObjectTypeDefinitions_Editor_cls), typeof(UITypeEditor))]
		public DatsetObjectTypesList_cls ObjectTypeLists
		{
			// A fresh set of 22 predefined entries is built on each read: 9 NX, 3 Ideas, 3 ProE, 3
			// Catia, 2 JT and 2 STEP. For each family, an enabled flag appends each entry whose
			// Name is not yet in TC_Objecttypes (compared case-insensitively). A disabled flag
			// deletes every entry with that Name. Entries with other names, such as ones added by
			// hand, are never touched here.
			get
			{
				//New behavior: to handle selected dstypes from checkboxes *Start*
				TCDatsetObjectTyp tcDstObjNX = new TCDatsetObjectTyp("NX", "UGMASTER", "master (UGMASTER)", "UGMASTER", "Master", "UGMASTER", "UGPART");
				// Each NX entry has "UGPART" as its last argument. The special-case comment in
				// ImpDsTypes relies on some NX entries sharing a value, which is why that output
				// is deduplicated.
				TCDatsetObjectTyp tcDstObjNX1 = new TCDatsetObjectTyp("NX", "UGPART", "spec. (UGPART)", "UGPART", "Spec.", "UGPART", "UGPART");
				TCDatsetObjectTyp tcDstObjNX2 = new TCDatsetObjectTyp("NX", "UGALTREP", "altrep. (UGALTREP)", "UGALTREP", "Altr.", "UGALTREP", "UGPART");
				TCDatsetObjectTyp tcDstObjNX3 = new TCDatsetObjectTyp("NX", "UGSCENARIO", "scenar.Fem (UGSCENARIO)", "UGSCENARIO", "Scenar.", "UGSCENARIO", "UGPART");
				TCDatsetObjectTyp tcDstObjNX4 = new TCDatsetObjectTyp("NX", "UGMANIFESTATION", "manifes. (UGMANIFESTATION)", "UGMANIFESTATION", "Manif.", "UGMANIFESTATION", "UGPART");
				TCDatsetObjectTyp tcDstObjNX5 = new TCDatsetObjectTyp("NX", "NXSIMULATION", "simul. (NXSIMULATION)", "NXSIMULATION", "Simul.", "NXSIMULATION", "UGPART");
				TCDatsetObjectTyp tcDstObjNX6 = new TCDatsetObjectTyp("NX", "CAEGEOM", "cae.Geom (CAEGEOM)", "CAEGEOM", "CAEgeom", "CAEGEOM", "UGPART");
				TCDatsetObjectTyp tcDstObjNX7 = new TCDatsetObjectTyp("NX", "CAEMESH", "cae.Mesh (CAEMESH)", "CAEMESH", "CAEmesh", "CAEMesh", "UGPART");
				// This is the last NX entry. The order of the nine NX entries is the order in
				// which they are appended to an empty list.
				TCDatsetObjectTyp tcDstObjNX8 = new TCDatsetObjectTyp("NX", "CAESOLUTION", "cae.Solu. (CAESOLUTION)", "CAESOLUTION", "CAESolu.", "CAESolution", "UGPART");

				// For Ideas and the families below, the second and fourth arguments come from an
				// enum member name in upper case. For example, IdeasPart.ToString().ToUpper()
				// gives "IDEASPART".
				TCDatsetObjectTyp tcDstIdeaPart = new TCDatsetObjectTyp("Ideas", NameMapping.UgDataSetTypeNamesTc_Enum.IdeasPart.ToString().ToUpper(), "i-deas.SP (i-deas Singlepart)", NameMapping.UgDataSetTypeNamesTc_Enum.IdeasPart.ToString().ToUpper(), "id.SP", "IdeasPart", "IdeasPart");
				TCDatsetObjectTyp tcDstIdeaAssembly = new TCDatsetObjectTyp("Ideas", NameMapping.UgDataSetTypeNamesTc_Enum.IdeasAssembly.ToString().ToUpper(), "i-deas.AS (i-deas Assembly)", NameMapping.UgDataSetTypeNamesTc_Enum.IdeasAssembly.ToString().ToUpper(), "id.AS", "IdeasAssembly", "IdeasAssembly");
				TCDatsetObjectTyp tcDstIdeaDrawing = new TCDatsetObjectTyp("Ideas", NameMapping.UgDataSetTypeNamesTc_Enum.IdeasDrawing.ToString().ToUpper(), "i-deas.DRW (i-deas Drawing)", NameMapping.UgDataSetTypeNamesTc_Enum.IdeasDrawing.ToString().ToUpper(), "id.DRW", "IdeasDrawing", "IdeasDrawing");

				// Unlike the NX entries, each ProE entry has its own last argument: "PrtFile",
				// "CyretixFile" or "DrwFile".
				TCDatsetObjectTyp tcDstProPart = new TCDatsetObjectTyp("ProE", NameMapping.UgDataSetTypeNamesTc_Enum.ProPrt.ToString().ToUpper(), "ProE.SP (ProE Singlepart)", NameMapping.UgDataSetTypeNamesTc_Enum.ProPrt.ToString().ToUpper(), "pe.SP", "ProPrt", "PrtFile");
				TCDatsetObjectTyp tcDstProAssembly = new TCDatsetObjectTyp("ProE", NameMapping.UgDataSetTypeNamesTc_Enum.ProCyretix.ToString().ToUpper(), "ProE.AP (ProE Assembly)", NameMapping.UgDataSetTypeNamesTc_Enum.ProCyretix.ToString().ToUpper(), "pe.AS", "ProCyretix", "CyretixFile");
				TCDatsetObjectTyp tcDstProDrawing = new TCDatsetObjectTyp("ProE", NameMapping.UgDataSetTypeNamesTc_Enum.ProDrw.ToString().ToUpper(), "ProE.DRW (ProE Drawing)", NameMapping.UgDataSetTypeNamesTc_Enum.ProDrw.ToString().ToUpper(), "pe.DRW", "ProDrw", "DrwFile");

				TCDatsetObjectTyp tcDstCatPart = new TCDatsetObjectTyp("Catia", NameMapping.UgDataSetTypeNamesTc_Enum.CATPart.ToString().ToUpper(), "Catia.SP (Catia Singlepart)", NameMapping.UgDataSetTypeNamesTc_Enum.CATPart.ToString().ToUpper(), "ca.SP", "CATPart", "catpart");
				TCDatsetObjectTyp tcDstCatAssembly = new TCDatsetObjectTyp("Catia", NameMapping.UgDataSetTypeNamesTc_Enum.CATProduct.ToString().ToUpper(), "Catia.AP (Catia Assembly)", NameMapping.UgDataSetTypeNamesTc_Enum.CATProduct.ToString().ToUpper(), "ca.AP", "CATProduct", "catproduct");
				TCDatsetObjectTyp tcDstCatDrawing = new TCDatsetObjectTyp("Catia", NameMapping.UgDataSetTypeNamesTc_Enum.CATDrawing.ToString().ToUpper(), "Catia.DRW (Catia Drawing)", NameMapping.UgDataSetTypeNamesTc_Enum.CATDrawing.ToString().ToUpper(), "ca.DRW", "CATDrawing", "catdrawing");

				// There are only two JT entries, for part and assembly, and no drawing entry.
				TCDatsetObjectTyp tcDstJtPart = new TCDatsetObjectTyp("JT", NameMapping.UgDataSetTypeNamesTc_Enum.DirectModel.ToString().ToUpper(), "JT.SP (DirectModel)", NameMapping.UgDataSetTypeNamesTc_Enum.DirectModel.ToString().ToUpper(), "jt.SP", "DirectModel", "JTPART");
				TCDatsetObjectTyp tcDstJtAssembly = new TCDatsetObjectTyp("JT", NameMapping.UgDataSetTypeNamesTc_Enum.DirectModelAssembly.ToString().ToUpper(), "JT.AP (DirectModelAssembly)", NameMapping.UgDataSetTypeNamesTc_Enum.DirectModelAssembly.ToString().ToUpper(), "jt.AP", "DirectModelAssembly", "ConfiguredAssembly");

				// The family argument here is "STEP", upper case, which matches the 'STEP' token
				// that ImpDsTypes emits for this flag.
				TCDatsetObjectTyp tcDstStepPart = new TCDatsetObjectTyp("STEP", NameMapping.UgDataSetTypeNamesTc_Enum.STEP.ToString().ToUpper(), "STEP.SP data eXcange (.stp)", NameMapping.UgDataSetTypeNamesTc_Enum.STEP.ToString().ToUpper(), "stp.SP", "STEP", "STEP");
				TCDatsetObjectTyp tcDstStepAssembly = new TCDatsetObjectTyp("STEP", NameMapping.UgDataSetTypeNamesTc_Enum.StepAssemblyFile.ToString().ToUpper(), "STEP.Assembly data eXcange (.stp)", NameMapping.UgDataSetTypeNamesTc_Enum.StepAssemblyFile.ToString().ToUpper(), "stp.AP", "StepAssembly", "StepAssemblyFile");


					//NX
					if (ImpDsTypeNx==true)
					{
						// This Any check is what makes repeated reads idempotent. With NX enabled
						// and an empty list, the first read appends nine entries and a second read
						// appends none.
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstObjNX);
							// Items is kept parallel to TC_Objecttypes. Each added entry also puts
							// its DataSetObjectType into Items, so the two lists grow together.
							ObjectTypeLists_lp.Items.Add(tcDstObjNX.DataSetObjectType);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX1.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstObjNX1);
							ObjectTypeLists_lp.Items.Add(tcDstObjNX1.DataSetObjectType);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX2.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstObjNX2);
							ObjectTypeLists_lp.Items.Add(tcDstObjNX2.DataSetObjectType);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX3.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstObjNX3);
							ObjectTypeLists_lp.Items.Add(tcDstObjNX3.DataSetObjectType);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX4.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstObjNX4);
							ObjectTypeLists_lp.Items.Add(tcDstObjNX4.DataSetObjectType);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX5.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstObjNX5);
							ObjectTypeLists_lp.Items.Add(tcDstObjNX5.DataSetObjectType);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX6.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstObjNX6);
							ObjectTypeLists_lp.Items.Add(tcDstObjNX6.DataSetObjectType);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX7.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstObjNX7);
							ObjectTypeLists_lp.Items.Add(tcDstObjNX7.DataSetObjectType);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX8.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstObjNX8);
							ObjectTypeLists_lp.Items.Add(tcDstObjNX8.DataSetObjectType);
						}

					}
					else
					{
						// Disabled branch: an entry is removed only if an entry with a matching
						// Name exists. A hand-made entry that happens to share a predefined Name
						// is therefore removed too.
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX.Name, true) == 0) == true)
						{
							// RemoveAll deletes every entry with the same name, including
							// duplicates, not only the first one.
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstObjNX.Name, true) == 0);
							// Items is matched on DataSetObjectType.Name, not on the entry Name,
							// so both parallel lists lose the corresponding element.
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstObjNX.DataSetObjectType.Name, true) == 0);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX1.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstObjNX1.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstObjNX1.DataSetObjectType.Name, true) == 0);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX2.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstObjNX2.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstObjNX2.DataSetObjectType.Name, true) == 0);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX3.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstObjNX3.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstObjNX3.DataSetObjectType.Name, true) == 0);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX4.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstObjNX4.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstObjNX4.DataSetObjectType.Name, true) == 0);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX5.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstObjNX5.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstObjNX5.DataSetObjectType.Name, true) == 0);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX6.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstObjNX6.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstObjNX6.DataSetObjectType.Name, true) == 0);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX7.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstObjNX7.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstObjNX7.DataSetObjectType.Name, true) == 0);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstObjNX8.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstObjNX8.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstObjNX8.DataSetObjectType.Name, true) == 0);
						}
					}

					//Ideas
					if (ImpDsTypeIdeas == true)
					{
						// Ideas enabled: the part, assembly and drawing entries are appended in
						// that order when missing.
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstIdeaPart.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstIdeaPart);
							ObjectTypeLists_lp.Items.Add(tcDstIdeaPart.DataSetObjectType);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstIdeaAssembly.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstIdeaAssembly);
							ObjectTypeLists_lp.Items.Add(tcDstIdeaAssembly.DataSetObjectType);
						}

						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstIdeaDrawing.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstIdeaDrawing);
							ObjectTypeLists_lp.Items.Add(tcDstIdeaDrawing.DataSetObjectType);
						}

					}
					else
					{
						// Ideas disabled: all three Ideas entries are removed from both lists if
						// present.
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstIdeaPart.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstIdeaPart.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstIdeaPart.DataSetObjectType.Name, true) == 0);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstIdeaAssembly.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstIdeaAssembly.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstIdeaAssembly.DataSetObjectType.Name, true) == 0);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstIdeaDrawing.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstIdeaDrawing.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstIdeaDrawing.DataSetObjectType.Name, true) == 0);
						}
					}

					//ProE
					if (ImpDsTypeProE == true)
					{
						// ProE enabled: the three ProE entries are appended when missing. The
						// appended position depends on when the flag was switched on, which in
						// turn sets the order of the SQL strings.
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstProPart.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstProPart);
							ObjectTypeLists_lp.Items.Add(tcDstProPart.DataSetObjectType);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstProAssembly.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstProAssembly);
							ObjectTypeLists_lp.Items.Add(tcDstProAssembly.DataSetObjectType);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstProDrawing.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstProDrawing);
							ObjectTypeLists_lp.Items.Add(tcDstProDrawing.DataSetObjectType);
						}
					}
					else
					{
						// ProE disabled: matching entries are removed from TC_Objecttypes and
						// Items.
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstProPart.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstProPart.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstProPart.DataSetObjectType.Name, true) == 0);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstProAssembly.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstProAssembly.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstProAssembly.DataSetObjectType.Name, true) == 0);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstProDrawing.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstProDrawing.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstProDrawing.DataSetObjectType.Name, true) == 0);
						}
					}

					//Catia
					if (ImpDsTypeCatia == true)
					{
						// Catia enabled: part, assembly and drawing entries are appended when
						// missing.
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstCatPart.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstCatPart);
							ObjectTypeLists_lp.Items.Add(tcDstCatPart.DataSetObjectType);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstCatAssembly.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstCatAssembly);
							ObjectTypeLists_lp.Items.Add(tcDstCatAssembly.DataSetObjectType);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstCatDrawing.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstCatDrawing);
							ObjectTypeLists_lp.Items.Add(tcDstCatDrawing.DataSetObjectType);
						}
					}
					else
					{
						// Catia disabled: all three Catia entries are removed by name.
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstCatPart.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstCatPart.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstCatPart.DataSetObjectType.Name, true) == 0);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstCatAssembly.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstCatAssembly.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstCatAssembly.DataSetObjectType.Name, true) == 0);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstCatDrawing.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstCatDrawing.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstCatDrawing.DataSetObjectType.Name, true) == 0);
						}
					}

					//Jt
					if (ImpDsTypeJt == true)
					{
						// JT enabled: the part and assembly entries are appended when missing.
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstJtPart.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstJtPart);
							ObjectTypeLists_lp.Items.Add(tcDstJtPart.DataSetObjectType);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstJtAssembly.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstJtAssembly);
							ObjectTypeLists_lp.Items.Add(tcDstJtAssembly.DataSetObjectType);
						}
					}
					else
					{
						// JT disabled: both JT entries are removed by name.
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstJtPart.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstJtPart.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstJtPart.DataSetObjectType.Name, true) == 0);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstJtAssembly.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstJtAssembly.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstJtAssembly.DataSetObjectType.Name, true) == 0);
						}
					}

					//Step
					if (ImpDsTypeStep == true)
					{
						// STEP enabled: the part and assembly entries are appended when missing.
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstStepPart.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstStepPart);
							ObjectTypeLists_lp.Items.Add(tcDstStepPart.DataSetObjectType);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstStepAssembly.Name, true) == 0) == false)
						{
							ObjectTypeLists_lp.TC_Objecttypes.Add(tcDstStepAssembly);
							ObjectTypeLists_lp.Items.Add(tcDstStepAssembly.DataSetObjectType);
						}
					}
					else
					{
						// STEP disabled: both STEP entries are removed by name. With every flag
						// false, only entries with non-predefined names remain.
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstStepPart.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstStepPart.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstStepPart.DataSetObjectType.Name, true) == 0);
						}
						if (ObjectTypeLists_lp.TC_Objecttypes.Any(x => string.Compare(x.Name, tcDstStepAssembly.Name, true) == 0) == true)
						{
							ObjectTypeLists_lp.TC_Objecttypes.RemoveAll(x => string.Compare(x.Name, tcDstStepAssembly.Name, true) == 0);
							ObjectTypeLists_lp.Items.RemoveAll(x => string.Compare(x.Name, tcDstStepAssembly.DataSetObjectType.Name, true) == 0);
						}
					}
				//New behavior: to handle selected dstypes from checkboxes *End*

				return ObjectTypeLists_lp;
			}
			
			set
			{
				ObjectTypeLists_lp = value;
			}
		}
		#endregion "End of Category01 - Import DS Types"

		#region "Category02 - Import DS Types TC.SQL Script handling"

		/// <summary>
		/// Properties in this category produce text that is put into SQL scripts. None has a
		/// setter, so each value is recomputed from the flags and the list on every read.
		/// </summary>
		private const string Category02 = "2 - Import DS Types TC.SQL Script handling";

		/// <summary>
		/// Output is the quoted family tokens followed by the DS_Types of active entries. A value
		/// already present in quotes is never added again.
		/// </summary>
		[DisplayName("1 - List of DS.Types to import into JobManger"),
		Description("to import into JobManger"),
		Category(Category02),
		OrderedPropertyGrid.PropertyOrder(1)]
		public string ImpDsTypes
		{
			// Example: with NX and Catia enabled, the prefix is 'NX','Catia', and each new
			// DS_Types value is appended after it. With every flag false and no active entries,
			// the result is an empty string.
			get
			{
				string _temp_p = "";
				// Plain assignment is enough here because NX is the first token, and the string is
				// still empty at this point.
				if (ImpDsTypeNx == true)
				{
					_temp_p = "'NX',";
				}
				if (ImpDsTypeIdeas == true)
				{
					_temp_p = _temp_p + "'Ideas',";
				}
				if (ImpDsTypeProE == true)
				{
					_temp_p = _temp_p + "'ProE',";
				}
				if (ImpDsTypeCatia == true)
				{
					_temp_p = _temp_p + "'Catia',";
				}
				if (ImpDsTypeJt == true)
				{
					_temp_p = _temp_p + "'JT',";
				}
				if (ImpDsTypeStep == true)
				{
					_temp_p = _temp_p + "'STEP',";
				}
				// Going through the ObjectTypeLists property runs its synchronizing getter, so
				// reading this string also adds or removes list entries. Inactive entries are
				// skipped.
				foreach (TCDatsetObjectTyp _objType_p in ObjectTypeLists.TC_Objecttypes)
				{
					//Special case: NX1 and NX2 have Same value 'UGPART' so 'UGPART' was double in sql query
					//Note 'DS_Types' are 'DsTypeDefault' for NX1 and NX2
					if (_temp_p.Contains("'" + _objType_p.DS_Types + "'") == false & _objType_p.isActive == true) { _temp_p = _temp_p + "'" + _objType_p.DS_Types + "',"; }
				}

				// trailing comma removed
				return _temp_p.TrimEnd(',');
			}
		}


		/// <summary>
		/// Fixed text with a placeholder token that the SiteDefault value below is meant to replace
		/// in the SQL files.
		/// </summary>
		public string TCSQL_PDATASETTYPE_pdatasettype_name_1ScriptDefault          //Ordet so ist richtig : Scripttype plus 'ScriptDefault' erstellt die Blattspalte in jallg.xml [0 is Site and 1 is Script]
		{
			get
			{
				return "'UGMASTER','UGPART','UGALTREP','#TCSQL_PDATASETTYPE_pdatasettype_name#'";
			}
		}
		/// <summary>
		/// Lists the TC_Dataset_Type of each active entry once, with the STEP pair first when STEP
		/// is enabled. Example: STEP enabled and no other active entries gives
		/// 'STEP','StepAssembly'.
		/// </summary>
		[DisplayName("2 - TC 'Dataset Types' to import (contained in IR)"),
		Description("List shows Type's of Dataset that will be imported into JobMgr.\r\n" +
		            "Import will be done only for Datasets that containt below IR\r\n#Doc: Replace in sql files 'UGMASTER','UGPART','UGALTREP','#TCSQL_PDATASETTYPE_pdatasettype_name#'"),
		Category(Category02),
		OrderedPropertyGrid.PropertyOrder(2)]
		public string TCSQL_PDATASETTYPE_pdatasettype_name_2SiteDefault          //Ordet so ist richtig : Scripttype plus 'ScriptDefault' erstellt die Blattspalte in jallg.xml [0 is Site and 1 is Script]
		{
			get
			{
				string _temp_p = "";
				// These two STEP tokens are added literally, before the loop, so an active STEP
				// entry with the same quoted value is not repeated.
				if (ImpDsTypeStep == true)
				{ _temp_p = _temp_p + "'STEP','StepAssembly',"; }

				// Like ImpDsTypes, this loop reads the property, not the field, so the list is
				// synchronized first.
				foreach (TCDatsetObjectTyp _objType_p in ObjectTypeLists.TC_Objecttypes)
				{
					// Dedup on the quoted value, so a type name inside a longer one is still added;
					// the order of the output follows the order of TC_Objecttypes.
					if (_objType_p.isActive == true & _temp_p.Contains("'" + _objType_p.TC_Dataset_Type + "'") == false) { _temp_p = _temp_p + "'" + _objType_p.TC_Dataset_Type + "',"; }
				}

				// trailing comma removed
				return _temp_p.TrimEnd(',');
			}
		}

		/// <summary>
		/// Fixed default text with a placeholder token for the named-reference file-type list.
		/// </summary>
		public string TCSQL_PREF_NAMES_pval_0_1ScriptDefault          //Ordet so ist richtig : Scripttype plus 'ScriptDefault' erstellt die Blattspalte in jallg.xml [0 is Site and 1 is Script]
		{
			get
			{
				return "'UGPART','#TCSQL_PREF_NAMES_pval_0#'";
			}
		}
		/// <summary>
		/// Builds the distinct TC_NamedRef_Type values of active entries, in list order. Its
		/// property order is 4, so a gap is left after position 2.
		/// </summary>
		[DisplayName("3 - TC 'NamedRef.Type' (File Types)"),
		Description("List shows file types that containing the document content in Named references\r\n#Doc: Replace in sql files 'UGPART','#TCSQL_PREF_NAMES_pval_0#'"),
		Category(Category02),
		OrderedPropertyGrid.PropertyOrder(4)]
		public string TCSQL_PREF_NAMES_pval_0_2SiteDefault          //Ordet so ist richtig : Scripttype plus 'ScriptDefault' erstellt die Blattspalte in jallg.xml [0 is Site and 1 is Script]
		{
			// There is no flag-based prefix here: the result comes only from the list, and it is
			// an empty string when no entry is active.
			get
			{
				string _temp_p = "";
				foreach (TCDatsetObjectTyp _objType_p in ObjectTypeLists.TC_Objecttypes)
				{
					// The non-short-circuit & evaluates both conditions. Dedup uses the quoted
					// form, so only an exact quoted match counts as already present.
					if (_objType_p.isActive == true & _temp_p.Contains("'" + _objType_p.TC_NamedRef_Type + "'") == false) { _temp_p = _temp_p + "'" + _objType_p.TC_NamedRef_Type + "',"; }
				}

				// trailing comma removed
				return _temp_p.TrimEnd(',');
			}
		}

		#endregion "End of Category02 - Import DS Types TC.SQL Script handling"




		#region "Category03 - Import Multisite settings eXtendet"

		/// <summary>
		/// Multisite import options. Both properties share property order 1.
		/// </summary>
		private const string Category03 = "3 - Import Multisite settings eXtendet";

		/// <summary>
		/// ResetToDefaultValues sets this to false.
		/// </summary>
		private bool _ImpMultiSiteSiteIdBehavior;
		[DisplayName("1 - Multisite Import pSiteId behavior"),
		Description("if setting are true then vlaue of TC.pSiteId \r\nwill be used if Site is not registered in JobMgr. [default:false]"),
		Category(Category03),
		OrderedPropertyGrid.PropertyOrder(1)]
		public bool ImpMultiSiteSiteIdBehavior { get { return _ImpMultiSiteSiteIdBehavior; } set { _ImpMultiSiteSiteIdBehavior = value; } } //v3.1422

		/// <summary>
		/// ResetToDefaultValues sets this to null, not to an empty array, so code reading it must
		/// allow for null.
		/// </summary>
		private string[] _ImpMultiSiteEXludeSideIdOnExportRecodesExportReasons;
		[DisplayName("2 - Export Recorde eXclude via Export Reason"),
		Description("if one of defined values matches-like 'ExportRecorde.ExportReason'\r\n" +
		            "then SiteId will not be added to Exported Site List. [default:]!Empty no Value!"),
		Category(Category03),
		OrderedPropertyGrid.PropertyOrder(1)]
		public string[] ImpMultiSiteEXludeSideIdOnExportRecodesExportReasons { get { return _ImpMultiSiteEXludeSideIdOnExportRecodesExportReasons; } set { _ImpMultiSiteEXludeSideIdOnExportRecodesExportReasons = value; } } //v3.1422

		#endregion "End of Category03 - Import Multisite settings eXtendet"


		#region "Category04 - Import eXtendet"

		/// <summary>
		/// Extended import switches. Their property orders leave gaps (10, 20, 30 and so on) and
		/// are not always unique: two properties use 80.
		/// </summary>
		private const string Category04 = "4 - Import eXtendet";

		/// <summary>
		/// ResetToDefaultValues sets this to false.
		/// </summary>
		private bool _DebugDuringImport;
		[DisplayName("01 - Debug during import [#New: 3.1258;19.08.2016]"),
		Description("use debug during import [default:false]"),
		Category(Category04),
		OrderedPropertyGrid.PropertyOrder(10)]
		public bool DebugDuringImport { get { return _DebugDuringImport; } set { _DebugDuringImport = value; } } //v3.1300

		/// <summary>
		/// ResetToDefaultValues sets this to true.
		/// </summary>
		private bool _ImportByListDataReadAndImportAlways;
		[DisplayName("02 - Import by list:force Import/Update (#New: 3.1276;13.10.2016)"),
		Description("If value 'true' then Import will force to read and update Data always. [Default]\r\nIf value 'false' then Site defaults is used."),
		Category(Category04),
		OrderedPropertyGrid.PropertyOrder(20)]
		public bool ImportByListDataReadAndImportAlways { get { return _ImportByListDataReadAndImportAlways; } set { _ImportByListDataReadAndImportAlways = value; } } //v3.1276

		/// <summary>
		/// ResetToDefaultValues sets this to true.
		/// </summary>
		private bool _DataSetVersionsDoCount;
		[DisplayName("03 - DataSet Version count Enable/Disable (#New: 3.1278;26.10.2016)"),
		Description("If value 'true' then all existing versions will be count. [Default]\r\nIf value 'false' then versions count is disabled (faster)"),
		Category(Category04),
		OrderedPropertyGrid.PropertyOrder(30)]
		public bool DataSetVersionsDoCount { get { return _DataSetVersionsDoCount; } set { _DataSetVersionsDoCount = value; } } //v3.1278

		/// <summary>
		/// Starts at 0 in both the constructor and ResetToDefaultValues, which per its description
		/// means no parallel hint.
		/// </summary>
		private int _OraOptiHint_useMax_parallel_n;
		[DisplayName("04 - use Oracle optimizer hint' '/*+ parallel (n) */' (#New: 3.1401;25.04.2017;P.Miller)"),
		Description("If value <= '0' then /*+ parallel (n) */ is not used. [Default]\r\nIf value > '0' then /*+ parallel (n) */ is inserted into TC.sql scripts via replace /* #ORA.HINT# */"),
		Category(Category04),
		OrderedPropertyGrid.PropertyOrder(40)]
		public int OraOptiHint_useMax_parallel_n { get { return _OraOptiHint_useMax_parallel_n; } set { _OraOptiHint_useMax_parallel_n = value; } } //v3.1401

		/// <summary>
		/// Starts as an empty string, not null, in both the constructor and ResetToDefaultValues.
		/// </summary>
		private string _OraOptiHint_Custom;
		[DisplayName("05 - use additional Oracle optimizer hints #New: 3.1401;25.04.2017;P.Miller)"),
		Description("<para />#Doc: see https://docs.oracle.com/cd/B10500_01/server.920/a96533/hintsref.htm"),
		Category(Category04),
		OrderedPropertyGrid.PropertyOrder(50)]
		public string OraOptiHint_Custom { get { return _OraOptiHint_Custom; } set { _OraOptiHint_Custom = value; } } //v3.1401

		/// <summary>
		/// False in both the constructor and ResetToDefaultValues. The threshold below works
		/// together with this switch.
		/// </summary>
		private bool _IrDateRelStatusObjToIrWSORelDate_CompDo;
		[DisplayName("06.0 - Compare 'IR release date Obj' -to- 'IR.WSO release date' - on import/update (#New: 3.1463;04.05.2018;R.Brown)"),
			Description("If set to true then differenc will be checked\r\n please see also P6.1"),
			Category(Category04),
			OrderedPropertyGrid.PropertyOrder(60)]
		public bool IrDateRelStatusObjToIrWSORelDate_CompDo { get { return _IrDateRelStatusObjToIrWSORelDate_CompDo; } set { _IrDateRelStatusObjToIrWSORelDate_CompDo = value; } } //v3.1463
		/// <summary>
		/// Only the constructor sets this, to 1000. ResetToDefaultValues leaves it unchanged.
		/// </summary>
		private long _IrDateRelStatusObjToIrWSORelDate_CompValue;
		[DisplayName("06.1 - defines for P6.0 compair time differenc value (#New: 3.1472;13.07.2018;P.Miller)"),
			Description("If time differenc between 'IR release date Obj' and 'IR.WSO release date' \r\n is 'bigger' then this defined value then WRN_202_RelDateIrToStatusObjDif will be set during update import"),
			Category(Category04),
			OrderedPropertyGrid.PropertyOrder(61)]
		public long IrDateRelStatusObjToIrWSORelDate_CompValue { get { return _IrDateRelStatusObjToIrWSORelDate_CompValue; } set { _IrDateRelStatusObjToIrWSORelDate_CompValue = value; } } //v3.1472

		/// <summary>
		/// True in both the constructor and ResetToDefaultValues.
		/// </summary>
		private bool _PFAnalyse;
		[DisplayName("07 - Partfamily-Analyse on import/update ON/OFF"),
			Description("If set to true, Partfamily Analyse will be processd during import.\r\n" +
						"If TC read performance is low please switch off Partfamily Analyse\r\n" +
						"(#New: 3.1464;13.05.2018;P.Miller)"),
			Category(Category04),
			OrderedPropertyGrid.PropertyOrder(70)]
		public bool PFAnalyse { get { return _PFAnalyse; } set { _PFAnalyse = value; } } //v3.1464

		/// <summary>
		/// False in both the constructor and ResetToDefaultValues.
		/// </summary>
		private bool _ImportRelStatAll;
		[DisplayName("08 - Import all release states ON/OFF"),
			Description("If set to true, all release states will be imported into JobManager and displayes as a list.\r\n" +
						"If set to false (default), only last release status will be imported \r\n" +
						"(#New: 3.1464;15.05.2018;R.Brown)"),
			Category(Category04),
			OrderedPropertyGrid.PropertyOrder(80)]
		public bool ImportRelStatAll { get { return _ImportRelStatAll; } set { _ImportRelStatAll = value; } } //v3.1464

		/// <summary>
		/// Only the constructor sets this, to false. A reset keeps the current value.
		/// </summary>
		private bool _NativeCleanupNonExistingObjects;
		[DisplayName("09 - Cleanup non existing objects ON/OFF"),
			Description("If set to true, all non existing native files will be deleted in the JM.DB \r\n" +
						"If set to false (default), the import will be triggered without checking if the native file still exists \r\n" +
						"(#New: 3.1488;30.01.2019;T.Clark)"),
			Category(Category04),
			OrderedPropertyGrid.PropertyOrder(80)]
		public bool NativeCleanupNonExistingObjects { get { return _NativeCleanupNonExistingObjects; } set { _NativeCleanupNonExistingObjects = value; } } //v3.1488

		/// <summary>
		/// True in both the constructor and ResetToDefaultValues.
		/// </summary>
		private bool _NXReleaseVersionGet;
		[DisplayName("10 - get NX release version on import/update true/false"),
		Description("If set to true (default), NX release version will be imported from teamcenter and stored in O.SaveVersion in JobManager.\r\n" +
					"hint: table PNX0APPLICATIONINFOSTORAGE and PUGPARTATTRIBUTES need to be available in teamcenter\r\n" +
					"#New: 3.1488;19.03.2019;R.Brown)"),
		Category(Category04),
		OrderedPropertyGrid.PropertyOrder(90)]
		public bool NXReleaseVersionGet { get { return _NXReleaseVersionGet; } set { _NXReleaseVersionGet = value; } } //v3.1488

		/// <summary>
		/// Only the constructor sets this, to true.
		/// </summary>
		private bool _DoDataAnalyseOnImport;
		[DisplayName("11 - O.Imp.Msg WRN/ERR analyse true/false"),
		Description("If set to true (default), O.Imp.Msg WRN/ERR is analysed during data import\r\n" +
					"#New: 3.1489;24.04.2019;P.Miller)"),
		Category(Category04),
		OrderedPropertyGrid.PropertyOrder(91)]
		public bool DoDataAnalyseOnImport { get { return _DoDataAnalyseOnImport; } set { _DoDataAnalyseOnImport = value; } } //v3.1489

		/// <summary>
		/// Only the constructor sets this, to true.
		/// </summary>
		private bool _DoUpdateRank;
		[DisplayName("12 - Do Update IR Rank analyse true/false"),
		Description("If set to true (default), IR Rank is analysed during data import\r\n" +
					"If set to false, IR Rank will not be analysed and set to 0\r\n" +
					"#New: 3.1489;29.04.2019;R.Brown)"),
		Category(Category04),
		OrderedPropertyGrid.PropertyOrder(92)]
		public bool DoUpdateRank { get { return _DoUpdateRank; } set { _DoUpdateRank = value; } } //v3.1489

		/// <summary>
		/// Not set directly in the constructor. It becomes false through the ResetToDefaultValues
		/// call at the end of the constructor.
		/// </summary>
		private bool _AnalyseMultiCadDo;
		[DisplayName("13 - Analyse Multi-Cad Assemblies (1 level BOM) true/false"),
		Description("If set to true (default is false), it will be analysed on import if an assembly has multicad components (only working for NX assemblies) \r\n" +
					"If the assembly has an ItemRevision in first BOM level with no UGMaster but with a JT dataset, the AP is marked as 'MultiCad_in1LevelBOM'\r\n" +
					"If the assembly has an ItemRevision in multi BOM level (not 1 BOM level) with no UGMaster but with a JT dataset, the AP is marked as 'MultiCad_inMultiLevelBOM'\r\n" +
					"check column 'O.AP.has Multi-CAD' in objects list to determin if the AP is Multi-CAD or not\r\n" +
					"check column 'O.AP.Multi-CAD IRs' in objects list to see the installed Multi-CAD Item Revisions\r\n" +
					"(#New: 3.1489;20.08.2019;R.Brown)"),
		Category(Category04),
		OrderedPropertyGrid.PropertyOrder(93)]
		public bool AnalyseMultiCadDo { get { return _AnalyseMultiCadDo; } set { _AnalyseMultiCadDo = value; } } //v3.1489


		#endregion "End of Category04 - Import eXtendet"

		#region "Category05 - User Access Rules"

		/// <summary>
		/// The user access rules have their own editor. The constructor creates the object, and
		/// ResetToDefaultValues leaves it alone.
		/// </summary>
		private const string Category05 = "5 - User Access Rules";
		private UserAccessRules _UserAccessRules;
		[DisplayName("1 - User Access Rules"),
		Description("define User Access Rules, that handle group filters etc.."),
		Category(Category05),
		OrderedPropertyGrid.PropertyOrder(100)]
		[Editor(typeof(UserAccessRulesEditor), typeof(UITypeEditor))]
		public UserAccessRules UserAccessRules
		{
			get { return _UserAccessRules; }
			set { _UserAccessRules = value; }
		}
		#endregion "End of Category05 - User Access Rules"


		// "constructor" that takes a string and returns object p.GetFromXmlData("xml as string")
		public static Import_Settings3_cls GetFromXmlData(string xmlData_p)
		{
			// The result starts as null and is replaced by either the deserialized object or a new
			// default instance.
			Import_Settings3_cls _tmp_p = null;
			// Null or empty input skips deserialization and goes straight to the default instance.
			if (string.IsNullOrEmpty(xmlData_p) == false)
			{
				// Any exception from ObjectFromXml is caught and discarded, so malformed XML also
				// ends in the default instance, with no error reported.
				try
				{ _tmp_p = VALSALOR.Tools.JF_Tools.ObjectFromXml<Import_Settings3_cls>(xmlData_p); }
				catch (Exception ex) { }
			}

			// This fallback means the method never returns null.
			if (_tmp_p == null) { _tmp_p = new Import_Settings3_cls(); }

			return _tmp_p;
		}

		// "deflator" as string
		public string GetAsXml()
		{
			// The result is the input format of GetFromXmlData. A serializer that reads
			// ObjectTypeLists through its getter synchronizes the list with the flags first.
			return (VALSALOR.Tools.JF_Tools.ObjectToXml<Import_Settings3_cls>(this));
		}

		#region "Functions"
		/// <summary>
		/// Order matters: the list is created first because later code, including any read of
		/// ObjectTypeLists, dereferences it. ResetToDefaultValues runs last, so where both set a
		/// value, its value wins.
		/// </summary>
		public Import_Settings3_cls()
		{
			//Init
			ObjectTypeLists_lp = new DatsetObjectTypesList_cls();
			// Several of these assignments are repeated in ResetToDefaultValues. The ones made
			// only here (the compare threshold, native cleanup, data analyse, rank update, access
			// rules and list) are the only places those values get their start.
			OraOptiHint_useMax_parallel_n = 0;
			OraOptiHint_Custom = "";
			IrDateRelStatusObjToIrWSORelDate_CompDo = false;
			IrDateRelStatusObjToIrWSORelDate_CompValue = 1000;
			PFAnalyse = true;
			ImportRelStatAll = false;
			NativeCleanupNonExistingObjects = false;
			NXReleaseVersionGet = true;
			DoDataAnalyseOnImport = true;
			DoUpdateRank = true;
			// A new rules object, so the getter never returns null on a freshly built instance.
			this.UserAccessRules = new UserAccessRules();
			// Sets the six family flags and the remaining switches. It does not touch the
			// object-type list directly: the flags take effect on the next read of
			// ObjectTypeLists.
			ResetToDefaultValues();
		}
		/// <summary>
		/// Resets the flags and most switches. The compare threshold, native cleanup, data analyse,
		/// rank update, access rules and the list keep their current values.
		/// </summary>
		public void ResetToDefaultValues()
		{
			// After a reset only NX is enabled, so the next read of ObjectTypeLists removes the
			// predefined entries of the other five families and makes sure the nine NX entries are
			// present.
			ImpDsTypeNx = true;
			ImpDsTypeIdeas = false;
			ImpDsTypeProE = false;
			ImpDsTypeCatia = false;
			ImpDsTypeJt = false;  // v3.1332 false
			ImpDsTypeStep = false; // v3.1310 false

			// A reset sets these switches back to their defaults whatever their current values
			// are.
			DebugDuringImport = false;
			ImportByListDataReadAndImportAlways = true;
			ImpMultiSiteSiteIdBehavior = false; //3.1422
			ImpMultiSiteEXludeSideIdOnExportRecodesExportReasons = null; //3.1422
			DataSetVersionsDoCount = true; //v3.1278
			PFAnalyse = true; //v3.1464
			ImportRelStatAll = false; //v3.1464
			NXReleaseVersionGet = true; //v3.1488
			AnalyseMultiCadDo = false; //v3.1489

			//Reset only runtime-Setting
			OraOptiHint_useMax_parallel_n = 0;  //v3.1401
			// Empty string, matching the constructor.
			OraOptiHint_Custom = ""; //v3.1401
			// Only the switch is turned off here. Its threshold,
			// IrDateRelStatusObjToIrWSORelDate_CompValue, keeps its value.
			IrDateRelStatusObjToIrWSORelDate_CompDo = false; //v3.1463
		}
		#endregion "End of Functions"





		
	}

}
