/*
 * Holds the data for drawing views, patterns and assembly components, with properties that mirror
 * decimal coordinates into point objects and that build print strings from stored text. Each
 * class's constructor calls its ResetToDefaultValue, which sets strings to empty text and most
 * numbers to VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset, so any sub-object that the reset touches
 * must be created first. View equality compares its four points after copying the class-wide
 * static DeviationMax into Point3D and Point2D. Component caches values derived from File, Handle
 * and InstanceHandle in instance fields, so repeated reads skip re-parsing until the source text
 * changes.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace JobManager.CmdTools.CheckBox
{
	public partial class Data_cls
	{
		public partial class Drawing
		{
			public int Drawing_Views_n
			{
				get { return _Drawing_Views_n; }
				set { _Drawing_Views_n = value; }
			}

			public List<View> Views
			{
				get { return _Views; }
				set { _Views = value; }
			}

			public List<Pattern> Patterns
			{
				get { return _Patterns; }
				set { _Patterns = value; }
			}

			/// <summary>
			/// True only when the Patterns list has at least one entry; the getter reads
			/// Patterns.Count, so Patterns must be non-null or the read throws.
			/// </summary>
			public bool hasPatterns
			{
				get
				{
					bool functionReturnValue;
					if (Patterns.Count > 0)
					{
						functionReturnValue = true;
					}
					else
					{
						functionReturnValue = false;
					}
					return functionReturnValue;
				}
			}
		}

		/// <summary>
		/// One pattern entry of a drawing: name, file, layer, three display settings and a
		/// retrieval error code, plus its own PatternTransformData.
		/// </summary>
		public class Pattern
		{
			private string _PatternName;

			private string _PatternFileName;

			private string _PatternLayer;

			private int _PatternRetrievalError;

			private int _PatternOrginDisplay;

			private int _PatternMaxMinDisplay;

			private int _PatternControlPtDisplay;

			private PatternTransformData _PatternTransformData;

			public string PatternName
			{
				get { return _PatternName; }
				set { _PatternName = value; }
			}

			public string PatternFileName
			{
				get { return _PatternFileName; }
				set { _PatternFileName = value; }
			}

			public string PatternLayer
			{
				get { return _PatternLayer; }
				set { _PatternLayer = value; }
			}

			public int PatternRetrievalError
			{
				get { return _PatternRetrievalError; }
				set { _PatternRetrievalError = value; }
			}

			public int PatternOrginDisplay
			{
				get { return _PatternOrginDisplay; }
				set { _PatternOrginDisplay = value; }
			}

			public int PatternMaxMinDisplay
			{
				get { return _PatternMaxMinDisplay; }
				set { _PatternMaxMinDisplay = value; }
			}

			public int PatternControlPtDisplay
			{
				get { return _PatternControlPtDisplay; }
				set { _PatternControlPtDisplay = value; }
			}

			public PatternTransformData PatternTransformData
			{
				get { return _PatternTransformData; }
				set { _PatternTransformData = value; }
			}

			public Pattern()
			{
				ResetToDefaultValue();
			}

			/// <summary>
			/// Strings become empty and the four integers get JF_IntegerReset; a new
			/// PatternTransformData replaces any earlier one instead of being reset in place.
			/// </summary>
			public void ResetToDefaultValue()
			{
				PatternName = "";
				PatternFileName = "";
				PatternLayer = "";
				PatternRetrievalError = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				PatternOrginDisplay = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				PatternMaxMinDisplay = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				PatternControlPtDisplay = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				PatternTransformData = new PatternTransformData();
			}

			public override string ToString()
			{
				return string.Format($"PatternName [{PatternName}], PatternFileName [{PatternFileName}]");
			}
		}

		public class PatternTransformData
		{
			private decimal _PatternScaleFactor;

			private Matrix _Matrix;

			public decimal PatternScaleFactor
			{
				get { return _PatternScaleFactor; }
				set { _PatternScaleFactor = value; }
			}

			public Matrix Matrix
			{
				get { return _Matrix; }
				set { _Matrix = value; }
			}

			public PatternTransformData()
			{
				ResetToDefaultValue();
			}

			/// <summary>
			/// Sets the scale factor to a fixed negative decimal constant and replaces Matrix with
			/// a new instance.
			/// </summary>
			public void ResetToDefaultValue()
			{
				PatternScaleFactor = -9223372036854775807m;
				Matrix = new Matrix();
			}
		}


		//**************************************************************************************
		//View
		public class View
		{
			/// <summary>
			/// Static, so one value is shared by every View; any View's ResetToDefaultValue sets it
			/// back to 0.5 for all of them.
			/// </summary>
			public static double DeviationMax;

			private string _Name;

			/// <summary>
			/// Public point fields: writes through the decimal properties below update both the
			/// backing decimal and the point, but writing a point field directly leaves the
			/// matching decimal property unchanged.
			/// </summary>
			public Point3D ViewAnchor;

			private string _ViewInDrawingSheet;

			public Point2D ViewBorderMax;

			public Point2D ViewBorderMin;

			private int _OutOfDateStatus;

			public Point2D ViewReferencePoint;

			private decimal ViewReferencePointX_lp;

			private decimal ViewReferencePointY_lp;

			private decimal ViewAnchorX_lp;

			private decimal ViewAnchorY_lp;

			private decimal ViewAnchorZ_lp;

			private double _ViewScale;

			private double _ViewAngle;

			private decimal ViewBorderXmin_lp;

			private decimal ViewBorderYmin_lp;

			private decimal _ViewBorderXmax;

			private decimal ViewBorderYmax_lp;

			private int _ViewType;

			private int _ViewSubType;

			private int _ViewNotes_n;

			private int _Displayed_Objs_n;

			private string _ViewPartName;

			public string Name
			{
				get { return _Name; }
				set { _Name = value; }
			}

			/// <summary>
			/// Appends the sheet only when ViewInDrawingSheet is non-empty; Operators.CompareString
			/// treats null like "", so a null sheet also gives the bare Name. Example: Name "V1"
			/// and sheet "SH2" give "V1(in Sheet:SH2)".
			/// </summary>
			public string NamePrint
			{
				get
				{
					string functionReturnValue;
					if (Operators.CompareString(ViewInDrawingSheet, "", false) != 0)
					{
						functionReturnValue = Name + "(in Sheet:" + ViewInDrawingSheet + ")";
					}
					else
					{
						functionReturnValue = Name;
					}
					return functionReturnValue;
				}
			}

			public string ViewInDrawingSheet
			{
				get { return _ViewInDrawingSheet; }
				set { _ViewInDrawingSheet = value; }
			}

			public int OutOfDateStatus
			{
				get { return _OutOfDateStatus; }
				set { _OutOfDateStatus = value; }
			}

			/// <summary>
			/// Each coordinate setter stores the value in its backing field and copies it into the
			/// matching point, keeping the two in step.
			/// </summary>
			public decimal ViewReferencePointX
			{
				get { return ViewReferencePointX_lp; }
				set
				{
					ViewReferencePointX_lp = value;
					ViewReferencePoint.X = value;
				}
			}

			public decimal ViewReferencePointY
			{
				get { return ViewReferencePointY_lp; }
				set
				{
					ViewReferencePointY_lp = value;
					ViewReferencePoint.Y = value;
				}
			}

			public decimal ViewAnchorX
			{
				get { return ViewAnchorX_lp; }
				set
				{
					ViewAnchorX_lp = value;
					ViewAnchor.X = value;
				}
			}

			public decimal ViewAnchorY
			{
				get { return ViewAnchorY_lp; }
				set
				{
					ViewAnchorY_lp = value;
					ViewAnchor.Y = value;
				}
			}

			public decimal ViewAnchorZ
			{
				get { return ViewAnchorZ_lp; }
				set
				{
					ViewAnchorZ_lp = value;
					ViewAnchor.Z = value;
				}
			}

			/// <summary>
			/// True when any anchor coordinate differs from JF_IntegerReset; right after
			/// ResetToDefaultValue all three equal it, so this is false until at least one is set.
			/// The non-short-circuit | evaluates all three comparisons.
			/// </summary>
			public bool ViewAnchorDataExist
			{
				get
				{
					return decimal.Compare(ViewAnchorX, VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset) != 0 | decimal.Compare(ViewAnchorY, VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset) != 0 | decimal.Compare(ViewAnchorZ, VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset) != 0;
				}
			}

			public double ViewScale
			{
				get { return _ViewScale; }
				set { _ViewScale = value; }
			}

			public double ViewAngle
			{
				get { return _ViewAngle; }
				set { _ViewAngle = value; }
			}

			public decimal ViewBorderXmin
			{
				get { return ViewBorderXmin_lp; }
				set
				{
					ViewBorderXmin_lp = value;
					ViewBorderMin.X = value;
				}
			}

			public decimal ViewBorderYmin
			{
				get { return ViewBorderYmin_lp; }
				set
				{
					ViewBorderYmin_lp = value;
					ViewBorderMin.Y = value;
				}
			}

			public decimal ViewBorderXmax
			{
				get { return _ViewBorderXmax; }
				set
				{
					_ViewBorderXmax = value;
					ViewBorderMax.X = value;
				}
			}

			public decimal ViewBorderYmax
			{
				get { return ViewBorderYmax_lp; }
				set
				{
					ViewBorderYmax_lp = value;
					ViewBorderMax.Y = value;
				}
			}

			public int ViewType
			{
				get { return _ViewType; }
				set { _ViewType = value; }
			}

			public int ViewSubType
			{
				get { return _ViewSubType; }
				set { _ViewSubType = value; }
			}

			public int ViewNotes_n
			{
				get { return _ViewNotes_n; }
				set { _ViewNotes_n = value; }
			}

			public int Displayed_Objs_n
			{
				get { return _Displayed_Objs_n; }
				set { _Displayed_Objs_n = value; }
			}

			public string ViewPartName
			{
				get { return _ViewPartName; }
				set { _ViewPartName = value; }
			}

			/// <summary>
			/// The points must exist before ResetToDefaultValue runs, because its coordinate
			/// setters write into them and would throw on null.
			/// </summary>
			public View()
			{
				ViewAnchor = new Point3D("ViewAnchorX", "ViewAnchorY", "ViewAnchorZ");
				ViewBorderMin = new Point2D("ViewBorderXmin", "ViewBorderYmin");
				ViewBorderMax = new Point2D("ViewBorderXmax", "ViewBorderYmax");
				ViewReferencePoint = new Point2D("ViewReferencePointX", "ViewReferencePointY");
				ResetToDefaultValue();
			}

			/// <summary>
			/// ViewAngle and ViewScale are doubles but get the same JF_IntegerReset value as the
			/// integer and decimal fields. ViewPartName and Displayed_Objs_n are not touched here.
			/// </summary>
			public void ResetToDefaultValue()
			{
				Name = "";
				OutOfDateStatus = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewAnchorX = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewAnchorY = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewAnchorZ = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewAngle = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewBorderXmin = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewBorderYmin = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewBorderXmax = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewBorderYmax = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewNotes_n = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewReferencePointX = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewReferencePointY = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewScale = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewSubType = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewType = VALSALOR.Tools.JF_ToolsFile.JF_IntegerReset;
				ViewInDrawingSheet = "";
				DeviationMax = 0.5;
			}

			/// <summary>
			/// DeviationMax is copied into both point types' statics before formatting, so the
			/// points print with this View's shared setting.
			/// </summary>
			public override string ToString()
			{
				Point3D.DeviationMax = DeviationMax;
				Point2D.DeviationMax = DeviationMax;
				return ViewAnchor.ToString() + " " + ViewBorderMin.ToString() + " " + ViewBorderMax.ToString() + " " + ViewReferencePoint.ToString();
			}

			public static bool operator ==(View View1, View View2)
			{
				return OperatorCompareIsEqual(View1, View2);
			}

			public static bool operator !=(View View1, View View2)
			{
				return !OperatorCompareIsEqual(View1, View2);
			}

			/// <summary>
			/// Equal when all four point pairs are equal under the point types' ==, after copying
			/// DeviationMax into their statics. The non-short-circuit &amp; evaluates every pair;
			/// either argument being null throws when its points are read.
			/// </summary>
			public static bool OperatorCompareIsEqual(View View1, View View2)
			{
				Point3D.DeviationMax = DeviationMax;
				Point2D.DeviationMax = DeviationMax;
				return View1.ViewAnchor == View2.ViewAnchor & View1.ViewBorderMin == View2.ViewBorderMin & View1.ViewBorderMax == View2.ViewBorderMax & View1.ViewReferencePoint == View2.ViewReferencePoint;
			}
		}

		//**************************************************************************************
		//Component
		public partial class Component
		{
			private ComponentArrangement_cls _ComponentArrangement;

			public bool CompMatchFoundAndIsCompaired;

			public Tools_cls.AsCompMatchCase_enum CompMatchCase;

			private string _File;

			private Mating_cls _Mating;

			private string _Handle;

			private string _InstanceHandle;

			private string _SuppressState;

			private string _SuppressByExpression;

			private string RefsetCurr_lp;

			private string _UG_Geometry;

			private string _ReferenceComponent;

			private bool _IsDraftingComponent;

			private string _InstanceName;

			private int _ComponentLevel;

			private string _Callout;

			/// <summary>
			/// Despite their names these are instance fields, each holding one component's cached
			/// derived text.
			/// </summary>
			private string static_File_PN = "";

			private string static_File_PRN = "";

			private string static_FilePrint = "";

			private string static_FilePrint_Last = "";

			/// <summary>
			/// FilePrint checks these names in this order and appends each one that occurs in File,
			/// so output follows the array order.
			/// </summary>
			private string[] static_FilePrint_ParaName = new string[] { "AN=", "RT=", "PRH=", "xxAT=", "xxAUID=", "xx%UGMGR=", "xxPH=", "xxPRH=" };

			private string static_HandleForCompair;

			private string static_HandleForCompair_Last;

			private string static_InstanceHandleForCompair;

			private string static_InstanceHandleForCompair_Last;

			public ComponentArrangement_cls ComponentArrangement
			{
				get { return _ComponentArrangement; }
				set { _ComponentArrangement = value; }
			}

			/// <summary>
			/// A level not listed yields an empty string.
			/// </summary>
			[IndexerName("NamePrint")]
			public string this[PrintLevel PrintLevel_p]
			{
				// L3 shows the full Handle and adds the match case unless it is C0_NON; L2 and L1
				// combine level, callout, FilePrint and the shortened handle in different layouts,
				// and only L1 adds RefsetCurr.
				get
				{
					string functionReturnValue = "";
					switch (PrintLevel_p)
					{
						case PrintLevel.L3_FullInfo:
							functionReturnValue = "C.Handle(full):" + Handle;
							if (CompMatchCase != Tools_cls.AsCompMatchCase_enum.C0_NON)
							{
								functionReturnValue = functionReturnValue + "//Match by:" + CompMatchCase.ToString();
							}
							break;
						case PrintLevel.L2_MiddelInfo:
							functionReturnValue = "AS.Comp:" + "/Lev:" + ComponentLevel + "/Callout:" + Callout + "/" + FilePrint + "/C.Handle:" + HandleForCompair;
							break;
						case PrintLevel.L1_ShortInfo:
							functionReturnValue = "AS.Comp:" + HandleForCompairPrint + " C.Level:[" + ComponentLevel + "] Callout:[" + Callout + "] RefsetCurr:[" + RefsetCurr + "] File:[" + FilePrint + "]";
							break;
					}
					return functionReturnValue;
				}
			}

			public string File
			{
				get { return _File; }
				set { _File = value; }
			}

			/// <summary>
			/// Parsed from File only while the cache is empty; once a non-empty value is stored it
			/// is returned for every later read, whatever File becomes. An empty parse result
			/// leaves the cache empty, so the parse is tried again on the next read.
			/// </summary>
			public string File_PN
			{
				get
				{
					if (Operators.CompareString(File, "", false) != 0 & Operators.CompareString(static_File_PN, "", false) == 0)
					{
						static_File_PN = VALSALOR.Tools.JF_ToolsString.StringParamParseValue(File, "PN=", "", true);
					}
					return static_File_PN;
				}
			}

			public string File_PRN
			{
				get
				{
					if (Operators.CompareString(File, "", false) != 0 & Operators.CompareString(static_File_PRN, "", false) == 0)
					{
						static_File_PRN = VALSALOR.Tools.JF_ToolsString.StringParamParseValue(File, "PRN=", "", true);
					}
					return static_File_PRN;
				}
			}

			/// <summary>
			/// File must be non-null, since the ".prt" test calls ToLower on it.
			/// </summary>
			public string FilePrint
			{
				get
				{
					string FilePrint;
					// Files ending in ".prt", in any letter case, print as empty text.
					if (File.ToLower().EndsWith(".prt"))
					{
						FilePrint = "";
						return FilePrint;
					}
					else
					{
						// Rebuilds only when File differs from the last value used; the comparison
						// ignores case, so a change only in letter case keeps the cached text.
						if (Operators.CompareString(File, static_FilePrint_Last, true) != 0)
						{
							static_FilePrint_Last = File;
							static_FilePrint = string.Format("PN={0} PRN={1}", File_PN, File_PRN);
							string[] ParName = static_FilePrint_ParaName;
							// Example: a File containing "RT=" gets " RT=" plus the value
							// StringParamParseValue finds after "RT=", using "~" as its third
							// argument. Contains is case-sensitive, unlike the rebuild check
							// above.
							foreach (string ParNameWith in ParName)
							{
								if (File.Contains(ParNameWith))
								{
									static_FilePrint = static_FilePrint + " " + ParNameWith + VALSALOR.Tools.JF_ToolsString.StringParamParseValue(File, ParNameWith, "~", true);
								}
							}
						}

						FilePrint = static_FilePrint;
					}
					return FilePrint;
				}
			}

			public Mating_cls Mating
			{
				get { return _Mating; }
				set { _Mating = value; }
			}

			public string Handle
			{
				get { return _Handle; }
				set { _Handle = value; }
			}

			/// <summary>
			/// Recomputed only when Handle differs, ignoring case, from the Handle it was last
			/// built from. Because CompareString treats null as "", an empty Handle on the first
			/// read matches the null last value and returns the still-null cache without computing.
			/// </summary>
			[XmlIgnore]
			public string HandleForCompair
			{
				get
				{
					if (Operators.CompareString(static_HandleForCompair_Last, Handle, true) != 0)
					{
						static_HandleForCompair_Last = Handle;
						static_HandleForCompair = ToolsForData_cls.HandleForCompair(static_HandleForCompair_Last, 3);
					}

					return static_HandleForCompair;
				}
			}

			[XmlIgnore]
			public string HandleForCompairPrint
			{
				get { return get_HandleForCompairPrint('[', ']'); }
			}

			/// <summary>
			/// Wraps the shortened handle in the given characters; the parameterless property uses
			/// '[' and ']', giving "C.Handle:[" + HandleForCompair + "]".
			/// </summary>
			public string get_HandleForCompairPrint(char CharL, char CharR)
			{
				return "C.Handle:" + CharL + HandleForCompair + CharR;
			}

			public string InstanceHandle
			{
				get { return _InstanceHandle; }
				set { _InstanceHandle = value; }
			}

			[XmlIgnore]
			public string InstanceHandleForCompair
			{
				get
				{
					// Same caching rule as HandleForCompair, keyed on InstanceHandle with its own
					// last-value field.
					if (Operators.CompareString(static_InstanceHandleForCompair_Last, InstanceHandle, true) != 0)
					{
						static_InstanceHandleForCompair_Last = InstanceHandle;
						static_InstanceHandleForCompair = ToolsForData_cls.HandleForCompair(static_InstanceHandleForCompair_Last, 3);
					}
					return static_InstanceHandleForCompair;
				}
			}

			[XmlIgnore]
			public string InstanceHandleForCompairPrint
			{
				get { return get_InstanceHandleForCompairPrint('[', ']'); }
			}

			public string get_InstanceHandleForCompairPrint(char CharL, char CharR)
			{
				return "I.Handle:" + CharL + InstanceHandleForCompair + CharR;
			}

			public string SuppressState
			{
				get { return _SuppressState; }
				set { _SuppressState = value; }
			}

			public string SuppressByExpression
			{
				get { return _SuppressByExpression; }
				set { _SuppressByExpression = value; }
			}

			/// <summary>
			/// Any case of "None", such as "NONE", is stored as "Entire Part"; every other value,
			/// including "", is stored unchanged.
			/// </summary>
			public string RefsetCurr
			{
				get { return RefsetCurr_lp; }
				set
				{
					if (Operators.CompareString(value, "None", true) == 0)// "None" means Entire Part
					{
						RefsetCurr_lp = "Entire Part";
					}
					else
					{
						RefsetCurr_lp = value;
					}
				}
			}

			public string UG_Geometry
			{
				get { return _UG_Geometry; }
				set { _UG_Geometry = value; }
			}

			public string ReferenceComponent
			{
				get { return _ReferenceComponent; }
				set { _ReferenceComponent = value; }
			}

			public bool IsDraftingComponent
			{
				get { return _IsDraftingComponent; }
				set { _IsDraftingComponent = value; }
			}

			public string InstanceName
			{
				get { return _InstanceName; }
				set { _InstanceName = value; }
			}

			public int ComponentLevel
			{
				get { return _ComponentLevel; }
				set { _ComponentLevel = value; }
			}

			public string Callout
			{
				get { return _Callout; }
				set { _Callout = value; }
			}

			/// <summary>
			/// ComponentArrangement, Mating and Matrix are created before ResetToDefaultValue
			/// because it calls ResetToDefaultValue on each of them in place.
			/// </summary>
			public Component()
			{
				ComponentArrangement = new ComponentArrangement_cls();
				Mating = new Mating_cls();
				Matrix = new Matrix();
				ResetToDefaultValue();
			}

			/// <summary>
			/// Handle, Callout, ComponentLevel, Mating's reference and the cached print fields are
			/// not changed here, so File_PN and File_PRN keep any earlier parsed values after File
			/// is cleared. MemberCount gets a fixed negative long constant.
			/// </summary>
			public void ResetToDefaultValue()
			{
				File = "";
				InstanceHandle = "";
				InstanceName = "";
				MemberCount = -9223372036854775807L;
				RefsetCurr = "";
				UG_Geometry = "";
				ReferenceComponent = "";
				IsDraftingComponent = false;
				SuppressByExpression = "";
				SuppressState = "";
				ComponentArrangement.ResetToDefaultValue();
				Matrix.ResetToDefaultValue();
				Mating.ResetToDefaultValue();
				CompMatchFoundAndIsCompaired = false;
				CompMatchCase = Tools_cls.AsCompMatchCase_enum.C0_NON;
			}
		}
	}
}
