/*
 * Describes a CAD document handled by the job server and derives, from its file path, the dataset
 * metadata needed to file it in the PLM system. SolidEdge_cls is built from an ObjectData_cls. It
 * reads the file extension to set SolidEdgeType, creates a reference list only for assemblies, and
 * copies the path into its SolidEdgeProperties_cls. The extension-based properties of that object
 * then supply the dataset object, relation and reference types. The properties object also holds
 * part attributes and PLM identifiers, which default to empty strings or null, and computes an
 * SHA1 hash of the file lazily on first request.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.ServiceModel;
using System;
using System.Transactions;
using System.Net.Mail;
using System.Data.Common;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Windows.Forms;
using System.Management;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Reflection;
using Microsoft.VisualBasic;
using System.Runtime.InteropServices;



namespace VALSALOR.PlmJobManager {
    namespace JobServer {

        /// <summary>
        /// Part attributes and PLM identifiers for one file, plus values derived from File_DPNE.
        /// Text fields default to empty strings and measured quantities to null, so a null mass or
        /// volume means not measured rather than zero.
        /// </summary>
        public class SolidEdgeProperties_cls {
            #region Fields

            /// <summary>
            /// The constructor does not set this, so it is Guid.Empty until assigned.
            /// </summary>
            private Guid _JobMgrObjectTbl_ID;
            private string _File_DPNE;
            private string _DocumentNumber;
            private string _RevisionID;
            private string _VersionSequence;
            private string _VersionType;
            private string _ProjectName;
            private double? _PartVolume;
            private string _Finishing_Top;
            private string _Finishing_Base;
            private string _Material;
            private double? _Mass;
            private string _ReferencePart;
            private string _Subzerotreatment;
            private double? _SurfaceArea;
            private string _Treatment;
            private double? _X_LEN;
            private double? _Y_LEN;
            private double? _Z_LEN;
            private DateTime? _CreationDate;

            private string _OwningUser;
            private string _OwningGroup;
            private string _ProjectID;
            private string _PartNature;
            private string _Subject;
            private string _Category;
            private string _Keywords;
            private string _Title;
            private string _Author;

            private string _ItemPUID;
            private string _ItemRevPUID;
            private string _DatasetPUID;
            private string _NamedRefPUID;

            #endregion

            /// <summary>
            /// Three fields get defaults other than empty: VersionSequence "01", VersionType
            /// "Normal" and PartNature "Mechanical Assy". Every other field starts as an empty
            /// string or null.
            /// </summary>
            public SolidEdgeProperties_cls() {

                File_DPNE = "";
                DocumentNumber = "";
                RevisionID = "";
                VersionSequence = "01";
                VersionType = "Normal";
                ProjectName = "";
                PartVolume = null;
                Finishing_Top = "";
                Finishing_Base = "";
                Material = "";
                Mass = null;
                ReferencePart = "";
                Subzerotreatment = "";
                SurfaceArea = null;
                Treatment = "";
                X_LEN = null;
                Y_LEN = null;
                Z_LEN = null;
                CreationDate = null;

                OwningUser = "";
                OwningGroup = "";
                ProjectID = "";
                PartNature = "Mechanical Assy";
                Subject = "";
                Category = "";
                Keywords = "";
                Title = "";
                Author = "";

                ItemPUID = "";
                ItemRevPUID = "";
                DatasetPUID = "";
                NamedRefPUID = "";

            }


            #region Properties

            public Guid JobMgrObjectTbl_ID {
                get { return _JobMgrObjectTbl_ID; }
                set { _JobMgrObjectTbl_ID = value; }
            }

            public string File_DPNE {
                get { return _File_DPNE; }
                set { _File_DPNE = value; }
            }
            /// <summary>
            /// These four properties parse File_DPNE on every read instead of caching, so they
            /// follow later changes to the path. File_E and File_N are lowercased, while File_NE
            /// and File_DP keep the original case.
            /// </summary>
            public string File_NE {
                get { return VALSALOR.Tools.JF_ToolsFile.ParsePath_NE(File_DPNE); }
            }
            public string File_DP {
                get { return VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(File_DPNE); }
            }
            public string File_E {
                get { return VALSALOR.Tools.JF_ToolsFile.ParsePath_E(File_DPNE).ToLower(); }
            }
            public string File_N {
                get { return VALSALOR.Tools.JF_ToolsFile.ParsePath_N(File_DPNE).ToLower(); }
            }

            /// <summary>
            /// Returns the part of File_NE before its first hyphen, keeping its case. For example,
            /// "AB12-0003.par" gives "AB12". With no hyphen, or a hyphen as the first character
            /// (IndexOf returns 0), the result is an empty string.
            /// </summary>
            public string FileNamePrefix {
                get {
                    if(File_NE.Contains("-")) {
                        return File_NE.Substring(0,File_NE.IndexOf('-'));
                        } else {
                        return "";
                        }
                }
            }


            public string DocumentNumber {
                get { return _DocumentNumber; }
                set { _DocumentNumber = value; }
            }

            public string RevisionID {
                get { return _RevisionID; }
                set { _RevisionID = value; }
            }

            public string VersionSequence {
                get { return _VersionSequence; }
                set { _VersionSequence = value; }
            }

            public string VersionType {
                get { return _VersionType; }
                set { _VersionType = value; }
            }

            public string ProjectName {
                get { return _ProjectName; }
                set { _ProjectName = value; }
            }

            public double? PartVolume {
                get { return _PartVolume; }
                set { _PartVolume = value; }
            }

            public string Finishing_Top {
                get { return _Finishing_Top; }
                set { _Finishing_Top = value; }
            }

            public string Finishing_Base {
                get { return _Finishing_Base; }
                set { _Finishing_Base = value; }
            }

            public string Material {
                get { return _Material; }
                set { _Material = value; }
            }

            public double? Mass {
                get { return _Mass; }
                set { _Mass = value; }
            }

            public string ReferencePart {
                get { return _ReferencePart; }
                set { _ReferencePart = value; }
            }

            public string Subzerotreatment {
                get { return _Subzerotreatment; }
                set { _Subzerotreatment = value; }
            }

            public double? SurfaceArea {
                get { return _SurfaceArea; }
                set { _SurfaceArea = value; }
            }

            public string Treatment {
                get { return _Treatment; }
                set { _Treatment = value; }
            }

            public double? X_LEN {
                get { return _X_LEN; }
                set { _X_LEN = value; }
            }

            public double? Y_LEN {
                get { return _Y_LEN; }
                set { _Y_LEN = value; }
            }

            public double? Z_LEN {
                get { return _Z_LEN; }
                set { _Z_LEN = value; }
            }

            public DateTime? CreationDate {
                get { return _CreationDate; }
                set { _CreationDate = value; }
            }



            public string OwningUser // ownedBy
            {
                get { return _OwningUser; }
                set { _OwningUser = value; }
            }

            public string OwningGroup {
                get { return _OwningGroup; }
                set { _OwningGroup = value; }
            }

            public string ProjectID {
                get { return _ProjectID; }
                set { _ProjectID = value; }
            }

            public string PartNature {
                get { return _PartNature; }
                set { _PartNature = value; }
            }

            public string Subject {
                get { return _Subject; }
                set { _Subject = value; }
            }

            public string Category {
                get { return _Category; }
                set { _Category = value; }
            }

            public string Keywords {
                get { return _Keywords; }
                set { _Keywords = value; }
            }

            public string Title {
                get { return _Title; }
                set { _Title = value; }
            }

            public string Author {
                get { return _Author; }
                set { _Author = value; }
            }




            public string ItemPUID {
                get { return _ItemPUID; }
                set { _ItemPUID = value; }
            }

            public string ItemRevPUID {
                get { return _ItemRevPUID; }
                set { _ItemRevPUID = value; }
            }

            public string DatasetPUID {
                get { return _DatasetPUID; }
                set { _DatasetPUID = value; }
            }

            public string NamedRefPUID {
                get { return _NamedRefPUID; }
                set { _NamedRefPUID = value; }
            }

            /// <summary>
            /// Every extension, known or not, maps to the same relation type, so this value does
            /// not depend on the file.
            /// </summary>
            public string DSReleationType {
                get {
                    switch(this.File_E.ToLower()) {
                        case ".cyretix":
                            return "IMAN_specification";
                        case ".psm":
                            return "IMAN_specification";
                        case ".par":
                            return "IMAN_specification";
                        case ".dft":
                            return "IMAN_specification";
                        default:
                            return "IMAN_specification";
                    }
                }
            }

            /// <summary>
            /// Maps the lowercased extension to a dataset type, so ".PAR" and ".par" both give "SE
            /// Part". Any other extension, including none, yields an empty string.
            /// </summary>
            public string DSObjectType {
                get {
                    switch(this.File_E.ToLower()) {
                        case ".cyretix":
                            return "SE Assembly";
                        case ".psm":
                            return "SE SheetMetal";
                        case ".par":
                            return "SE Part";
                        case ".dft":
                            return "SE Draft";
                        default:
                            return "";
                    }
                }
            }

            /// <summary>
            /// Uses the same extension mapping as DSObjectType but returns the reference type.
            /// Unknown extensions again give an empty string.
            /// </summary>
            public string DSReferenceType {
                get {
                    switch(this.File_E.ToLower()) {
                        case ".cyretix":
                            return "SE-assembly";
                        case ".psm":
                            return "SE-sheetMetal";
                        case ".par":
                            return "SE-part";
                        case ".dft":
                            return "SE-draft";
                        default:
                            return "";
                    }
                }
            }

            /// <summary>
            /// Cache for FileHashCode. Null means the hash has not been computed yet.
            /// </summary>
            private string _FileHashCode;
            /// <summary>
            /// Computed once, on first read, from whatever File_DPNE holds at that moment. Changing
            /// File_DPNE afterwards does not refresh it. An empty result from a missing or
            /// unreadable file is cached too, since it is not null.
            /// </summary>
            public string FileHashCode {
                get {
                    if (_FileHashCode == null) {
                        _FileHashCode = ComputeHashCode(this.File_DPNE);
                    }
                    return _FileHashCode;
                }
            }

            #endregion

            #region private Metohods


            /// <summary>
            /// Returns the file's SHA1 digest as BitConverter text, that is, hyphen-separated
            /// uppercase hex pairs. If the file does not exist, or hashing throws, the exception is
            /// discarded and the empty string is returned.
            /// </summary>
            private string ComputeHashCode(object File_DPNE_p) {
                string functionReturnValue = "";
                if(System.IO.File.Exists(Convert.ToString(File_DPNE_p))) {
                    try {
                        functionReturnValue = BitConverter.ToString(
                            VALSALOR.Tools.JF_HashCodes_Rev2015_01.ComputeHashcode(Convert.ToString(File_DPNE_p),VALSALOR.Tools.JF_HashCodes_Rev2015_01.HashcodeAlgorithm.SHA1)
                            );
                    } catch(Exception) {
                    }
                }
                return functionReturnValue;
            }

            #endregion

        }

        #region checker

        /// <summary>
        /// Wraps one job object. It builds properties from the object's file path and carries the
        /// item revision properties, the child references and the detected file type.
        /// </summary>
        public class SolidEdge_cls {

            #region Fields
            public ObjectData_cls JobMgrObjectDataObj;
            public SolidEdgeProperties_cls SolidEdgeProperties;
            public SolidEdge_IR_Properties_cls SolidEdgeItemRevProps;
            public List<SolidEdgeReference_cls> SolidEdgeReferences;
            public SolidEdgeTypeEnum SolidEdgeType;

            #endregion

            #region Constructors

            /// <summary>
            /// Matching is done on the lowercased extension of ObjectFs_DPNE, so ".DFT" and ".dft"
            /// are treated alike. Any extension outside the four cases leaves SolidEdgeType at UNK
            /// and the references at null. The ref parameter is only read, never reassigned.
            /// </summary>
            public SolidEdge_cls(ref ObjectData_cls ObjectDataObj_p) {
                this.SolidEdgeProperties = new SolidEdgeProperties_cls();
                this.SolidEdgeItemRevProps = new SolidEdge_IR_Properties_cls();
                this.SolidEdgeReferences = null;
                this.SolidEdgeType = SolidEdgeTypeEnum.UNK;

                this.JobMgrObjectDataObj = ObjectDataObj_p;
                string fileType = VALSALOR.Tools.JF_ToolsFile.ParsePath_E(this.JobMgrObjectDataObj.ObjectFs_DPNE).ToLower();
                switch(fileType) {
                    case ".cyretix":
                        this.SolidEdgeType = SolidEdgeTypeEnum.CYRETIX;
                        // Only assemblies get a reference list. For the other types
                        // SolidEdgeReferences stays null, so AddReference must only be called on
                        // CYRETIX objects or it throws.
                        this.SolidEdgeReferences = new List<SolidEdgeReference_cls>();
                        break;
                    case ".par":
                        this.SolidEdgeType = SolidEdgeTypeEnum.PAR;
                        break;
                    case ".psm":
                        this.SolidEdgeType = SolidEdgeTypeEnum.PSM;
                        break;
                    case ".dft":
                        this.SolidEdgeType = SolidEdgeTypeEnum.DFT;
                        break;
                }

                // Copies the same path into the properties, so DSObjectType and the other
                // extension-based values there agree with SolidEdgeType.
                this.SolidEdgeProperties.File_DPNE = this.JobMgrObjectDataObj.ObjectFs_DPNE;

            }

            #endregion


            #region Methods         
            /// <summary>
            /// Joins the item ID with prefix and the revision with a slash. For example,
            /// ItemIDWithPrefix "P-100" and RevID "B" give "P-100/B".
            /// </summary>
            public string DSObjectName
            {
                get {
                    return string.Format("{0}/{1}", this.SolidEdgeItemRevProps.ItemIDWithPrefix, this.SolidEdgeItemRevProps.RevID);
                }
            }

            /// <summary>
            /// Passes the item ID, revision, DSObjectName and the lowercased dataset type to
            /// ObjectCliName_cls.ObjectCliName_gen. For a file of unknown type, that last argument
            /// is the empty string.
            /// </summary>
            public string SolidEdgeDatasetCLIName {
                get {
                    string functionReturnValue = null;
                    functionReturnValue = ObjectCliName_cls.ObjectCliName_gen(this.SolidEdgeItemRevProps.ItemIDWithPrefix, this.SolidEdgeItemRevProps.RevID, this.DSObjectName, this.SolidEdgeProperties.DSObjectType.ToLower());
                    return functionReturnValue;
                }
            }
            #endregion

            /// <summary>
            /// Records a child file as referenced by this object, tagged with this object's table
            /// ID and path. Each call appends, so calling twice with the same child adds two
            /// entries.
            /// </summary>
            public void AddReference(string ChildFile_DPNE_p) {
                SolidEdgeReference_cls mySolidEdgeReference = new SolidEdgeReference_cls(this.JobMgrObjectDataObj.Objects_tbl_ID, this.JobMgrObjectDataObj.ObjectFs_DPNE, ChildFile_DPNE_p);
                this.SolidEdgeReferences.Add(mySolidEdgeReference);
            }
        }

        #endregion

    }
}
