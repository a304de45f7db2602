/*
 * Holds one item, revision or dataset record of the job server in a single flat object: item,
 * revision and object fields, file data, assembly counts, part family data, attribute holders and
 * process state columns. DataRow_TransTo_ObjectDef_Value fills it from a table row, always after
 * ResetToDefaultValue, and for revision rows copies the object fields into the revision fields.
 * The MyObjectData_TransItemIrData overloads copy item and revision data in from another record or
 * an Ir_cls, and IrCheckIfModified compares two records and leaves its reasons in a StringBuilder
 * owned by the instance. The ForOutput properties and ToString only read state to build report
 * text, while reading ObjectCliNameParse_Obj writes item, revision, name and type back into the
 * record. The constructor must create ImportMessages and Result_Obj_r before the first reset,
 * because the reset calls into both.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using NLog;
using System.Xml.Serialization;
using NLog.Config;

using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class Datasets_and_Irs_cls
    {
        #region "Deklarationen"

        /// <summary>
        /// A single NLog logger named after this class. The field is static, so it is created once
        /// and shared by every instance.
        /// </summary>
        private static NLog.Logger Debug_NLog = NLog.LogManager.GetCurrentClassLogger();

        #region JS_Item_Class_cls
        private string _ItemPuid;
        /// <summary>
        /// ResetToDefaultValue does not touch this field, so a reused instance keeps its item Guid
        /// until it is set again. The copy overload of MyObjectData_TransItemIrData carries it over
        /// from the source.
        /// </summary>
        private Guid _ItemId_r;
        /// <summary>
        /// Backing store for ItemName. Only the public ItemName setter also regenerates
        /// ItemCliName, so writing this field or the private ItemName_lp property leaves
        /// ItemCliName as it was.
        /// </summary>
        private string _ItemName_lp;
        private string _ItemCliName;
        /// <summary>
        /// Of the item fields, ResetToDefaultValue resets only ItemPuid, ItemName (and through it
        /// ItemCliName), ItemReleaseState and ItemReleaseDate. Type, second name, description,
        /// owning site, export, owner, group, create, last change and WSO fields keep their earlier
        /// values across a reset.
        /// </summary>
        private string _ItemType;
        private string _ItemName2;
        private string _ItemDescription;
        private string _ItemOwningSiteID;
        private string _ItemExportRecord;
        /// <summary>
        /// This is the raw stored value. The public getter passes it through DateTimeReturn, so a
        /// stored DateTime.MinValue reads back as null, and every other date field here whose name
        /// ends in _lp behaves the same way.
        /// </summary>
        private DateTime? ItemExportRecordDate_lp;
        private string _ItemOwner;
        private string _ItemGroup;
        private DateTime? ItemCreateDate_lp;
        private DateTime? ItemLastModDate_lp;
        private string _ItemLastModUser;
        private string _ItemReleaseState;
        private DateTime? ItemReleaseDate_lp;
        private DateTime? ItemReleaseDateWSO_lp;
        #endregion JS_Item_Class_cls

        #region JS_Ir_Class_cls

        private string _IrExportRecord;
        private DateTime? IrExportRecordDate_lp;
        /// <summary>
        /// Revision Guid. The reset sets it to Guid.Empty, and the copy overload of
        /// MyObjectData_TransItemIrData takes it from the source record.
        /// </summary>
        private Guid _IrId_r;
        private string _IrPuid;
        /// <summary>
        /// Revision text used by IrNameRev. Depending on the row's class, the loader fills it from
        /// ObjectName, from the parsed ObjectCliName or from an IrItemRev column.
        /// </summary>
        private string _IrRev;

        /// <summary>
        /// The members start at 1, so the zero default of the enum is no member at all. IrNameRev
        /// treats any value other than IrId, zero included, like ItemId_and_IrId.
        /// </summary>
        public enum IrNameRevContent_enum
        {
            ItemId_and_IrId = 1,
            IrId = 2
        }

        /// <summary>
        /// The reset that the constructor runs sets this to ItemId_and_IrId. IrNameRev therefore
        /// yields item/revision unless a caller switches it to IrId.
        /// </summary>
        private IrNameRevContent_enum _IrNameRevContent;
        private string _IrOwningSiteID;
        private string _IrName2;
        private string _IrDescription;
        private string _IrType;
        private string _IrCliName;
        private string _IrOwner;
        private string _IrGroup;
        private string _IrLastModUser;
        /// <summary>
        /// This revision create date is nullable, but its getter returns it unchanged, unlike the
        /// other nullable dates, so a MinValue stored here is not turned into null.
        /// </summary>
        private DateTime? _IrCreateDate;
        /// <summary>
        /// Non-nullable, so it cannot mean "absent". The reset stores 1900-01-01, and under the
        /// LastModDate condition IrCheckIfModified compares this value between two records.
        /// </summary>
        private DateTime _IrLastModDate;
        private string _IrReleaseState;
        private DateTime? IrReleaseDate_lp;
        private DateTime? IrWSOReleaseDate_lp;
        private string _IrNote;
        #endregion JS_Ir_Class_cls

        #region JS_Object_Class_cls

        /// <summary>
        /// ResetToDefaultValue leaves both object export fields unchanged. The loader refills
        /// ObjectExportRecord in full mode but never the export date.
        /// </summary>
        private string _ObjectExportRecord;
        private DateTime? ObjectExportRecordDate_lp;
        private string _ObjectPuid;
        private string _ObjectName;
        private string _ObjectPrjIds;
        private string _ObjectCliName;
        private string _ObjectDescription;
        private string _ObjectReleaseState;
        private DateTime? ObjectReleaseDate_lp;
        private DateTime? ObjectReleaseDateWSO_lp;

        #region "Seitenweise"
        /// <summary>
        /// Ten attribute holders, each with separate ItemAttr, IrAttr and DsAttr slots. The loader
        /// writes only the slot that matches ObjectClass, and every reset replaces all ten with new
        /// CustomAttr instances instead of clearing them.
        /// </summary>
        private CustomAttr _ObjectAttr01;
        private CustomAttr _ObjectAttr02;
        private CustomAttr _ObjectAttr03;
        private CustomAttr _ObjectAttr04;
        private CustomAttr _ObjectAttr05;
        private CustomAttr _ObjectAttr06;
        private CustomAttr _ObjectAttr07;
        private CustomAttr _ObjectAttr08;
        private CustomAttr _ObjectAttr09;
        private CustomAttr _ObjectAttr10;
        #endregion "Seitenweise"

        #region "Item Attr"
        /// <summary>
        /// Plain string attributes, separate from the CustomAttr holders. ResetToDefaultValue and
        /// the row loader leave all twenty IrAttr and ItemAttr fields untouched, so they keep
        /// whatever a caller last assigned.
        /// </summary>
        private string _IrAttr01;
        private string _IrAttr02;
        private string _IrAttr03;
        private string _IrAttr04;
        private string _IrAttr05;
        private string _IrAttr06;
        private string _IrAttr07;
        private string _IrAttr08;
        private string _IrAttr09;
        private string _IrAttr10;
        #endregion "Item Attr"

        #region "DS Irrev."
        private string _ItemAttr01;
        private string _ItemAttr02;
        private string _ItemAttr03;
        private string _ItemAttr04;
        private string _ItemAttr05;
        private string _ItemAttr06;
        private string _ItemAttr07;
        private string _ItemAttr08;
        private string _ItemAttr09;
        private string _ItemAttr10;
        #endregion "DS Irrev."

        /// <summary>
        /// Decides which attribute slot the row loader fills and whether revision fields are copied
        /// from the object fields. It is unknown after a reset and also when the row's class text
        /// fails to parse.
        /// </summary>
        private ObjectClass_enum _ObjectClass;
        private DateTime _ObjectCreateDate;
        private DateTime _ObjectLastModDate;
        private string _ObjectLastModUser;
        private string _ObjectOwner;
        private string _ObjectFromSiteID;
        private string _ObjectOwningSiteID;
        /// <summary>
        /// File data of the object. The reset empties the three path parts and the hash and sets
        /// the size to null. The loader refills the path parts only in full mode and never fills
        /// the size or the hash.
        /// </summary>
        private string _ObjectFs_DPNE;
        private string _ObjectFs_Vol;
        private string _ObjectFs_NE;
        private long? _ObjectFs_SizeBytes;
        private string _ObjectFs_HashCode;
        private DateTime? ObjectFS_LastModDate_lp;
        /// <summary>
        /// ObjectDs_Ver, ObjectDs_VerKeepLimt and ObjectDs_VersN start as null. Neither
        /// ResetToDefaultValue nor the loader writes them, so they keep whatever a caller last set.
        /// </summary>
        private int? _ObjectDs_Ver;
        private int? _ObjectDs_VerKeepLimt;
        private int? _ObjectDs_VersN;
        /// <summary>
        /// Rank of the latest revision. The reset stores null, the loader reads it in full mode,
        /// and the Ir_cls overload of MyObjectData_TransItemIrData takes ir_Rank into it.
        /// </summary>
        private int? _ObjectIrLatestRank;
        private string _ObjectSaveVersion;
        /// <summary>
        /// Read and written only through the ObjectType indexer, whose setter may store
        /// UGMANIFESTATION in place of UGPART depending on the relation passed.
        /// </summary>
        private string ObjectType_lp;

        /// <summary>
        /// Reads and writes the object type through the indexer with an empty relation, so the
        /// UGPART to UGMANIFESTATION substitution never applies here.
        /// </summary>
        public string ObjectTypeEmptyRel
        {
            get
            {
                return this[""];
            }
            set
            {
                this[""] = value;
            }
        }

        private string _ObjectNamedRef_Reference;
        private string _ObjectGroup;

        #region "UGMaster Dataset"
        /// <summary>
        /// The members have no explicit values, so PFNo is 0 and equals the default. The field
        /// below starts as PFNo, and ResetToDefaultValue never resets it.
        /// </summary>
        public enum PFIr_Is_Enum
        {
            PFNo,
            PFMaster,
            PFMember
        }
        private PFIr_Is_Enum _ObjectUgMaster_PartFamIr_Is = PFIr_Is_Enum.PFNo;
        /// <summary>
        /// XmlIgnore keeps XmlSerializer from writing or reading this and the other part family
        /// properties marked the same way. The assembly counts further down carry no such
        /// attribute.
        /// </summary>
        [XmlIgnore()]
        public PFIr_Is_Enum ObjectUgMaster_PartFamIr_Is
        {
            get { return _ObjectUgMaster_PartFamIr_Is; }
            set { _ObjectUgMaster_PartFamIr_Is = value; }
        }
        private string _ObjectUgMaster_PFMasterIR;
        [XmlIgnore()]
        public string ObjectUgMaster_PFMasterIR
        {
            get { return _ObjectUgMaster_PFMasterIR; }
            set { _ObjectUgMaster_PFMasterIR = value; }
        }
        private string _ObjectUgMaster_PFMasterMemberIssues;
        [XmlIgnore()]
        public string ObjectUgMaster_PFMasterMemberIssues
        {
            get { return _ObjectUgMaster_PFMasterMemberIssues; }
            set { _ObjectUgMaster_PFMasterMemberIssues = value; }
        }
        private string _ObjectUgMaster_PFMasterFolder;
        [XmlIgnore()]
        public string ObjectUgMaster_PFMasterFolder
        {
            get { return _ObjectUgMaster_PFMasterFolder; }
            set { _ObjectUgMaster_PFMasterFolder = value; }
        }
        private string _ObjectUgMaster_PFMemberFolder;
        [XmlIgnore()]
        public string ObjectUgMaster_PFMemberFolder
        {
            get { return _ObjectUgMaster_PFMemberFolder; }
            set { _ObjectUgMaster_PFMemberFolder = value; }
        }
        /// <summary>
        /// Assembly level count. ObjTypeSAP_01ForOutput shows its "AP:" summary only when this
        /// value and ObjectUgMaster_CompCount are both above zero.
        /// </summary>
        private int _ObjectUgMaster_APLevels;
        public int ObjectUgMaster_APLevels
        {
            get { return _ObjectUgMaster_APLevels; }
            set { _ObjectUgMaster_APLevels = value; }
        }
        /// <summary>
        /// MultiCadAP and MultiCadItemRevs are plain strings. The reset empties them, the loader
        /// reads both in full mode, and the copy overload of MyObjectData_TransItemIrData carries
        /// them over.
        /// </summary>
        private string _MultiCadAP;
        public string MultiCadAP
        {
            get { return _MultiCadAP; }
            set { _MultiCadAP = value; }
        }
        private string _MultiCadItemRevs; //Enthält eine List mit den ItemIds und Revs all der Unterlying Objects
        public string MultiCadItemRevs
        {
            get { return _MultiCadItemRevs; }
            set { _MultiCadItemRevs = value; }
        }
        /// <summary>
        /// Total component count. ObjForOutput and ObjTypeSAP_01ForOutput branch on whether it is
        /// above zero. The loader reads it in both modes, and the reset sets it to 0.
        /// </summary>
        private int _ObjectUgMaster_CompCount;
        public int ObjectUgMaster_CompCount
        {
            get { return _ObjectUgMaster_CompCount; }
            set { _ObjectUgMaster_CompCount = value; }
        }
        private int _ObjectUgMaster_CompCountUnique;
        public int ObjectUgMaster_CompCountUnique
        {
            get { return _ObjectUgMaster_CompCountUnique; }
            set { _ObjectUgMaster_CompCountUnique = value; }
        }
        /// <summary>
        /// The level one counts are loaded only in full mode. The total counts above are read even
        /// when ReadMinData_p is set.
        /// </summary>
        private int _ObjectUgMaster_Lev1CompN;
        public int ObjectUgMaster_Lev1CompN
        {
            get { return _ObjectUgMaster_Lev1CompN; }
            set { _ObjectUgMaster_Lev1CompN = value; }
        }
        private int _ObjectUgMaster_Lev1CompUniqueN;
        public int ObjectUgMaster_Lev1CompUniqueN
        {
            get { return _ObjectUgMaster_Lev1CompUniqueN; }
            set { _ObjectUgMaster_Lev1CompUniqueN = value; }
        }
        /// <summary>
        /// False after a reset. The loader hands false to the conversion helper as the default, and
        /// the copy overload takes the source value.
        /// </summary>
        private bool _ObjectUgMaster_ApBOM_isPrecise;
        public bool ObjectUgMaster_ApBOM_isPrecise
        {
            get { return _ObjectUgMaster_ApBOM_isPrecise; }
            set { _ObjectUgMaster_ApBOM_isPrecise = value; }
        }
        /// <summary>
        /// Reset to 0 and loaded from the row in full mode. MyObjectData_TransItemIrData does not
        /// copy it.
        /// </summary>
        private int _ObjectUgMaster_FsHitCount;
        public int ObjectUgMaster_FsHitCount
        {
            get { return _ObjectUgMaster_FsHitCount; }
            set { _ObjectUgMaster_FsHitCount = value; }
        }
        /// <summary>
        /// Type code tested by ObjectUgMaster_TypeISNoPart. For the codes NP and NPwB, ObjForOutput
        /// shows the revision label instead of the object's CLI name.
        /// </summary>
        private string _ObjectUgMaster_Type;
        public string ObjectUgMaster_Type
        {
            get { return _ObjectUgMaster_Type; }
            set { _ObjectUgMaster_Type = value; }
        }

        /// <summary>
        /// Gibt es im JobServer keine CAD Verität
        /// </summary>
        public bool ObjectUgMaster_TypeISNoPart
        {
            get
            {
                // The non-short-circuit | evaluates both comparisons. Types NP and NPwB count as
                // no part, ignoring case.
                return (string.Equals(ObjectUgMaster_Type, "NP", StringComparison.CurrentCultureIgnoreCase) | string.Equals(ObjectUgMaster_Type, "NPwB", StringComparison.CurrentCultureIgnoreCase)); 
            }
        }
        #endregion  "UGMaster Dataset"

        private string _ObjectNote;
        #endregion JS_Object_Class_cls

        #region Interne Informationen
        /// <summary>
        /// List process step Status
        /// </summary>
        private string _ProcStateCol01;
        /// <summary>
        /// GetProcessStatusValue looks up these columns, the twenty numbered ones plus Rf and Mc,
        /// by their code. ResetToDefaultValue clears none of them, so they keep earlier values
        /// until the loader runs in full mode.
        /// </summary>
        private string _ProcStateCol02;
        private string _ProcStateCol03;
        private string _ProcStateCol04;
        private string _ProcStateCol05;
        private string _ProcStateCol06;
        private string _ProcStateCol07;
        private string _ProcStateCol08;
        private string _ProcStateCol09;
        private string _ProcStateCol10;
        private string _ProcStateCol11;
        private string _ProcStateCol12;
        private string _ProcStateCol13;
        private string _ProcStateCol14;
        private string _ProcStateCol15;
        private string _ProcStateCol16;
        private string _ProcStateCol17;
        private string _ProcStateCol18;
        private string _ProcStateCol19;
        private string _ProcStateCol20;
        private string _ProcStateColRf;
        private string _ProcStateColMc;

        private Guid _Id; // Identifikation im DataTable DataSet für das Objekt
        /// <summary>
        /// gibt Info ob Item Daten auch Importiert werden sollen
        /// </summary>
        private bool _DoImportItemData = false;
        /// <summary>
        /// These initializers match what ResetToDefaultValue sets: revision and dataset import on,
        /// item data import off.
        /// </summary>
        private bool _DoImportIr = true;
        private bool _DoImportDs = true;
        /// <summary>
        /// Error text of the import. The reset empties it, the loader reads it in full mode, and
        /// the copy overload replaces it with the source's text.
        /// </summary>
        private string _ImportObjectErr;

        #region " ImportInfoObject "
        /// <summary>
        /// Wraps _ImportMessages, which is declared further down. If this is set to null, the next
        /// ResetToDefaultValue throws, because the reset calls ResetToDefaultValues on it.
        /// </summary>
        [XmlIgnore()]
        public ImportMessages_cls ImportMessages
        {
            get { return _ImportMessages; }
            set { _ImportMessages = value; }
        }
        #endregion ' ImportInfoObject '

        public string ObjectCliNameForOutput
        {
            get
            {
                // Falls back to the item/revision text when there is no CLI name. Otherwise the
                // first four characters are dropped, and names shorter than four characters give
                // an empty string.
                if (string.IsNullOrEmpty(ObjectCliName))
                {
                    // Example: ItemID "A1" and IrRev "B" give "A1/B" under the default
                    // IrNameRevContent, or just "B" under IrId.
                    return this.IrNameRev;
                }
                else
                {
                    // Example: "abcdPart" yields "Part", and "abcd" yields an empty string.
                    return ObjectCliName.Substring(Math.Min(4, ObjectCliName.Length));
                }
            }
        }

        /// <summary>
        /// Bei dem Einfügen in die SAP-DB wird ein 
        /// With 4 damit wird der Systemname ausgefiltert
        /// </summary>
        public string ObjectCliNameFromSiteIdForOutput
        {
            get
            {
                // Example: ObjectFromSiteID "S1" and ObjectCliName "abcdPart" give "S1:Part". A
                // null site id still formats and gives ":Part".
                return string.Format("{0}:{1}", ObjectFromSiteID, ObjectCliNameForOutput);
            }
        }
        #endregion Interne Informationen

        /// <summary>
        /// Shows O_UGID_if_PreSiteId_prepend or O_UGID
        /// </summary>
        public string ObjectCliNameOwingSiteIdFromSiteIdForOutput
        {
            get
            {
                // The non-short-circuit | evaluates both conditions. The owning site is prefixed
                // only when it is set and differs from the source site, ignoring case.
                if (string.Equals(ObjectFromSiteID, ObjectOwningSiteID, StringComparison.CurrentCultureIgnoreCase) | string.IsNullOrEmpty(ObjectOwningSiteID))
                {
                    // Example: with ObjectFromSiteID "S1" and an owning site of "s1" or an empty
                    // one, the result is "S1:Part".
                    return ObjectCliNameFromSiteIdForOutput;
                }
                else
                {
                    // Example: owning site "S2" with source site "S1" gives "S2/S1:Part".
                    return $"{ObjectOwningSiteID}/{this.ObjectCliNameFromSiteIdForOutput}";
                }
            }
        }


        /// <summary>
        /// for output /foc var_dump
        /// </summary>
        public override String ToString()
        {
            // String formatting, concatenation and logging of this object therefore show the
            // site-qualified label, with the owning site prefixed when it differs.
            return ObjectCliNameOwingSiteIdFromSiteIdForOutput;
        }

        /// <summary>
        /// for output /foc var_dump
        /// </summary>
        public string ObjectCliNameFromSiteIdPuidForOutput
        {
            get
            {
                // Example: "S1:Part" with ObjectPuid "P9" gives "S1:Part/puid:P9".
                return string.Format("{0}/puid:{1}", this.ObjectCliNameFromSiteIdForOutput, this.ObjectPuid);
            }
        }


        /// <summary>
        /// for Output
        /// </summary>
        public string ObjTypeSAP_01ForOutput
        {
            get
            {
                string ObjTypeSAP_01ForOutput_lco;
                string ObjectType_01_Txt_lco = "";
                // The label is site:item/revision/object name. It uses IrNameRev, so it changes
                // with IrNameRevContent.
                ObjTypeSAP_01ForOutput_lco = $@"{this.ObjectFromSiteID}:{this.IrNameRev}/{this.ObjectName}";
                // The assembly summary is shown only when both the level count and the component
                // count are positive. Otherwise the line reads "SP:NO BOM".
                if (this.ObjectUgMaster_APLevels > 0 & this.ObjectUgMaster_CompCount > 0)
                {
                    // Example: APLevels 2, CompCount 15 and CompCountUnique 9 give "AP:2/15/9".
                    // The non-short-circuit & evaluates both comparisons.
                    ObjectType_01_Txt_lco = $@"AP:{this.ObjectUgMaster_APLevels}/{this.ObjectUgMaster_CompCount}/{this.ObjectUgMaster_CompCountUnique}";
                }
                else
                {
                    ObjectType_01_Txt_lco = "SP:NO BOM";
                }
                // Pads the name to 36 characters and the bracketed type to 18 so report columns
                // line up. Longer values push the later columns right instead of being cut.
                ObjTypeSAP_01ForOutput_lco = $@"{ObjTypeSAP_01ForOutput_lco,-36} [{ObjectType_01_Txt_lco + "]",-18} [Last.CI:{JF_Time_cls.DateTimeF(this.ObjectLastModDate)}]";
                // Result example: "S1:A1/B/Part" padded to 36 characters, then "[AP:2/15/9]"
                // padded to 18, then the object's last change date as formatted by
                // JF_Time_cls.DateTimeF.
                return ObjTypeSAP_01ForOutput_lco;
            }
        }

        /// <summary>
        /// For Output use
        /// </summary>
        public string ObjTypePSP_01ForOutput
        {
            get
            {
                string ObjTypePSP_01ForOutput_lco;
                string ObjectType_01_Txt_lco = "";
                string ObjectType_02_Txt_lco = "";
                string ObjectType_03_Txt_lco = "";
                // Unlike the SAP label, this one leaves out item and revision and uses only the
                // site and object name.
                ObjectType_01_Txt_lco = $@"{this.ObjectFromSiteID}:{this.ObjectName}";
                // Reads the stored object type. The indexer getter ignores the relation, so every
                // relation returns this same value.
                ObjectType_02_Txt_lco = $@"{this.ObjectTypeEmptyRel}";
                ObjectType_03_Txt_lco = $@"AIMKey: {this.ObjectPuid}";
                // The puid block is padded to 54 characters, the site and name block to 36 and the
                // bracketed type to 18, followed by the object's last change date.
                ObjTypePSP_01ForOutput_lco = $@"{ObjectType_03_Txt_lco,-54} {ObjectType_01_Txt_lco,-36} [{ObjectType_02_Txt_lco + "]",-18} [Last.Mod.Date:{JF_Time_cls.DateTimeF(this.ObjectLastModDate)}]";
                return ObjTypePSP_01ForOutput_lco;
            }
        }

        /// <summary>
        /// Ob Ds r or Ir
        /// </summary>
        public string ObjForOutput
        {
            get
            {
                string ObjForOutput_lco;
                // Both branches below replace this start value, so the site id alone is never
                // returned.
                ObjForOutput_lco = $@"{this.ObjectFromSiteID }";

                // IrCliNameFromSiteIdForOutput calls Substring on IrCliName and throws when it is
                // null. ObjectCliNameForOutput handles a null or empty CLI name by falling back to
                // IrNameRev.
                if (this.ObjectUgMaster_TypeISNoPart)
                {
                    ObjForOutput_lco = this.IrCliNameFromSiteIdForOutput;
                }
                else
                {
                    ObjForOutput_lco = this.ObjectCliNameForOutput;
                }

                if (this.ObjectUgMaster_CompCount > 0)
                {
                    // The format string is empty, so this appends nothing and the level and
                    // component counts do not appear.
                    ObjForOutput_lco = ObjForOutput_lco + string.Format(@"", this.ObjectUgMaster_APLevels, this.ObjectUgMaster_CompCount);
                }
                return ObjForOutput_lco;
            }
        }

        public string IrCliNameFromAndOwingSiteForOutput
        {
            get
            {
                // Throws when IrCliName is null. An empty name yields an empty tail, and names of
                // up to four characters also yield an empty tail.
                return string.Format("{0}:{1}:{2}", ObjectFromSiteID, ObjectOwningSiteID, IrCliName.Substring(Math.Min(4, IrCliName.Length)));
            }
        }

        public string IrCliNameFromSiteIdForOutput
        {
            get
            {
                // Uses the same four-character trim as the object label. Example: site "S1" and
                // IrCliName "abcdXY" give "Ir:[S1:XY]". A null IrCliName throws.
                return $@"Ir:[{ObjectFromSiteID }:{IrCliName.Substring(Math.Min(4, IrCliName.Length))}]";
            }
        }
        public string IrCliNameFromSiteIdPuiDForOutput
        {
            get
            {
                // Puts the object label, not IrCliName, next to the revision puid, so it works
                // even when IrCliName is null. Example: "S1:Part [IR.puid:R5]".
                return $@"{this.ObjectCliNameFromSiteIdForOutput } [IR.puid:{this.IrPuid}]";
            }
        }

        
        /// <summary>
        /// liefert 03 bei SW000001_001_SchmiedeTeil@0134334595
        /// </summary>
        public IntegrationType_enum IsIntegrationType
        {
            get
            {
                // Recomputed on every read from ObjectCliName alone. Nothing is cached here.
                return MyAppl_Standards.ObjectData.Prop.IsIntegrationType(this.ObjectCliName);
            }
        }


        /// <summary>
        /// for Output
        /// </summary>
        public string InfoObjectFullForOutPut
        {
            get
            {
                // Throws through IrCliNameFromSiteIdForOutput when IrCliName is null.
                return this.IrCliNameFromSiteIdForOutput + " " + this.ObjectCliNameFromSiteIdForOutput;
            }
        }
        public string InfoObjectFullincPuiDForOutPut
        {
            get
            {
                // Example: "S1:Part [IR.puid:R5] S1:Part/puid:P9". The object label appears twice
                // because both parts start from ObjectCliNameFromSiteIdForOutput.
                return this.IrCliNameFromSiteIdPuiDForOutput + " " + this.ObjectCliNameFromSiteIdPuidForOutput;
            }
        }

        #endregion Deklarationen

        #region "Datasets and Irs"
        /// <summary>
        /// Backing field of ImportMessages. The constructor assigns it before the first reset.
        /// </summary>
        private ImportMessages_cls _ImportMessages;

        #region "Dataset Result"
        public enum ImportPostAction_enum
        {
            DoNothing = 1,
            DoImportUpdateEditMark = 2
        }

        /// <summary>
        /// Holds zero, which is no member, until the constructor's reset sets DoNothing.
        /// </summary>
        private ImportPostAction_enum _ImportPostAction;
        public ImportPostAction_enum ImportPostAction
        {
            get { return _ImportPostAction; }
            set { _ImportPostAction = value; }
        }

        /// <summary>
        /// Created in the constructor. ResetToDefaultValue only resets it and never replaces it.
        /// </summary>
        public VALSALOR.Tools.JF_Return_cls Result_Obj_r { get; set; }

        /// <summary>
        /// Ergebnis für Datasets_and_Irs_cls
        /// </summary>
        public enum ImportResult_enum
        {
            Unknown = 1,
            DoneOk = 2,
            DoneErr = 4
        }
        /// <summary>
        /// Starts as Unknown, and every reset returns it to Unknown.
        /// </summary>
        private ImportResult_enum _ImportResult = ImportResult_enum.Unknown;
        public ImportResult_enum ImportResult
        {
            get { return _ImportResult; }
            set { _ImportResult = value; }
        }
        #endregion "Dataset Result"

        #endregion "Datasets and Irs"

        /// <summary>
        /// ImportMessages and Result_Obj_r must exist before the reset, because ResetToDefaultValue
        /// resets both of them.
        /// </summary>
        public Datasets_and_Irs_cls()
        {
            ImportMessages = new ImportMessages_cls();
            Result_Obj_r = new VALSALOR.Tools.JF_Return_cls();
            ResetToDefaultValue();
        }

        /// <summary>
        /// Setzt die Werte auf die Vorgabewerte zurück
        /// </summary>
        public void ResetToDefaultValue()
        {
            // Both sub-objects are reset in place rather than recreated, so references that
            // callers hold to them stay attached to this record.
            Result_Obj_r.ResetToDefaultValues();
            ItemPuid = "";
            ItemReleaseDate = null;
            ItemReleaseState = "";
            IrPuid = "";
            IrName2 = "";
            // Goes through the ItemName setter, so ItemCliName becomes whatever get_ItemIdCLI_gen
            // returns for an empty string.
            ItemName = "";
            IrDescription = "";
            IrType = "";
            IrRev = "";
            // The default content makes IrNameRev return item/revision.
            IrNameRevContent = IrNameRevContent_enum.ItemId_and_IrId;
            IrCliName = "";
            IrOwningSiteID = "";
            IrOwner = "";
            IrGroup = "";
            IrLastModUser = "";
            // Non-nullable dates are reset to 1900-01-01 as their "not set" value. DateTimeReturn
            // turns only MinValue into null, so these read back as 1900 dates, not null.
            IrCreateDate = new DateTime(1900, 1, 1);
            IrLastModDate = new DateTime(1900, 1, 1);
            // Nullable dates are reset to null instead.
            IrReleaseDate = null;
            IrReleaseState = "";
            IrNote = "";
            ObjectPuid = "";
            ObjectName = "";
            ObjectDescription = "";
            ObjectCliName = "";
            // While the class is unknown, the loader's attribute switch and revision copying are
            // skipped unless the row supplies a class.
            ObjectClass = ObjectClass_enum.unknown;
            ObjectFromSiteID = "";
            ObjectOwningSiteID = "";
            ObjectLastModUser = "";
            ObjectCreateDate = new DateTime(1900, 1, 1);
            ObjectLastModDate = new DateTime(1900, 1, 1);
            ObjectOwner = "";
            ObjectGroup = "";
            ObjectNamedRef_Reference = "";
            ObjectTypeEmptyRel = "";
            ObjectUgMaster_PFMasterIR = "";
            ObjectUgMaster_PFMasterFolder = "";
            ObjectUgMaster_PFMasterMemberIssues = "";
            ObjectFs_DPNE = "";
            ObjectFs_NE = "";
            ObjectFs_Vol = "";
            ObjectPrjIds = "";
            ObjectUgMaster_APLevels = 0;
            MultiCadAP = "";
            MultiCadItemRevs = "";
            ObjectUgMaster_CompCount = 0;
            ObjectUgMaster_CompCountUnique = 0;
            ObjectUgMaster_FsHitCount = 0;
            ObjectUgMaster_Lev1CompN = 0;
            ObjectUgMaster_Lev1CompUniqueN = 0;
            // Size, file date and rank become null, which means unknown, while the counts become
            // 0.
            ObjectFs_SizeBytes = null;
            ObjectFs_HashCode = "";
            ObjectFs_LastModDate = null;
            ObjectSaveVersion = "";
            ObjectUgMaster_Type = "";
            ObjectNote = "";
            ObjectReleaseState = "";
            ObjectReleaseDate = null;
            ObjectUgMaster_ApBOM_isPrecise = false;
            ImportObjectErr = "";
            ObjectIrLatestRank = null;
            DoImportDs = true;
            DoImportIr = true;
            DoImportItemData = false;
            ImportResult = ImportResult_enum.Unknown;
            ImportPostAction = ImportPostAction_enum.DoNothing;
            // Both Guids go to Guid.Empty. ItemId_r is not reset and keeps its value.
            IrId_r = Guid.Empty;
            Id = Guid.Empty;
            // New CustomAttr objects replace the old ones. Code still holding a previous instance
            // keeps its old values, which this record no longer sees.
            ObjectAttr01 = new CustomAttr();
            ObjectAttr02 = new CustomAttr();
            ObjectAttr03 = new CustomAttr();
            ObjectAttr04 = new CustomAttr();
            ObjectAttr05 = new CustomAttr();
            ObjectAttr06 = new CustomAttr();
            ObjectAttr07 = new CustomAttr();
            ObjectAttr08 = new CustomAttr();
            ObjectAttr09 = new CustomAttr();
            ObjectAttr10 = new CustomAttr();
            ImportMessages.ResetToDefaultValues();
        }

        #region JS_Item_Class_cls
        public string ItemPuid
        {
            get { return _ItemPuid; }
            set { _ItemPuid = value; }
        }

        public Guid ItemId_r
        {
            get { return _ItemId_r; }
            set { _ItemId_r = value; }
        }

        /// <summary>
        /// Private wrapper over _ItemName_lp. Writing through it bypasses the ItemCliName
        /// regeneration done by the public ItemName setter.
        /// </summary>
        private string ItemName_lp
        {
            get { return _ItemName_lp; }
            set { _ItemName_lp = value; }
        }


        /// <summary>
        /// Item Id
        /// beim Import wird hierar die Id für IrRev mit abgelegt !
        /// </summary>
        public string ItemName
        {
            get
            {
                return ItemName_lp;
            }
            // Setting the item name also regenerates ItemCliName from it. ItemCliName must
            // therefore be assigned after ItemName whenever an explicit value is meant to stay.
            set
            {
                ItemName_lp = value;
                ItemCliName = ObjectCliName_cls.get_ItemIdCLI_gen(value);
            }
        }

        /// <summary>
        /// the same like ItemId_r
        /// </summary>
        public string ItemID
        {
            // Alias of ItemName. Its setter runs the same ItemCliName regeneration.
            get
            {
                return ItemName;
            }
            set
            {
                ItemName = value;
            }
        }

        public string ItemCliName
        {
            get { return _ItemCliName; }
            set { _ItemCliName = value; }
        }

        public string ItemType
        {
            get { return _ItemType; }
            set { _ItemType = value; }
        }

        public string ItemName2
        {
            get { return _ItemName2; }
            set { _ItemName2 = value; }
        }

        public string ItemDescription
        {
            get { return _ItemDescription; }
            set { _ItemDescription = value; }
        }

        public string ItemOwningSiteID
        {
            get { return _ItemOwningSiteID; }
            set { _ItemOwningSiteID = value; }
        }

        /// <summary>
        /// new Support UG Art Export Dateien 
        /// </summary>
        public string ItemExportRecord
        {
            get { return _ItemExportRecord; }
            set { _ItemExportRecord = value; }
        }

        public DateTime? ItemExportRecordDate
        {
            get
            {
                // Returns null when the stored value is DateTime.MinValue.
                return DateTimeReturn(ItemExportRecordDate_lp);
            }
            set
            {
                ItemExportRecordDate_lp = value;
            }
        }



        public string ItemOwner
        {
            get { return _ItemOwner; }
            set { _ItemOwner = value; }
        }

        public string ItemGroup
        {
            get { return _ItemGroup; }
            set { _ItemGroup = value; }
        }

        public DateTime? ItemCreateDate
        {
            get
            {
                return DateTimeReturn(ItemCreateDate_lp);
            }
            set
            {
                ItemCreateDate_lp = value;
            }
        }

        public DateTime? ItemLastModDate
        {
            get
            {
                return DateTimeReturn(ItemLastModDate_lp);
            }
            set
            {
                ItemLastModDate_lp = value;
            }
        }

        /// <summary>
        /// return only if is > min if less null
        /// returns null only !
        /// </summary>
        /// <param name="DateTime_p"></param>
        public DateTime? DateTimeReturn(DateTime? DateTime_p)
        {
            // The lifted comparison is false for a null argument, so null falls to the else branch
            // and comes back as null. No DateTime is below MinValue, so only a value equal to
            // DateTime.MinValue, the default of a non-null DateTime, becomes null. A 1900-01-01
            // value passes through unchanged.
            if (DateTime_p <= DateTime.MinValue)
            {
                return null;
            }
            else
            {
                return DateTime_p;
            }
        }



        public string ItemLastModUser
        {
            get { return _ItemLastModUser; }
            set { _ItemLastModUser = value; }
        }

        public string ItemReleaseState
        {
            get { return _ItemReleaseState; }
            set { _ItemReleaseState = value; }
        }

        public DateTime? ItemReleaseDate
        {
            get
            {
                return DateTimeReturn(ItemReleaseDate_lp);
            }
            set
            {
                ItemReleaseDate_lp = value;
            }
        }

        public DateTime? ItemReleaseDateWSO
        {
            get
            {
                return DateTimeReturn(ItemReleaseDateWSO_lp);
            }
            set
            {
                ItemReleaseDateWSO_lp = value;
            }
        }

        #endregion JS_Item_Class_cls

        #region JS_Ir_Class_cls

        /// <summary>
        /// neu NX Art Export Datei 
        /// </summary>
        public string IrExportRecord
        {
            get { return _IrExportRecord; }
            set { _IrExportRecord = value; }
        }

        public DateTime? IrExportRecordDate
        {
            get
            {
                return DateTimeReturn(IrExportRecordDate_lp);
            }
            set
            {
                IrExportRecordDate_lp = value;
            }
        }


        public Guid IrId_r
        {
            get { return _IrId_r; }
            set { _IrId_r = value; }
        }

        public string IrPuid
        {
            get { return _IrPuid; }
            set { _IrPuid = value; }
        }

        public string IrRev
        {
            get { return _IrRev; }
            set { _IrRev = value; }
        }

        public IrNameRevContent_enum IrNameRevContent
        {
            get { return _IrNameRevContent; }
            set { _IrNameRevContent = value; }
        }

        public string IrNameRev
        {
            get
            {
                // With ItemId_and_IrId, the default after reset, this gives "item/rev". With IrId
                // it gives the revision alone.
                if (IrNameRevContent == IrNameRevContent_enum.IrId)
                {
                    return IrRev;
                }
                else
                {
                    return ItemID + "/" + IrRev;
                }
            }
        }

        public string IrOwningSiteID
        {
            get { return _IrOwningSiteID; }
            set { _IrOwningSiteID = value; }
        }

        public string IrName2
        {
            get { return _IrName2; }
            set { _IrName2 = value; }
        }


        public string IrDescription
        {
            get { return _IrDescription; }
            set { _IrDescription = value; }
        }

        public string IrType
        {
            get { return _IrType; }
            set { _IrType = value; }
        }

        public string IrCliName
        {
            get { return _IrCliName; }
            set { _IrCliName = value; }
        }

        public string IrOwner
        {
            get { return _IrOwner; }
            set { _IrOwner = value; }
        }

        public string IrGroup
        {
            get { return _IrGroup; }
            set { _IrGroup = value; }
        }

        public string IrLastModUser
        {
            get { return _IrLastModUser; }
            set { _IrLastModUser = value; }
        }

        /// <summary>
        /// The getter skips DateTimeReturn, so a stored MinValue stays MinValue here. For revision
        /// rows the loader copies ObjectCreateDate into it.
        /// </summary>
        public DateTime? IrCreateDate
        {
            get { return _IrCreateDate; }
            set { _IrCreateDate = value; }
        }

        /// <summary>
        /// Under the LastModDate condition, IrCheckIfModified compares this value between the two
        /// records with a tolerance of 0.05 s.
        /// </summary>
        public DateTime IrLastModDate
        {
            get { return _IrLastModDate; }
            set { _IrLastModDate = value; }
        }

        public string IrReleaseState
        {
            get { return _IrReleaseState; }
            set { _IrReleaseState = value; }
        }

        /// <summary>
        /// Goes through DateTimeReturn, so copying this value from one record to another turns a
        /// stored MinValue into null.
        /// </summary>
        public DateTime? IrReleaseDate
        {
            get
            {
                return DateTimeReturn(IrReleaseDate_lp);
            }
            set
            {
                IrReleaseDate_lp = value;
            }
        }

        public DateTime? IrReleaseDateWSO
        {
            get
            {
                return DateTimeReturn(IrWSOReleaseDate_lp);
            }
            set
            {
                IrWSOReleaseDate_lp = value;
            }
        }

        public string IrNote
        {
            get { return _IrNote; }
            set { _IrNote = value; }
        }
        #endregion JS_Ir_Class_cls

        #region JS_Object_Class_cls

        /// <summary>
        /// Externe Bezeichnung für den ObjectCliName z.B. für TC_ExteneBez auch Szenario beachten
        /// </summary>
        public string ObjectExportRecord
        {
            get { return _ObjectExportRecord; }
            set
            {
                _ObjectExportRecord = value;
            }
        }

        public DateTime? ObjectExportRecordDate
        {
            get
            {
                return DateTimeReturn(ObjectExportRecordDate_lp);
            }
            set
            {
                ObjectExportRecordDate_lp = value;
            }
        }


        public string ObjectPuid
        {
            get { return _ObjectPuid; }
            set { _ObjectPuid = value; }
        }

        public string ObjectName
        {
            get { return _ObjectName; }
            set { _ObjectName = value; }
        }

        /// <summary>
        /// Wird aus dem CliName bei Object zusammengef
        /// </summary>
        public string ObjectPrjIds
        {
            get { return _ObjectPrjIds; }
            set { _ObjectPrjIds = value; }
        }

        /// <summary>
        /// Assigning a new CLI name does not by itself update ItemName, IrRev, ObjectName or the
        /// type. That happens on the next read of ObjectCliNameParse_Obj.
        /// </summary>
        public string ObjectCliName
        {
            get { return _ObjectCliName; }
            set { _ObjectCliName = value; }
        }

        public string ObjectDescription
        {
            get { return _ObjectDescription; }
            set { _ObjectDescription = value; }
        }

        public string ObjectReleaseState
        {
            get { return _ObjectReleaseState; }
            set { _ObjectReleaseState = value; }
        }

        public DateTime? ObjectReleaseDate
        {
            get
            {
                return DateTimeReturn(ObjectReleaseDate_lp);
            }
            set
            {
                ObjectReleaseDate_lp = value;
            }
        }

        public DateTime? ObjectReleaseDateWSO
        {
            get
            {
                return DateTimeReturn(ObjectReleaseDateWSO_lp);
            }
            set
            {
                ObjectReleaseDateWSO_lp = value;
            }
        }

        #region "Seitenweise"
        public CustomAttr ObjectAttr01
        {
            get { return _ObjectAttr01; }
            set { _ObjectAttr01 = value; }
        }



        public CustomAttr ObjectAttr02
        {
            get { return _ObjectAttr02; }
            set { _ObjectAttr02 = value; }
        }


        public CustomAttr ObjectAttr03
        {
            get { return _ObjectAttr03; }
            set { _ObjectAttr03 = value; }
        }


        public CustomAttr ObjectAttr04
        {
            get { return _ObjectAttr04; }
            set { _ObjectAttr04 = value; }
        }


        public CustomAttr ObjectAttr05
        {
            get { return _ObjectAttr05; }
            set { _ObjectAttr05 = value; }
        }


        public CustomAttr ObjectAttr06
        {
            get { return _ObjectAttr06; }
            set { _ObjectAttr06 = value; }
        }

        public CustomAttr ObjectAttr07
        {
            get { return _ObjectAttr07; }
            set { _ObjectAttr07 = value; }
        }


        public CustomAttr ObjectAttr08
        {
            get { return _ObjectAttr08; }
            set { _ObjectAttr08 = value; }
        }


        public CustomAttr ObjectAttr09
        {
            get { return _ObjectAttr09; }
            set { _ObjectAttr09 = value; }
        }

        public CustomAttr ObjectAttr10
        {
            get { return _ObjectAttr10; }
            set { _ObjectAttr10 = value; }
        }
        #endregion "Seitenweise"

        #region "Item Attr"
        public string IrAttr01
        {
            get { return _IrAttr01; }
            set { _IrAttr01 = value; }
        }
        public string IrAttr02
        {
            get { return _IrAttr02; }
            set { _IrAttr02 = value; }
        }
        public string IrAttr03
        {
            get { return _IrAttr03; }
            set { _IrAttr03 = value; }
        }
        public string IrAttr04
        {
            get { return _IrAttr04; }
            set { _IrAttr04 = value; }
        }
        public string IrAttr05
        {
            get { return _IrAttr05; }
            set { _IrAttr05 = value; }
        }
        public string IrAttr06
        {
            get { return _IrAttr06; }
            set { _IrAttr06 = value; }
        }
        public string IrAttr07
        {
            get { return _IrAttr07; }
            set { _IrAttr07 = value; }
        }
        public string IrAttr08
        {
            get { return _IrAttr08; }
            set { _IrAttr08 = value; }
        }
        public string IrAttr09
        {
            get { return _IrAttr09; }
            set { _IrAttr09 = value; }
        }
        public string IrAttr10
        {
            get { return _IrAttr10; }
            set { _IrAttr10 = value; }
        }
        #endregion "Item Attr"

        #region "DS Irrev. "
        public string ItemAttr01
        {
            get { return _ItemAttr01; }
            set { _ItemAttr01 = value; }
        }
        public string ItemAttr02
        {
            get { return _ItemAttr02; }
            set { _ItemAttr02 = value; }
        }
        public string ItemAttr03
        {
            get { return _ItemAttr03; }
            set { _ItemAttr03 = value; }
        }
        public string ItemAttr04
        {
            get { return _ItemAttr04; }
            set { _ItemAttr04 = value; }
        }
        public string ItemAttr05
        {
            get { return _ItemAttr05; }
            set { _ItemAttr05 = value; }
        }
        public string ItemAttr06
        {
            get { return _ItemAttr06; }
            set { _ItemAttr06 = value; }
        }
        public string ItemAttr07
        {
            get { return _ItemAttr07; }
            set { _ItemAttr07 = value; }
        }
        public string ItemAttr08
        {
            get { return _ItemAttr08; }
            set { _ItemAttr08 = value; }
        }
        public string ItemAttr09
        {
            get { return _ItemAttr09; }
            set { _ItemAttr09 = value; }
        }
        public string ItemAttr10
        {
            get { return _ItemAttr10; }
            set { _ItemAttr10 = value; }
        }
        #endregion "DS Irrev. "

        public ObjectClass_enum ObjectClass
        {
            get { return _ObjectClass; }
            set { _ObjectClass = value; }
        }

        /// <summary>
        /// Parses the enum by member name or numeric text. Any input that fails to parse, including
        /// null or empty, yields ObjectClass_enum.unknown instead of throwing.
        /// </summary>
        public ObjectClass_enum ObjectClass_Get(string ObjectClassValue_p)
        {
            try
            {
                // Enum.Parse is case-sensitive here and accepts member names or numeric text.
                // Example: "DS" gives DS, "ds" fails and yields unknown, and "99" parses to that
                // numeric value whether or not a member defines it.
                return (ObjectClass_enum)Convert.ToInt32(Enum.Parse(typeof(ObjectClass_enum), ObjectClassValue_p));
            }
            catch (Exception)
            {
                return ObjectClass_enum.unknown;
            }
        }
        public void ObjectClass_Set(string ObjectClassValue_p)
        {
            // Stores the parsed class. Any text that does not parse sets unknown.
            ObjectClass = ObjectClass_Get(ObjectClassValue_p);
        }

        public DateTime ObjectCreateDate
        {
            get { return _ObjectCreateDate; }
            set { _ObjectCreateDate = value; }
        }

        public DateTime ObjectLastModDate
        {
            get { return _ObjectLastModDate; }
            set { _ObjectLastModDate = value; }
        }

        public string ObjectLastModUser
        {
            get { return _ObjectLastModUser; }
            set { _ObjectLastModUser = value; }
        }

        public string ObjectOwner
        {
            get { return _ObjectOwner; }
            set { _ObjectOwner = value; }
        }

        public string ObjectFromSiteID
        {
            get { return _ObjectFromSiteID; }
            set { _ObjectFromSiteID = value; }
        }

        public string ObjectOwningSiteID
        {
            get { return _ObjectOwningSiteID; }
            set { _ObjectOwningSiteID = value; }
        }

        public string ObjectFs_DPNE
        {
            get { return _ObjectFs_DPNE; }
            set { _ObjectFs_DPNE = value; }
        }

        public string ObjectFs_Vol
        {
            get { return _ObjectFs_Vol; }
            set { _ObjectFs_Vol = value; }
        }

        public string ObjectFs_NE
        {
            get { return _ObjectFs_NE; }
            set { _ObjectFs_NE = value; }
        }

        public long? ObjectFs_SizeBytes
        {
            get { return _ObjectFs_SizeBytes; }
            set { _ObjectFs_SizeBytes = value; }
        }

        public string ObjectFs_HashCode
        {
            get { return _ObjectFs_HashCode; }
            set { _ObjectFs_HashCode = value; }
        }

        public DateTime? ObjectFs_LastModDate
        {
            get
            {
                return DateTimeReturn(ObjectFS_LastModDate_lp);
            }
            set
            {
                ObjectFS_LastModDate_lp = value;
            }
        }




        /// <summary>
        /// Dataset verknüpft mit dieser Ir
        /// </summary>
        public int? ObjectDs_Ver
        {
            get { return _ObjectDs_Ver; }
            set { _ObjectDs_Ver = value; }
        }

        /// <summary>
        /// Fieldnames are renamed to be more abvious
        /// </summary>
        public int? ObjectDs_VerKeepLimt
        {
            get { return _ObjectDs_VerKeepLimt; }
            set { _ObjectDs_VerKeepLimt = value; }
        }

        /// <summary>
        /// Fieldnames are renamed to be more abvious
        /// </summary>
        public int? ObjectDs_VersN
        {
            get { return _ObjectDs_VersN; }
            set { _ObjectDs_VersN = value; }
        }

        /// <summary>
        /// Gibt den letzte Ir Stand
        /// </summary>
        public int? ObjectIrLatestRank
        {
            get { return _ObjectIrLatestRank; }
            set { _ObjectIrLatestRank = value; }
        }

        public string ObjectSaveVersion
        {
            get { return _ObjectSaveVersion; }
            set { _ObjectSaveVersion = value; }
        }

        /// <summary>
        /// IndexerName makes the compiled indexer property appear as ObjectType instead of the
        /// default name Item. The getter ignores the relation and always returns the single stored
        /// type.
        /// </summary>
        [IndexerName("ObjectType")]
        public string this[string Releation_p]
        {

            get
            {
                return ObjectType_lp;
            }
            set
            {
                // Only one pair is rewritten: relation IMAN_manifestation with value UGPART, both
                // compared ignoring case, is stored as UGMANIFESTATION. Example:
                // this["iman_manifestation"] = "ugpart" stores "UGMANIFESTATION", while this[""] =
                // "ugpart" stores "ugpart" as given.
                if (string.Equals(Releation_p, NameMapping.UgDataSetPTypeNamesTc_Enum.IMAN_manifestation.ToString(), StringComparison.CurrentCultureIgnoreCase) && string.Equals(value, NameMapping.UgDataSetTypeNamesTc_Enum.UGPART.ToString(), StringComparison.CurrentCultureIgnoreCase))
                {
                    value = NameMapping.UgDataSetTypeNamesTc_Enum.UGMANIFESTATION.ToString();
                }
                ObjectType_lp = value;
            }
        }

        /// <summary>
        /// NonUgMaster_DataSet_Ir_cls NonUgDsX Ausprägung, welche Ds haben gleich denen auf den neuen Order 
        /// </summary>
        public string ObjectNamedRef_Reference
        {
            get { return _ObjectNamedRef_Reference; }
            set { _ObjectNamedRef_Reference = value; }
        }

        public string ObjectGroup
        {
            get { return _ObjectGroup; }
            set { _ObjectGroup = value; }
        }


        public string ObjectNote
        {
            get { return _ObjectNote; }
            set { _ObjectNote = value; }
        }
        #endregion JS_Object_Class_cls

        #region Interne Informationen
        public string ProcStateCol01
        {
            get { return _ProcStateCol01; }
            set { _ProcStateCol01 = value; }
        }

        public string ProcStateCol02
        {
            get { return _ProcStateCol02; }
            set { _ProcStateCol02 = value; }
        }

        public string ProcStateCol03
        {
            get { return _ProcStateCol03; }
            set { _ProcStateCol03 = value; }
        }

        public string ProcStateCol04
        {
            get { return _ProcStateCol04; }
            set { _ProcStateCol04 = value; }
        }

        public string ProcStateCol05
        {
            get { return _ProcStateCol05; }
            set { _ProcStateCol05 = value; }
        }

        public string ProcStateCol06
        {
            get { return _ProcStateCol06; }
            set { _ProcStateCol06 = value; }
        }

        public string ProcStateCol07
        {
            get { return _ProcStateCol07; }
            set { _ProcStateCol07 = value; }
        }

        public string ProcStateCol08
        {
            get { return _ProcStateCol08; }
            set { _ProcStateCol08 = value; }
        }

        public string ProcStateCol09
        {
            get { return _ProcStateCol09; }
            set { _ProcStateCol09 = value; }
        }

        public string ProcStateCol10
        {
            get { return _ProcStateCol10; }
            set { _ProcStateCol10 = value; }
        }

        public string ProcStateCol11
        {
            get { return _ProcStateCol11; }
            set { _ProcStateCol11 = value; }
        }

        public string ProcStateCol12
        {
            get { return _ProcStateCol12; }
            set { _ProcStateCol12 = value; }
        }

        public string ProcStateCol13
        {
            get { return _ProcStateCol13; }
            set { _ProcStateCol13 = value; }
        }

        public string ProcStateCol14
        {
            get { return _ProcStateCol14; }
            set { _ProcStateCol14 = value; }
        }

        public string ProcStateCol15
        {
            get { return _ProcStateCol15; }
            set { _ProcStateCol15 = value; }
        }

        public string ProcStateCol16
        {
            get { return _ProcStateCol16; }
            set { _ProcStateCol16 = value; }
        }

        public string ProcStateCol17
        {
            get { return _ProcStateCol17; }
            set { _ProcStateCol17 = value; }
        }

        public string ProcStateCol18
        {
            get { return _ProcStateCol18; }
            set { _ProcStateCol18 = value; }
        }

        public string ProcStateCol19
        {
            get { return _ProcStateCol19; }
            set { _ProcStateCol19 = value; }
        }

        public string ProcStateCol20
        {
            get { return _ProcStateCol20; }
            set { _ProcStateCol20 = value; }
        }

        public string ProcStateColRf
        {
            get { return _ProcStateColRf; }
            set { _ProcStateColRf = value; }
        }

        public string ProcStateColMc
        {
            get { return _ProcStateColMc; }
            set { _ProcStateColMc = value; }
        }

        /// <summary>
        /// Identifikation im DataTable DataSet für das Objekt
        /// </summary>
        public Guid Id
        {
            // The loader reads it from the row's Id column, and the reset sets it to Guid.Empty.
            get { return _Id; }
            set { _Id = value; }
        }

        public bool DoImportItemData
        {
            get { return _DoImportItemData; }
            set { _DoImportItemData = value; }
        }

        public bool DoImportIr
        {
            get { return _DoImportIr; }
            set { _DoImportIr = value; }
        }

        public bool DoImportDs
        {
            get { return _DoImportDs; }
            set { _DoImportDs = value; }
        }

        public string ImportObjectErr
        {
            get { return _ImportObjectErr; }
            set { _ImportObjectErr = value; }
        }

        /// <summary>
        /// Die Item und Ir Daten für die Dataset holen
        /// </summary>
        /// <param name="IR_Obj_p"></param>
        public void MyObjectData_TransItemIrData(ref Ir_cls IR_Obj_p)
        {
            // Takes revision id, revision, item name, create date and rank from a PLM revision
            // object. Setting ItemName also regenerates ItemCliName.
            Ir_cls TC_Ir_Obj_p_lc = IR_Obj_p;

            // Only these five revision values are taken. Item puid, site, release and last change
            // fields keep their current values.
            IrPuid = TC_Ir_Obj_p_lc.ir_puid;
            IrRev = TC_Ir_Obj_p_lc.Rev;
            ItemName = TC_Ir_Obj_p_lc.ItemName;
            IrCreateDate = TC_Ir_Obj_p_lc.IrCreateDate;
            ObjectIrLatestRank = TC_Ir_Obj_p_lc.ir_Rank;
        }

        /// <summary>
        /// Die Item und Ir Daten für die Dataset holen
        /// </summary>
        /// <param name="ItemIr_Obj_Source_p"></param>
        public void MyObjectData_TransItemIrData(Datasets_and_Irs_cls ItemIr_Obj_Source_p)
        {
            // In a class, this cannot be passed by ref, so it goes through a local that refers to
            // the same object. The destination is therefore this instance.
            Datasets_and_Irs_cls Datasets_Obj_Dest_lc = this;
            MyObjectData_TransItemIrData(ref Datasets_Obj_Dest_lc, ItemIr_Obj_Source_p);
        }

        /// <summary>
        /// Die Item und Ir Daten für die Dataset holen
        /// </summary>
        /// <param name="Datasets_Obj_Dest_p"></param>
        /// <param name="ItemIr_Obj_Source_p"></param>
        public void MyObjectData_TransItemIrData(ref Datasets_and_Irs_cls Datasets_Obj_Dest_p, Datasets_and_Irs_cls ItemIr_Obj_Source_p)
        {
            // Copies the item and revision fields, the assembly counts and the part family fields
            // from the source into the destination. Object, file and process state fields are left
            // as they are.
            Datasets_and_Irs_cls TC_DsIr_Obj_p_lc = ItemIr_Obj_Source_p;

            Datasets_Obj_Dest_p.IrPuid = TC_DsIr_Obj_p_lc.IrPuid;
            Datasets_Obj_Dest_p.ItemPuid = TC_DsIr_Obj_p_lc.ItemPuid;

            Datasets_Obj_Dest_p.ItemId_r = TC_DsIr_Obj_p_lc.ItemId_r;
            Datasets_Obj_Dest_p.IrId_r = TC_DsIr_Obj_p_lc.IrId_r;

            Datasets_Obj_Dest_p.ItemName = TC_DsIr_Obj_p_lc.ItemName;
            Datasets_Obj_Dest_p.ItemOwningSiteID = TC_DsIr_Obj_p_lc.ItemOwningSiteID;
            // These dates are read through the source getters, so a MinValue stored on the source
            // arrives here as null.
            Datasets_Obj_Dest_p.ItemLastModDate = TC_DsIr_Obj_p_lc.ItemLastModDate;
            Datasets_Obj_Dest_p.ItemReleaseDate = TC_DsIr_Obj_p_lc.ItemReleaseDate;
            Datasets_Obj_Dest_p.ItemReleaseState = TC_DsIr_Obj_p_lc.ItemReleaseState;
            // This runs after ItemName, so the source ItemCliName overwrites the value that the
            // ItemName setter generated.
            Datasets_Obj_Dest_p.ItemCliName = TC_DsIr_Obj_p_lc.ItemCliName;

            Datasets_Obj_Dest_p.IrRev = TC_DsIr_Obj_p_lc.IrRev;

            // IrLastModDate is non-nullable and is copied as is. IrCreateDate, IrDescription,
            // IrOwner and IrGroup are not copied.
            Datasets_Obj_Dest_p.IrLastModDate = TC_DsIr_Obj_p_lc.IrLastModDate;
            Datasets_Obj_Dest_p.IrCliName = TC_DsIr_Obj_p_lc.IrCliName;
            Datasets_Obj_Dest_p.IrOwningSiteID = TC_DsIr_Obj_p_lc.IrOwningSiteID;
            Datasets_Obj_Dest_p.IrReleaseState = TC_DsIr_Obj_p_lc.IrReleaseState;
            Datasets_Obj_Dest_p.IrReleaseDate = TC_DsIr_Obj_p_lc.IrReleaseDate;

            Datasets_Obj_Dest_p.ObjectUgMaster_Type = TC_DsIr_Obj_p_lc.ObjectUgMaster_Type;
            Datasets_Obj_Dest_p.ObjectUgMaster_ApBOM_isPrecise = TC_DsIr_Obj_p_lc.ObjectUgMaster_ApBOM_isPrecise;

            Datasets_Obj_Dest_p.ObjectUgMaster_APLevels = TC_DsIr_Obj_p_lc.ObjectUgMaster_APLevels;
            Datasets_Obj_Dest_p.ObjectUgMaster_CompCount = TC_DsIr_Obj_p_lc.ObjectUgMaster_CompCount;
            Datasets_Obj_Dest_p.ObjectUgMaster_CompCountUnique = TC_DsIr_Obj_p_lc.ObjectUgMaster_CompCountUnique;
            Datasets_Obj_Dest_p.MultiCadAP = TC_DsIr_Obj_p_lc.MultiCadAP;
            Datasets_Obj_Dest_p.MultiCadItemRevs = TC_DsIr_Obj_p_lc.MultiCadItemRevs;
            Datasets_Obj_Dest_p.ObjectUgMaster_Lev1CompN = TC_DsIr_Obj_p_lc.ObjectUgMaster_Lev1CompN;
            Datasets_Obj_Dest_p.ObjectUgMaster_Lev1CompUniqueN = TC_DsIr_Obj_p_lc.ObjectUgMaster_Lev1CompUniqueN;

            // The source's error text replaces the destination's, even when the source text is
            // empty.
            Datasets_Obj_Dest_p.ImportObjectErr = TC_DsIr_Obj_p_lc.ImportObjectErr;

            Datasets_Obj_Dest_p.ObjectUgMaster_PartFamIr_Is = TC_DsIr_Obj_p_lc.ObjectUgMaster_PartFamIr_Is;
            Datasets_Obj_Dest_p.ObjectUgMaster_PFMasterIR = TC_DsIr_Obj_p_lc.ObjectUgMaster_PFMasterIR;
            Datasets_Obj_Dest_p.ObjectUgMaster_PFMasterMemberIssues = TC_DsIr_Obj_p_lc.ObjectUgMaster_PFMasterMemberIssues;
            Datasets_Obj_Dest_p.ObjectUgMaster_PFMasterFolder = TC_DsIr_Obj_p_lc.ObjectUgMaster_PFMasterFolder;
            Datasets_Obj_Dest_p.ObjectUgMaster_PFMemberFolder = TC_DsIr_Obj_p_lc.ObjectUgMaster_PFMemberFolder;

            return;
        }

        /// <summary>
        /// Reads the full row without the extra revision lookup for datasets.
        /// </summary>
        public void DataRow_TransTo_ObjectDef_Value(DataRow DataRow_p)
        {
            DataRow_TransTo_ObjectDef_Value(DataRow_p, false, false);
        }
        /// <summary>
        /// Wenn ReadMinData_p dann wird nur das nItemIdCli zur identifikation geholt
        /// </summary>
        /// <param name="DataRow_p"></param>
        public void DataRow_TransTo_ObjectDef_Value(DataRow DataRow_p, bool ReadMinData_p, bool IrDataForDSTryRead_p)
        {
            DataRow Datarow_p_lc = DataRow_p;
            DateTime DefaultDate_lc;
            int DefaultInt_lc;
            // Resetting first means that every field the row does not supply falls back to its
            // reset value instead of a value from a previous row. Fields the reset leaves alone,
            // such as the process state columns, keep their old values.
            ResetToDefaultValue();

            // The ?? only catches a null reference. A DBNull value in the Id column is not null,
            // so the cast to Guid throws for it.
            this.Id = (Guid)(Datarow_p_lc["Id"] ?? new Guid());

            // ToString turns DBNull into an empty string. A column missing from the table makes
            // the DataRow indexer throw.
            this.ObjectOwningSiteID = Datarow_p_lc["ObjectOwningSiteID"].ToString();
            DefaultDate_lc = new DateTime(1900, 1, 1);
            // The helper gets the raw cell and 1900-01-01 as its default, the same value the reset
            // uses.
            this.ObjectLastModDate = JF_Tools.CTypeTryDefault(Datarow_p_lc["ObjectLastModDate"], ref DefaultDate_lc);

            this.ObjectUgMaster_Type = Datarow_p_lc["ObjectUgMaster_Type"].ToString();
            DefaultInt_lc = 0;
            // Numeric columns fall back to 0 when the value cannot be converted, so an empty or
            // DBNull cell loads as a count of zero.
            this.ObjectUgMaster_CompCount = JF_Tools.CTypeTryDefault(Datarow_p_lc["ObjectUgMaster_CompCount"].ToString(), ref DefaultInt_lc);
            DefaultInt_lc = 0;
            this.ObjectUgMaster_CompCountUnique = JF_Tools.CTypeTryDefault(Datarow_p_lc["ObjectUgMaster_CompCountUnique"].ToString(), ref DefaultInt_lc);
            DefaultInt_lc = 0;
            this.ObjectUgMaster_APLevels = JF_Tools.CTypeTryDefault(Datarow_p_lc["ObjectUgMaster_APLevels"].ToString(), ref DefaultInt_lc);

            // Puid and CLI name are read in both modes, so even a minimal load can identify the
            // object.
            this.ObjectPuid = Datarow_p_lc["ObjectPuid"].ToString();
            this.ObjectCliName = Datarow_p_lc["ObjectCliName"].ToString();

            // In minimal mode only Id, owning site, last change date, type code, the three total
            // counts, puid and CLI name are loaded. ObjectClass stays unknown, so the attribute
            // switch, the revision copying and the dataset lookup do nothing, and the process
            // state columns keep their earlier values.
            if (ReadMinData_p == false)
            {
                // The class is parsed before the attribute switch below, which depends on it.
                this.ObjectClass = this.ObjectClass_Get(DataRow_p["ObjectClass"].ToString());
                this.ObjectName = Datarow_p_lc["ObjectName"].ToString();
                // The type goes through the indexer with an empty relation, so the manifestation
                // substitution never applies here.
                this[""] = Datarow_p_lc["ObjectType"].ToString();

                this.ObjectOwner = Datarow_p_lc["ObjectOwner"].ToString();
                this.ObjectGroup = Datarow_p_lc["ObjectGroup"].ToString();
                DefaultDate_lc = new DateTime(1900, 1, 1);
                this.ObjectCreateDate = JF_Tools.CTypeTryDefault(Datarow_p_lc["ObjectCreateDate"], ref DefaultDate_lc);

                this.ObjectFromSiteID = Datarow_p_lc["ObjectFromSiteID"].ToString();


                this.ObjectLastModUser = Datarow_p_lc["ObjectLastModUser"].ToString();
                DefaultInt_lc = 0;
                // The total counts above pass the cell's text to the helper, but this count and
                // the level one counts pass the raw cell object.
                this.ObjectUgMaster_FsHitCount = JF_Tools.CTypeTryDefault(Datarow_p_lc["ObjectUgMaster_FsHitCount"], ref DefaultInt_lc);
                this.ObjectFs_DPNE = Datarow_p_lc["ObjectFs_DPNE"].ToString();
                this.ObjectFs_Vol = Datarow_p_lc["ObjectFs_Vol"].ToString();
                this.ObjectFs_NE = Datarow_p_lc["ObjectFs_NE"].ToString();

                // The PartFamMemName column is stored in ObjectUgMaster_PFMasterIR. No other
                // column feeds that property in this method.
                this.ObjectUgMaster_PFMasterIR = Datarow_p_lc["ObjectUgMaster_PartFamMemName"].ToString();

                this.ObjectDescription = Datarow_p_lc["ObjectDescription"].ToString();
                this.ObjectExportRecord = Datarow_p_lc["ObjectExportRecord"].ToString();

                this.ObjectReleaseState = Datarow_p_lc["ObjectReleaseState"].ToString();
                DefaultDate_lc = new DateTime(1900, 1, 1);
                this.ObjectReleaseDate = JF_Tools.CTypeTryDefault(Datarow_p_lc["ObjectReleaseDate"], ref DefaultDate_lc);


                DefaultInt_lc = 0;
                this.ObjectUgMaster_Lev1CompN = JF_Tools.CTypeTryDefault(Datarow_p_lc["ObjectUgMaster_Lev1CompN"], ref DefaultInt_lc);
                DefaultInt_lc = 0;
                this.ObjectUgMaster_Lev1CompUniqueN = JF_Tools.CTypeTryDefault(Datarow_p_lc["ObjectUgMaster_Lev1CompUniqueN"], ref DefaultInt_lc);
                bool DefaultBool_lc = false;
                this.ObjectUgMaster_ApBOM_isPrecise = JF_Tools.CTypeTryDefault(Datarow_p_lc["ObjectUgMaster_ApBOM_isPrecise"], ref DefaultBool_lc);
                this.MultiCadAP = Datarow_p_lc["MultiCadAP"].ToString();
                this.MultiCadItemRevs = Datarow_p_lc["MultiCadItemRevs"].ToString();
                int? DefaultRank_lc = null;
                // A rank that cannot be converted stays null, so an unknown rank can be told apart
                // from rank 0.
                this.ObjectIrLatestRank = JF_Tools.CTypeTryDefault(Datarow_p_lc["ObjectIrLatestRank"], ref DefaultRank_lc);


                this.ImportObjectErr = Datarow_p_lc["ImportObjectErr"].ToString();

                // Each process state column must exist in the table, or the indexer throws. DBNull
                // cells load as empty strings.
                this.ProcStateCol01 = Datarow_p_lc["ProcStateCol01"].ToString();
                this.ProcStateCol02 = Datarow_p_lc["ProcStateCol02"].ToString();
                this.ProcStateCol03 = Datarow_p_lc["ProcStateCol03"].ToString();
                this.ProcStateCol04 = Datarow_p_lc["ProcStateCol04"].ToString();
                this.ProcStateCol05 = Datarow_p_lc["ProcStateCol05"].ToString();
                this.ProcStateCol06 = Datarow_p_lc["ProcStateCol06"].ToString();
                this.ProcStateCol07 = Datarow_p_lc["ProcStateCol07"].ToString();
                this.ProcStateCol08 = Datarow_p_lc["ProcStateCol08"].ToString();
                this.ProcStateCol09 = Datarow_p_lc["ProcStateCol09"].ToString();
                this.ProcStateCol10 = Datarow_p_lc["ProcStateCol10"].ToString();
                this.ProcStateCol11 = Datarow_p_lc["ProcStateCol11"].ToString();
                this.ProcStateCol12 = Datarow_p_lc["ProcStateCol12"].ToString();
                this.ProcStateCol13 = Datarow_p_lc["ProcStateCol13"].ToString();
                this.ProcStateCol14 = Datarow_p_lc["ProcStateCol14"].ToString();
                this.ProcStateCol15 = Datarow_p_lc["ProcStateCol15"].ToString();
                this.ProcStateCol16 = Datarow_p_lc["ProcStateCol16"].ToString();
                this.ProcStateCol17 = Datarow_p_lc["ProcStateCol17"].ToString();
                this.ProcStateCol18 = Datarow_p_lc["ProcStateCol18"].ToString();
                this.ProcStateCol19 = Datarow_p_lc["ProcStateCol19"].ToString();
                this.ProcStateCol20 = Datarow_p_lc["ProcStateCol20"].ToString();

                this.ProcStateColRf = Datarow_p_lc["ProcStateColRf"].ToString();
                this.ProcStateColMc = Datarow_p_lc["ProcStateColMc"].ToString();


                // Each attribute column is stored in the CustomAttr slot that matches the object
                // class. The other two slots keep the null values from the reset. For an unknown
                // class no attribute is read at all.
                switch (this.ObjectClass)
                {
                    case ObjectClass_enum.I:
                        {
                            ObjectAttr01.ItemAttr = Datarow_p_lc["ObjectAttr01"].ToString();
                            ObjectAttr02.ItemAttr = Datarow_p_lc["ObjectAttr02"].ToString();
                            ObjectAttr03.ItemAttr = Datarow_p_lc["ObjectAttr03"].ToString();
                            ObjectAttr04.ItemAttr = Datarow_p_lc["ObjectAttr04"].ToString();
                            ObjectAttr05.ItemAttr = Datarow_p_lc["ObjectAttr05"].ToString();
                            ObjectAttr06.ItemAttr = Datarow_p_lc["ObjectAttr06"].ToString();
                            ObjectAttr07.ItemAttr = Datarow_p_lc["ObjectAttr07"].ToString();
                            ObjectAttr08.ItemAttr = Datarow_p_lc["ObjectAttr08"].ToString();
                            ObjectAttr09.ItemAttr = Datarow_p_lc["ObjectAttr09"].ToString();
                            ObjectAttr10.ItemAttr = Datarow_p_lc["ObjectAttr10"].ToString();
                            break;
                        }

                    case ObjectClass_enum.IR:
                        {
                            // Class IR fills the IrAttr slot of each holder.
                            ObjectAttr01.IrAttr = Datarow_p_lc["ObjectAttr01"].ToString();
                            ObjectAttr02.IrAttr = Datarow_p_lc["ObjectAttr02"].ToString();
                            ObjectAttr03.IrAttr = Datarow_p_lc["ObjectAttr03"].ToString();
                            ObjectAttr04.IrAttr = Datarow_p_lc["ObjectAttr04"].ToString();
                            ObjectAttr05.IrAttr = Datarow_p_lc["ObjectAttr05"].ToString();
                            ObjectAttr06.IrAttr = Datarow_p_lc["ObjectAttr06"].ToString();
                            ObjectAttr07.IrAttr = Datarow_p_lc["ObjectAttr07"].ToString();
                            ObjectAttr08.IrAttr = Datarow_p_lc["ObjectAttr08"].ToString();
                            ObjectAttr09.IrAttr = Datarow_p_lc["ObjectAttr09"].ToString();
                            ObjectAttr10.IrAttr = Datarow_p_lc["ObjectAttr10"].ToString();
                            break;
                        }

                    case ObjectClass_enum.DS:
                        {
                            // Class DS fills the DsAttr slot of each holder.
                            ObjectAttr01.DsAttr = Datarow_p_lc["ObjectAttr01"].ToString();
                            ObjectAttr02.DsAttr = Datarow_p_lc["ObjectAttr02"].ToString();
                            ObjectAttr03.DsAttr = Datarow_p_lc["ObjectAttr03"].ToString();
                            ObjectAttr04.DsAttr = Datarow_p_lc["ObjectAttr04"].ToString();
                            ObjectAttr05.DsAttr = Datarow_p_lc["ObjectAttr05"].ToString();
                            ObjectAttr06.DsAttr = Datarow_p_lc["ObjectAttr06"].ToString();
                            ObjectAttr07.DsAttr = Datarow_p_lc["ObjectAttr07"].ToString();
                            ObjectAttr08.DsAttr = Datarow_p_lc["ObjectAttr08"].ToString();
                            ObjectAttr09.DsAttr = Datarow_p_lc["ObjectAttr09"].ToString();
                            ObjectAttr10.DsAttr = Datarow_p_lc["ObjectAttr10"].ToString();

                            break;
                        }
                    default:
                        {
                            break;
                        }
                }
            }

            // For a revision row the revision fields are mirrored from the object fields, so both
            // views of the record agree. Item name and revision are taken from ObjectName when it
            // is set, otherwise from the parsed ObjectCliName. With ReadMinData_p the ObjectClass
            // stays unknown after the reset, so this block does not run.
            if (this.ObjectClass == ObjectClass_enum.IR)
            {
                if (!string.IsNullOrEmpty(ObjectName))
                {
                    var ProjectIr_obj_lc = new Ir_cls();
                    // Ir_cls splits ObjectName into item and revision, and the results replace the
                    // reset values directly.
                    ProjectIr_obj_lc.Item_and_Rev_Parse_from_ItemNameRev(ObjectName);
                    this.IrRev = ProjectIr_obj_lc.Rev;
                    // The ItemName setter also regenerates ItemCliName from the parsed item.
                    this.ItemName = ProjectIr_obj_lc.ItemName;
                }
                else if (!string.IsNullOrEmpty(ObjectCliName))
                {
                    // Reached only when ObjectName is empty. The parsed item, revision and CLI
                    // item id fill the three fields below.
                    var ObjectCliName_Obj = ObjectCliName_cls.Parse(ObjectCliName);

                    // After ResetToDefaultValue these fields are always empty here, so the parsed
                    // values are always applied.
                    if (string.IsNullOrEmpty(IrRev))  //wenn verschiedene ItemIds verwendet worden sind.
                    {
                        this.IrRev = ObjectCliName_Obj.Rev;
                    }
                    if (string.IsNullOrEmpty(ItemName))
                    {
                        this.ItemName = ObjectCliName_Obj.Item;
                    }
                    if (string.IsNullOrEmpty(ItemCliName))
                    {
                        // Setting ItemName just above has already generated an ItemCliName, so
                        // this line runs only when that generator returned null or an empty
                        // string.
                        this.ItemCliName = ObjectCliName_Obj.ItemIdCLI;
                    }
                }


                this.IrCliName = ObjectCliName;
                this.IrPuid = this.ObjectPuid;
                // ObjectCreateDate is non-nullable, so a revision row always gets a non-null
                // IrCreateDate.
                this.IrCreateDate = this.ObjectCreateDate;
                this.IrDescription = ObjectDescription;
                this.IrGroup = ObjectGroup;
                this.IrLastModDate = ObjectLastModDate;
                this.IrLastModUser = ObjectLastModUser;
                // ObjectNote is not read from the row, so after the reset this copies an empty
                // string.
                this.IrNote = ObjectNote;
                this.IrOwner = ObjectOwner;
                this.IrOwningSiteID = ObjectOwningSiteID;
                // Read through the ObjectReleaseDate getter, so a MinValue arrives here as null.
                this.IrReleaseDate = ObjectReleaseDate;
                this.IrReleaseState = ObjectReleaseState;
            }


            // Only a dataset row picks up its parent revision, and only when the caller asks for
            // it. An IrPuid or IrItemRev column that is missing or empty is read through a
            // tolerant helper instead of the plain indexer.
            if (IrDataForDSTryRead_p)
            {
                if (this.ObjectClass == ObjectClass_enum.DS)
                {

                    // In a DS row IrPuid is still empty from the reset, because the copying above
                    // runs only for IR, so this read always happens.
                    if (string.IsNullOrEmpty(this.IrPuid))
                    {
                        // The fallback passed in is an empty string. While IrPuid stays empty, the
                        // revision parse below is skipped.
                        this.IrPuid = JF_Tools.CTypeTryDataRowGetItemValue<string>(DataRow_p, "IrPuid", "");
                    }
                    // The non-short-circuit & evaluates both tests. A revision is parsed only when
                    // a parent puid is known and IrRev is still empty.
                    if (!string.IsNullOrEmpty(this.IrPuid) & string.IsNullOrEmpty(this.IrRev))
                    {
                        //The IrRev only is required for View in included in Report_jsr2 version "Export"
                        var ProjectIr_obj_lc = new Ir_cls();
                        // Ir_cls splits the IrItemRev cell into item and revision, and each part
                        // is used only where the field is still empty.
                        ProjectIr_obj_lc.Item_and_Rev_Parse_from_ItemNameRev(JF_Tools.CTypeTryDataRowGetItemValue<string>(DataRow_p, "IrItemRev", ""));
                        if (string.IsNullOrEmpty(this.IrRev))
                            this.IrRev = ProjectIr_obj_lc.Rev;
                        // Setting ItemName here also regenerates ItemCliName.
                        if (string.IsNullOrEmpty(this.ItemName))
                            this.ItemName = ProjectIr_obj_lc.ItemName;
                    }
                }
            }

        }



        /// <summary>
        /// Looks up the process state column named by the two characters at index 12 of
        /// ProcStateCol_p. For example, "ProcStateCol07" selects ProcStateCol07. Input shorter than
        /// 14 characters, a null input or an unknown code returns an empty string.
        /// </summary>
        public string GetProcessStatusValue(string ProcStateCol_p)
        {
            try
            {

                // Example: "ProcStateColRf" gives "Rf". A null input throws NullReferenceException
                // and a string shorter than 14 characters throws ArgumentOutOfRangeException. The
                // catch below swallows both.
                string Identifier = ProcStateCol_p.Substring(12, 2);
                // The numeric codes are compared with ordinal ==, so only the two-digit codes "01"
                // to "20" select a column. A code like " 7" matches none of them.
                if (Identifier == "01") return ProcStateCol01;
                if (Identifier == "02") return ProcStateCol02;
                if (Identifier == "03") return ProcStateCol03;
                if (Identifier == "04") return ProcStateCol04;
                if (Identifier == "05") return ProcStateCol05;
                if (Identifier == "06") return ProcStateCol06;
                if (Identifier == "07") return ProcStateCol07;
                if (Identifier == "08") return ProcStateCol08;
                if (Identifier == "09") return ProcStateCol09;
                if (Identifier == "10") return ProcStateCol10;
                if (Identifier == "11") return ProcStateCol11;
                if (Identifier == "12") return ProcStateCol12;
                if (Identifier == "13") return ProcStateCol13;
                if (Identifier == "14") return ProcStateCol14;
                if (Identifier == "15") return ProcStateCol15;
                if (Identifier == "16") return ProcStateCol16;
                if (Identifier == "17") return ProcStateCol17;
                if (Identifier == "18") return ProcStateCol18;
                if (Identifier == "19") return ProcStateCol19;
                if (Identifier == "20") return ProcStateCol20;
                // Only the letter codes are matched without regard to case, so "rf", "mc" and "MC"
                // are accepted. The numeric codes must match exactly.
                if (string.Equals(Identifier, "RF", StringComparison.CurrentCultureIgnoreCase)) return ProcStateColRf;
                if (string.Equals(Identifier, "Mc", StringComparison.CurrentCultureIgnoreCase)) return ProcStateColMc;
            }
            catch (Exception)
            {
            }

            // This is also the result for any code outside the list, such as "00" or "21".
            return "";
        }




        /// <summary>
        /// Holds the reasons from the most recent IrCheckIfModified call on this instance. Callers
        /// can read it, but only this class can replace it.
        /// </summary>
        public StringBuilder IrCheckIfModified_Reason_r
        {
            get { return IrCheckIfModified_Reason_r_lp; }
            private set { this.IrCheckIfModified_Reason_r_lp = value; }
        }

        /// <summary>
        /// Created once per instance. IrCheckIfModified clears and reuses it instead of creating a
        /// new builder.
        /// </summary>
        private StringBuilder IrCheckIfModified_Reason_r_lp = new StringBuilder();

        /// <summary>
        /// IR.LastModDate in TC ist bei einer RevOrg null
        /// </summary>
        /// <param name="JS_DsIr_Obj_p"></param>
        /// <param name="ImportControlSettings_Obj_p"></param>
        public Boolean IrCheckIfModified(Datasets_and_Irs_cls JS_DsIr_Obj_p, ImportControlSettings_cls ImportControlSettings_Obj_p)
        {
            // This instance is the TC side of the comparison and the argument is the JS side.
            return IrCheckIfModified(this, JS_DsIr_Obj_p, ImportControlSettings_Obj_p);
        }
        /// <summary>
        /// Compares a PLM revision record with a job server record and reports whether the revision
        /// counts as modified, collecting every differing field in IrCheckIfModified_Reason_r. The
        /// reason text is cleared first, so it only ever describes the last comparison made on this
        /// instance, even when this instance is neither of the two records compared.
        /// </summary>
        public Boolean IrCheckIfModified(Datasets_and_Irs_cls TC_DsIr_Obj_p, Datasets_and_Irs_cls JS_DsIr_Obj_p, ImportControlSettings_cls ImportControlSettings_Obj_p)
        {
            IrCheckIfModified_Reason_r.Clear();
            Boolean IrCheckIfModified_Rv = false;

            DateTime DefaultDate_lc = new DateTime(1900, 1, 1);
            // The span is TC minus JS, so it is positive when the TC date is later. Math.Abs below
            // makes the direction irrelevant.
            var varTC_LastModDate_lco1 = JF_Tools.CTypeTryDefault(TC_DsIr_Obj_p.IrLastModDate, ref DefaultDate_lc);
            DefaultDate_lc = new DateTime(1900, 1, 1);
            var varJS_LastModDate_lco1 = JF_Tools.CTypeTryDefault(JS_DsIr_Obj_p.IrLastModDate, ref DefaultDate_lc);
            var varTimeSpann_lco1 = varTC_LastModDate_lco1.Subtract(varJS_LastModDate_lco1);

            // Last modification date and owning site are compared only under the
            // LastModDate condition. Under any other condition only the
            // release date and release state can mark the revision as modified.
            if (ImportControlSettings_Obj_p.ImpUpdCond == ImpUpdCond_enum.LastModDate)
            {

                //Die minimale Zeitdifferenz beträgt = 0.047
                if (System.Math.Abs(varTimeSpann_lco1.TotalSeconds) >= 0.05)
                {
                    // Example: TC 12:00:00.10 and JS 12:00:00.00 differ by 0.1 s, which reaches
                    // the 0.05 s threshold. A difference of 0.03 s would not.
                    IrCheckIfModified_Rv = true;
                    IrCheckIfModified_Reason_r.AppendFormat("[Ir.LMod.Date:TC:{0}<>JS:{1} Dif:{2}]"
                                                           , JF_ToolsFile.DateTimeFormat(TC_DsIr_Obj_p.IrLastModDate, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHMS, 2)
                                                           , JF_ToolsFile.DateTimeFormat(JS_DsIr_Obj_p.IrLastModDate, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHMS, 2)
                                                           , JF_Time_cls.DurationOfTimeSpann_toStr(varTimeSpann_lco1, 3));

                }
                // string.Equals treats null and an empty string as different, so a null site id on
                // one side and an empty one on the other is reported.
                if (string.Equals(TC_DsIr_Obj_p.IrOwningSiteID, JS_DsIr_Obj_p.IrOwningSiteID, StringComparison.CurrentCultureIgnoreCase) == false)
                {
                    IrCheckIfModified_Rv = true;
                    IrCheckIfModified_Reason_r.AppendFormat("[Ir.OwingSite:TC:{0}<>JS:{1}]", TC_DsIr_Obj_p.IrOwningSiteID, JS_DsIr_Obj_p.IrOwningSiteID);
                }
            }

            // Missing release dates default to DateTime.MinValue rather than 1900-01-01. This
            // means one present and one absent date always give a large span and fall into the
            // else branch below.
            DefaultDate_lc = DateTime.MinValue;
            var varTC_ReleaseDate_lco1 = JF_Tools.CTypeTryDefault(TC_DsIr_Obj_p.IrReleaseDate, ref DefaultDate_lc);
            DefaultDate_lc = DateTime.MinValue;
            var varJS_ReleaseDate_lco1 = JF_Tools.CTypeTryDefault(JS_DsIr_Obj_p.IrReleaseDate, ref DefaultDate_lc);
            //Bei Ir ist IrLastModDate in TC.Ir null ==> nicht auswertbar 
            varTimeSpann_lco1 = varTC_ReleaseDate_lco1.Subtract(varJS_ReleaseDate_lco1);


            // Whole-second tolerance as above. When only one side has a release date, the span
            // against MinValue always exceeds it, so the one-sided messages are reached. When both
            // are null the span is zero and nothing is reported.
            if (System.Math.Abs(varTimeSpann_lco1.TotalSeconds) >= 0.05)
            {
                // The non-short-circuit & evaluates both null checks. Both sides need a release
                // date before a timed difference is reported.
                if (TC_DsIr_Obj_p.IrReleaseDate != null & JS_DsIr_Obj_p.IrReleaseDate != null)
                {
                    // Example: a TC release on the 2nd and a JS release on the 1st at the same
                    // time give a one-day span, reported with both dates and the difference.
                    if (System.Math.Abs(varTimeSpann_lco1.TotalSeconds) >= 0.05)
                    {
                        IrCheckIfModified_Rv = true;
                        IrCheckIfModified_Reason_r.AppendFormat("[Ir.Release.Date:TC:{0} <=> JS:{1} Dif:{2}]"
                                                               , JF_ToolsFile.DateTimeFormat(varTC_ReleaseDate_lco1, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2)
                                                               , JF_ToolsFile.DateTimeFormat(varJS_ReleaseDate_lco1, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2)
                                                               , JF_Time_cls.DurationOfTimeSpann_toStr(varTimeSpann_lco1, 3));
                    }
                }
                else
                {
                    // Here at least one date is null and the span is nonzero, so exactly one of
                    // these two branches fires.
                    if (TC_DsIr_Obj_p.IrReleaseDate != null)
                    {
                        IrCheckIfModified_Rv = true;
                        IrCheckIfModified_Reason_r.AppendFormat("[Ir.Release.Date:TC:{0} <=> JS:{1}]", JF_ToolsFile.DateTimeFormat(varTC_ReleaseDate_lco1, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2), "No Release Datum");
                    }
                    if (JS_DsIr_Obj_p.IrReleaseDate != null)
                    {
                        IrCheckIfModified_Rv = true;
                        IrCheckIfModified_Reason_r.AppendFormat("[Ir.Release.Date:TC:{0} <=> JS:{1}]", "No Release Datum", JF_ToolsFile.DateTimeFormat(varJS_ReleaseDate_lco1, JF_ToolsFile.DateTimeFormat2_enum.DDMMYYHM, 2));
                    }
                }
            }

            // Release state is compared under every ImpUpdCond setting, ignoring case under the
            // current culture. A null state and an empty state count as different.
            if (!string.Equals(TC_DsIr_Obj_p.IrReleaseState, JS_DsIr_Obj_p.IrReleaseState, StringComparison.CurrentCultureIgnoreCase))
            {
                IrCheckIfModified_Rv = true;
                IrCheckIfModified_Reason_r.AppendFormat("[Ir.Release.State:TC:{0} <=> JS:{1}]", TC_DsIr_Obj_p.IrReleaseState, JS_DsIr_Obj_p.IrReleaseState);
            }

            // True when any check above appended a reason. Every append comes with setting the
            // flag, so the reason text and the result always agree.
            return IrCheckIfModified_Rv;

        }



        /// <summary>
        /// Cache for ObjectCliNameParse_Obj: the last parse result and the CLI name it was parsed
        /// from. ResetToDefaultValue clears neither of them.
        /// </summary>
        private ObjectCliName_cls ObjectCliNameParse_Obj_lp = null;
        private string ObjectCliNameParse_LastCliName_lp = "";

        /// <summary>
        /// Zerlegt den ObjectCliName und übernimmt Item, Rev, ObjectName und ObjectType
        /// </summary>
        [XmlIgnore()]
        public ObjectCliName_cls ObjectCliNameParse_Obj
        {
            get
            {
                // Created on the first read and then reused as the ref target of TryParse.
                if (ObjectCliNameParse_Obj_lp == null)
                {
                    ObjectCliNameParse_Obj_lp = new ObjectCliName_cls();
                    ObjectCliNameParse_LastCliName_lp = "";
                }
                // A reparse happens only when the CLI name differs from the cached one ignoring
                // case, is not empty, and TryParse succeeds. A case-only change keeps the old
                // parse. An empty name or a failed parse leaves the fields and the cached name
                // alone, so a failed parse is tried again on the next read.
                if (!string.Equals(ObjectCliNameParse_LastCliName_lp, ObjectCliName, StringComparison.CurrentCultureIgnoreCase) && !string.IsNullOrEmpty(ObjectCliName) && ObjectCliName_cls.TryParse(ObjectCliName, ref ObjectCliNameParse_Obj_lp))
                {
                    // The cached name survives a reset. Loading the same CLI name again after
                    // ResetToDefaultValue therefore does not reparse, and ItemName, IrRev and
                    // ObjectName are not refilled from it.
                    ObjectCliNameParse_LastCliName_lp = ObjectCliName;
                    // Reading this property writes into the record: ItemName (and with it
                    // ItemCliName), IrRev and ObjectName are overwritten with the parsed parts.
                    ItemName = ObjectCliNameParse_Obj_lp.Item;
                    IrRev = ObjectCliNameParse_Obj_lp.Rev;
                    ObjectName = ObjectCliNameParse_Obj_lp.ObjectName;
                    // The parsed type is stored with an empty relation, so the UGPART substitution
                    // never applies.
                    this[""] = ObjectCliNameParse_Obj_lp.ObjectTypeTC;
                }
                return ObjectCliNameParse_Obj_lp;
            }
        }


        #endregion JS_Object_Class_cls

    }

}
