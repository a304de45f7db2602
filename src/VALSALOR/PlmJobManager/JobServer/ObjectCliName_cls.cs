/*
 * Stores the address of a database or file-system object and converts between it and a CLI string.
 * In that string a one-character separator follows the "@DB" or "@FS" prefix, and the parts after
 * it are item, revision, CLI type and object id. TryParse reads the separator from the fourth
 * character and splits the rest. ToString and the derived properties write the string back with
 * SplitChar, which, unless set explicitly, is the first candidate character absent from Item, Rev
 * and ObjectId. Static builders create the same form from loose values, mapping dataset types
 * through NameMapping. Equality and hashing use only Item, Rev, ObjectId and ObjectTypeCLI.
 */
#region " UUU Imports "
using System;
using System.Collections.Generic;
using System.Linq;
using VALSALOR.Tools;
using Microsoft.VisualBasic.CompilerServices;
#endregion

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// Responsibilities:
    /// -----------------
    /// 1. Hold the DataSet or Item information as ObjectCliName
    /// </summary>
    [global::System.Serializable]
    public class ObjectCliName_cls : IEquatable<ObjectCliName_cls>
    {
        #region " UUU Constants & Variables "

        public const char DefaultSplitChar_gcon = '/';
        public const string FsRevName_gcon = "FS";

        /// <summary>
        /// TryParse only tests for this three-character prefix, because the separator at index 3 is
        /// read separately from the string itself.
        /// </summary>
        public const string FsPreNameP1_gcon = "@FS";
        public const string FsPreName_gcon = FsPreNameP1_gcon + "/";

        string _Item = null;
        string _Rev = null;
        string _ObjectId = null;
        string _ObjectName = null;
        string _ObjectTypeCLI = null;
        /// <summary>
        /// Null means SplitChar is recomputed from the current Item, Rev and ObjectId on every
        /// read, so the separator can change when those values change. TryParse always sets it from
        /// the parsed string.
        /// </summary>
        char? SplitChar_lp;

        #endregion

        #region " Constructor "

        /// <summary>
        /// ObjectId must start as empty rather than null because IsSplitCharInUse calls
        /// ObjectId.Contains without a null guard. Item and Rev stay null until assigned.
        /// </summary>
        public ObjectCliName_cls()
        {
            ObjectId = string.Empty;
            ObjectName = string.Empty;
            ObjectTypeCLI = string.Empty;
        }

        #endregion

        #region " UUU Methods / Properties "


        public override string ToString()
        {
            string Result = string.Empty;

            if (string.IsNullOrEmpty(ObjectTypeCLI) && string.IsNullOrEmpty(ObjectId))
                // Only IR
                Result = string.Format("{1}{0}{2}{0}{3}", SplitChar, "@DB", Item, Rev);

            else if (string.IsNullOrEmpty(ObjectId))
                // IR + TYPE
                Result = string.Format("{1}{0}{2}{0}{3}{0}{4}", SplitChar, "@DB", Item, Rev, ObjectTypeCLI);

            else
                // IR + TYPE + OBJECT_ID
                Result = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}", SplitChar, "@DB", Item, Rev, ObjectTypeCLI, ObjectId);

            return Result;
        }

        public string Item
        {
            get
            {
                return _Item;
            }

            set
            {
                _Item = value;
            }
        }

        /// <summary>
        /// gets the Cli-Name for an itemId, (constantly buffers the last remembered itemId_p)
        /// </summary>
        /// <remarks>buffers, last ItemIdCLI_gen-call, because of performance reasons</remarks>
        [System.Runtime.CompilerServices.IndexerName("ItemIdCLI_Indexer")]
        public string this[string ItemId_p]
        { get { return get_ItemIdCLI_gen(ItemId_p); } }

        [global::System.Xml.Serialization.XmlIgnore]
        public string DefaultObjectCliName
        {
            get
            {

                string Result = string.Empty;
                if (string.IsNullOrEmpty(ObjectTypeCLI) && string.IsNullOrEmpty(ObjectId) && string.IsNullOrEmpty(Rev))
                    // Only IR
                    Result = string.Format("{1}{0}{2}", DefaultSplitChar_gcon, "@DB", Item);

                else if (string.IsNullOrEmpty(ObjectTypeCLI) && string.IsNullOrEmpty(ObjectId))
                    // Only IR
                    Result = string.Format("{1}{0}{2}{0}{3}", DefaultSplitChar_gcon, "@DB", Item, Rev);

                else if (string.IsNullOrEmpty(ObjectId))
                    // IR + TYPE
                    Result = string.Format("{1}{0}{2}{0}{3}{0}{4}", DefaultSplitChar_gcon, "@DB", Item, Rev, ObjectTypeCLI);

                else
                    // IR + TYPE + OBJECT_ID
                    Result = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}", DefaultSplitChar_gcon, "@DB", Item, Rev, ObjectTypeCLI, ObjectId);

                return Result;
            }
        }


        /// <summary>
        /// This one-entry cache is static, so every instance and every caller shares the last item
        /// id and its computed CLI name.
        /// </summary>
        static string mLastCLI = "";
        static string mLastId = "";

        /// <summary>
        /// gets the Cli-Name for an itemId, (constantly buffers the last remembered itemId_p)
        /// </summary>
        /// <remarks>buffers, last ItemIdCLI_gen-call, because of performance reasons</remarks>
        public static string get_ItemIdCLI_gen(string ItemId_p)
        {
            // The comparison ignores case, so a later id that differs only in case returns the CLI
            // name built from the earlier spelling.
            if (Operators.CompareString(mLastId, ItemId_p, true) != 0)
            {
                // The separator is chosen by CLISeperatorGet from the id alone; for example, "A/B"
                // gives "@DB@A/B".
                mLastCLI = "@DB" + CLISeperatorGet(ItemId_p) + ItemId_p;
                mLastId = ItemId_p;
            }
            return mLastCLI;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public string ItemIdCLI
        {
            get
            {
                // Goes through the static cache, so the result ignores this instance's SplitChar
                // and any explicitly set separator.
                return this[Item];
            }
        }

        public string Rev
        {
            get
            {
                return _Rev;
            }

            set
            {
                _Rev = value;
            }
        }

        public string ObjectId
        {
            get
            {
                return _ObjectId;
            }

            set
            {
                _ObjectId = value;
            }
        }

        public string ObjectName
        {
            get
            {
                return _ObjectName;
            }

            set
            {
                _ObjectName = value;
            }
        }

        public string ObjectTypeCLI
        {
            get
            {
                return _ObjectTypeCLI;
            }

            set
            {
                _ObjectTypeCLI = value;
            }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public string ObjectTypeTC
        {
            get
            {
                string Result = string.Empty;
                // Empty is returned without calling the mapping when there is no CLI type.
                if (!string.IsNullOrEmpty(ObjectTypeCLI))
                    Result = NameMapping.DataSetTypes_MapTcCliName(ObjectTypeCLI, NameMapping.UGDataSetTypes_MapTcCli_Enum.Cli_To_Tc);

                return Result;
            }
        }

        /// <summary>
        /// Reading this never stores the computed value; only the setter, as used by TryParse,
        /// fixes the separator.
        /// </summary>
        public char SplitChar
        {
            get
            {
                char Result;
                if (SplitChar_lp != null)
                    Result = SplitChar_lp.Value;
                else
                    Result = SplitCharComputed();

                return Result;
            }
            set
            {
                SplitChar_lp = value;
            }
        }

        private char SplitCharComputed()
        {
            List<char> splitChars = new List<Char>();
            splitChars.Add('/');
            splitChars.Add('@');
            // After '/' and '@', the candidates are character codes 124 through 255, tried in
            // ascending order.
            for (int i = 124; i < 256; i += 1)
            {
                splitChars.Add(Convert.ToChar(i));
            }

            foreach (char curSplitChar in splitChars)
            {
                if (!IsSplitCharInUse(curSplitChar))
                {
                    return curSplitChar;
                }
            }
            // Reached only when every candidate appears in Item, Rev or ObjectId, so the output
            // may then be ambiguous to split.
            return '/';
        }

        /// <summary>
        /// ObjectTypeCLI is not checked. ObjectId must be non-null here; the default constructor
        /// sets ObjectId to empty, and a null Item or Rev is treated as empty.
        /// </summary>
        private bool IsSplitCharInUse(char splitChar)
        {
            if ((Item ?? "").Contains(splitChar.ToString()) || (Rev ?? "").Contains(splitChar.ToString()) || ObjectId.Contains(splitChar.ToString()))
                return true;
            return false;
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public string IrName
        {
            // Uses the instance separator, whereas ItemRev below always joins with '/'.
            get { return Item + SplitChar + Rev; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public string IrNameCLI
        {
            get { return "@DB" + SplitChar + Item + SplitChar + Rev; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public string ItemRev
        {
            get { return Item + "/" + Rev; }
        }

        [global::System.Xml.Serialization.XmlIgnore]
        public string ObjectCliName_FileSys
        {
            get
            {
                string innerSplitChar = "_";
                // For TC and NATIV names the first four characters ("@DB" plus the separator) are
                // dropped. Forbidden characters become "_", and one Replace pass halves runs of
                // underscores, so "___" still ends as "__".
                if (MyAppl_Standards.ObjectData.Prop.IsIntegrationType(ToString()) == IntegrationType_enum.TC)
                    return JF_ToolsFile.FileNameRemoveForbiddenChars(ToString().Substring(4), innerSplitChar).Replace(innerSplitChar + innerSplitChar, innerSplitChar);
                else if (MyAppl_Standards.ObjectData.Prop.IsIntegrationType(ToString()) == IntegrationType_enum.NATIV)
                    return JF_ToolsFile.FileNameRemoveForbiddenChars(ToString().Substring(4), innerSplitChar).Replace(innerSplitChar + innerSplitChar, innerSplitChar);
                else
                    return JF_ToolsFile.FileNameRemoveForbiddenChars(ToString(), innerSplitChar).Replace(innerSplitChar + innerSplitChar, innerSplitChar);
            }
        }

        #endregion

        #region " Functions "

        /// <summary>
        /// Creates a new OjCliName_Cls from a string of the Form:
        ///  CLI:PDM, "@DB"/Item/Rev Or
        ///  CLI:TC, "@DB"/Item/Rev/DataSetName/DataSetType (for NativCAD just the Item and Rev is necessary)
        /// </summary>
        public static ObjectCliName_cls Parse(string CLIName_p)
        {
            ObjectCliName_cls ObjectCliName_Obj = null;

            if (TryParse(CLIName_p, ref ObjectCliName_Obj))
                return ObjectCliName_Obj;
            else
                throw new ArgumentException(string.Format("The given CLIName:[{0}] could not be parsed.", CLIName_p));

        }

        public static bool TryParse(string CLIName_p, ref ObjectCliName_cls ObjectCliName_Obj_pr)
        {
            ObjectCliName_Obj_pr = new ObjectCliName_cls();

            if (string.IsNullOrEmpty(CLIName_p))
            {
                return false;
            }

            if (CLIName_p.Length > 4)
            // "@DB/"
            {
                // The character at index 3 becomes the separator whatever it is, so "@DB|1234|A"
                // splits on '|'.
                ObjectCliName_Obj_pr.SplitChar = Conversions.ToChar(CLIName_p.Substring(3, 1));
                string[] CliParts = CLIName_p.Substring(4).Split(ObjectCliName_Obj_pr.SplitChar);

                ObjectCliName_Obj_pr.Item = "";
                ObjectCliName_Obj_pr.Rev = "";
                ObjectCliName_Obj_pr.ObjectName = "";

                // "@DB" -> Teamcenter
                if (CliParts.Length > 0)
                {
                    // Example: "@DB/1234/A/TYPE/ds1" gives Item "1234", Rev "A", ObjectTypeCLI
                    // "TYPE", and ObjectId and ObjectName both "ds1". Parts beyond the fourth are
                    // ignored, and missing parts leave empty strings.
                    if (CLIName_p.StartsWith("@DB"))
                    {
                        if (CliParts.Length > 0)
                            ObjectCliName_Obj_pr.Item = CliParts[0];

                        if (CliParts.Length > 1)
                            ObjectCliName_Obj_pr.Rev = CliParts[1];

                        if (CliParts.Length > 2)
                            ObjectCliName_Obj_pr.ObjectTypeCLI = CliParts[2];

                        if (CliParts.Length > 3)
                        {
                            ObjectCliName_Obj_pr.ObjectId = CliParts[3];
                            ObjectCliName_Obj_pr.ObjectName = CliParts[3];
                        }

                        return true;
                    }
                    else
                        // Path -> FileSystem
                        if (CLIName_p.StartsWith(FsPreNameP1_gcon))
                    {
                        if (CliParts.Length > 0)
                        {
                            // For file-system names Item holds the path, and ObjectName is derived
                            // from it by JF_ToolsFile.ParsePath_NE. Type and id stay empty.
                            ObjectCliName_Obj_pr.Item = CliParts[0];
                            if (ObjectCliName_Obj_pr.Item != "")
                                ObjectCliName_Obj_pr.ObjectName = JF_ToolsFile.ParsePath_NE(ObjectCliName_Obj_pr.Item);
                        }

                        if (CliParts.Length > 1)
                            ObjectCliName_Obj_pr.Rev = CliParts[1];

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// The new canges the ObjectCliName_cls, instead of generating a new string
        /// </summary>
        public static ObjectCliName_cls Build(string ItemName, string IrRev, string DataSetName = "", string DataSetType = "")
        {
            ObjectCliName_cls ObjCliName = new ObjectCliName_cls();

            // An empty item or revision is replaced by "###UNK###", so the built name always has
            // non-empty first parts.
            ObjCliName.Item = Operators.CompareString(ItemName, "", true) == 0 ? "###UNK###" : ItemName;
            ObjCliName.Rev = Operators.CompareString(IrRev, "", true) == 0 ? "###UNK###" : IrRev;

            ObjCliName.ObjectId = DataSetName;
            // DataSetType is upper-cased before mapping from TC to CLI naming; with the default ""
            // the mapping decides the result.
            ObjCliName.ObjectTypeCLI = NameMapping.DataSetTypes_MapTcCliName(DataSetType.ToUpper(), NameMapping.UGDataSetTypes_MapTcCli_Enum.Tc_To_Cli);

            return ObjCliName;
        }

        /// <summary>
        /// The new version creates a new ObjectCliName_cls instead of generating a string
        /// </summary>
        public static string ObjectCliName_gen(string ItemName, string IrRev, string DataSetName = "", string DataSetType = "")
        {
            // Because Build leaves SplitChar unset, the separator in this string is computed from
            // the supplied values.
            return Build(ItemName, IrRev, DataSetName, DataSetType).ToString();
        }

        /// <summary>
        /// Takes "Item/Rev" text in which the item itself may contain '/', and builds a CLI string
        /// whose separator can still split item from revision.
        /// </summary>
        public static string ObjectCliName_RebuildRefile_gen(string IrNameRev, string DataSetName = "", string DataSetType = "")
        {
            string CliResult = "";
            char splittChar = DefaultSplitChar_gcon;

            {
                // Example: "A/B/C" has three parts, so the separator becomes '@' ('#' if '@'
                // occurs), and only the last '/' is replaced, giving "A/B@C" and the result
                // "@DB@A/B@C". With one slash, "I/R" simply becomes "@DB/I/R".
                int SplitCharCount = IrNameRev.Split(splittChar).Length;

                if (SplitCharCount > 2)
                {
                    splittChar = '@';
                    if (IrNameRev.Contains(splittChar.ToString()))
                        splittChar = '#';

                    char[] IrNameRevArr = IrNameRev.ToCharArray();

                    bool SplitDone = false;
                    IrNameRev = "";
                    // Scanning from the end means the rightmost '/' is treated as the
                    // item/revision boundary.
                    for (int ic3 = IrNameRevArr.Length - 1; ic3 >= 0; ic3 += -1)
                    {
                        if (IrNameRevArr[ic3] == DefaultSplitChar_gcon & SplitDone == false)
                        {
                            IrNameRev = splittChar + IrNameRev;
                            SplitDone = true;
                        }
                        else
                            IrNameRev = IrNameRevArr[ic3] + IrNameRev;
                    }
                }

                CliResult = "@DB" + splittChar + IrNameRev;

                // The type and name are appended only when both are non-empty, in the order type
                // then name, matching ToString and TryParse.
                if (!string.IsNullOrEmpty(DataSetName) & !string.IsNullOrEmpty(DataSetType))
                    CliResult = "@DB" + splittChar + IrNameRev + splittChar + NameMapping.DataSetTypes_MapTcCliName(DataSetType.ToUpper(), NameMapping.UGDataSetTypes_MapTcCli_Enum.Tc_To_Cli) + splittChar + DataSetName;
            }

            return CliResult;
        }

        /// <summary>
        /// Computes the CLI-Seperator for a given Name_p (splits with "@DB/......" ?!)
        /// </summary>
        public static string CLISeperatorGet(string Name_p)
        {
            // Returns '/' when the name lacks it; otherwise it returns the first of '@', '#', '|'
            // absent from the name, and '$' unconditionally. For example, "A/B@C" gives "#". The
            // loop body runs at most once.
            char Result = DefaultSplitChar_gcon;

            while (Name_p.Contains(Result.ToString()))
            {
                Result = '@';
                if (!Name_p.Contains(Result.ToString()))
                    break;

                Result = '#';
                if (!Name_p.Contains(Result.ToString()))
                    break;

                Result = '|';
                if (!Name_p.Contains(Result.ToString()))
                    break;

                Result = '$';
                break;
            }

            return Result.ToString();
        }


        #region " Name for print "
        /// <summary>
        /// If IR = Name --> IR , else IR/Name
        /// </summary>
        public static string ObjectNameForPrint_gen(string IrName, string ObjectNameIn, string ObjectTypeIn = "")
        {
            string Result = "";
            string SplitChar = DefaultSplitChar_gcon.ToString();

            // The names are compared ignoring case, so an object named like its IR prints only
            // once.
            if (Operators.CompareString(IrName, ObjectNameIn, true) == 0)
                Result = IrName;
            else
                Result = IrName + SplitChar + ObjectNameIn;

            // The type is mapped from TC to CLI naming and appended in square brackets, for
            // example "1234/A/ds1 [TYPE]".
            if (!string.IsNullOrEmpty(ObjectTypeIn))
                Result = Result + " [" + NameMapping.DataSetTypes_MapTcCliName(ObjectTypeIn, NameMapping.UGDataSetTypes_MapTcCli_Enum.Tc_To_Cli) + "]";

            return Result;
        }
        #endregion


        #region " Equatable "

        public bool Equals(ObjectCliName_cls other)
        {
            // Wenn auf NOTHING geprüft wird
            if (ReferenceEquals(null, other))
                return false;

            // Wenn auf sich selbst geprüft wird.
            if (ReferenceEquals(this, other))
                return true;

            // ObjectName and SplitChar are deliberately not compared. Strings are compared
            // ordinally with case, unlike the case-insensitive checks elsewhere in this class.
            return object.Equals(other.Item, Item) && object.Equals(other.Rev, Rev) && object.Equals(other.ObjectId, ObjectId) && object.Equals(other.ObjectTypeCLI, ObjectTypeCLI);
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj))
                return false;

            // Wenn auf sich selbst geprüft wird.
            if (ReferenceEquals(this, obj))
                return true;

            //' Prüfen auf gleichen Typ
            if (!object.Equals(obj.GetType(), typeof(ObjectCliName_cls)))
                return false;

            // Original auf Veränderungen prüfen
            return Equals((ObjectCliName_cls)obj);
        }

        public override int GetHashCode()
        {
            long hashCode = 0L;

            unchecked
            {
                AddHashCode(Item, ref hashCode);
                AddHashCode(Rev, ref hashCode);
                AddHashCode(ObjectId, ref hashCode);
                AddHashCode(ObjectTypeCLI, ref hashCode);

                // Combines the same four fields that Equals compares. Masking with int.MaxValue
                // keeps the result non-negative.
                return (int)(hashCode & int.MaxValue);
            }
        }

        private static void AddHashCode(object ofObject, ref long toHashCode)
        {
            unchecked
            {
                // Null fields are skipped. Otherwise the running value is multiplied by 397, XORed
                // with the field hash and cut to 32 bits, so the long cannot grow without bound.
                if (!(ofObject == null))
                    toHashCode = (toHashCode * 397L ^ ofObject.GetHashCode()) & 0xFFFFFFFFL;
            }
        }

        private static void AddHashCode<T>(T ofObject, ref long toHashCode) where T : struct
        {
            unchecked
            {
                toHashCode = (toHashCode * 397L ^ ofObject.GetHashCode()) & 0xFFFFFFFFL;
            }
        }

        #endregion

        #endregion
    }
}
