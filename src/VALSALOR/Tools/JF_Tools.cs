/*
 * Static helpers for value conversion, serialization, comparison and small text and number checks.
 * Many conversion helpers funnel into CTypeTry, which calls the Visual Basic runtime's
 * Conversions.ToGenericParameter and turns any exception into a false result or a caller-supplied
 * default instead of throwing. The byte and XML deserializers and the DataRow reader pass their
 * raw results through CTypeTryDefault the same way. TxtToBool and BoolToTxt share
 * BoolToTxtType_enum, so a word pair chosen once can be both written and read back. None of the
 * methods keep state between calls.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;
using System.IO;
using System.Data;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.Tools {
    
    public  static class JF_Tools {

        /// <summary>
        /// Builds the all-zero Guid from its text form, so it compares equal to Guid.Empty.
        /// </summary>
        public static System.Guid JF_GuidNull() {
            return new System.Guid("00000000-0000-0000-0000-000000000000");
        }

        // IIf function available in Visual Basic, but needed to write own function for C#
        public static T IIfG<T>(bool expression, T truePart, T falsePart) {
            T retValue;
            if (expression == true) {
                retValue = truePart;
            } else {
                retValue = falsePart;
            }
            return retValue;
        }

        /// <summary>
        /// Deep-copies an object by binary-serializing it into memory and reading it back; any
        /// failure, such as a type not marked serializable, is swallowed and the method returns
        /// null.
        /// </summary>
        public static object CloneObject(object obj) {
            try {
                using (MemoryStream mem = new MemoryStream()) {
                    // The Clone state is passed to the formatter's context so serialization
                    // callbacks can tell a clone from a persistence round trip.
                    StreamingContext ctx = new StreamingContext(StreamingContextStates.Clone);
                    BinaryFormatter binFormatter = new BinaryFormatter(null, ctx);
                    binFormatter.Serialize(mem, obj); // Serializes object to memory stream
                    // The stream position sits at the end after writing, so it must be rewound or
                    // Deserialize would find no data.
                    mem.Seek(0, SeekOrigin.Begin); // Go Back to start in memory so we can read
                    return binFormatter.Deserialize(mem);
                }
            } catch (Exception e) {
            }
            return null;
        }

        /// <summary>
        /// Slight changed to include FileAccess.
        /// 
        /// Checks to see if file is locked
        /// </summary>
        public static bool FileIsLocked(System.IO.FileInfo file_DPNE_p) {

            // Tries to open the file for read and write with FileShare.None, so any other open
            // handle makes the open fail.
            FileStream stream = null;
            try {
                stream = file_DPNE_p.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            } catch (IOException e) {
                // FileNotFoundException derives from IOException, so a missing file is also
                // reported as locked; exceptions outside IOException, such as
                // UnauthorizedAccessException, are not caught and reach the caller.
                return true;
            } finally {
                // The handle is closed in finally so a successful probe does not itself leave the
                // file locked.
                if (stream != null) {
                    stream.Close();
                }
            }
            return false;
        }

        /// <summary>
        /// CTypeTryDataRowGetItemValue
        /// </summary>
        public static t CTypeTryDataRowGetItemValue<t>(DataRow DataRow_p, string ColName_p, t DefaultValue_p) {
            // A missing column or any exception yields DefaultValue_p. The cell is converted
            // through its ToString text, so DBNull becomes an empty string; for t = int that
            // conversion fails and the default comes back, while for t = string the result is the
            // empty string.
            try {
                if (DataRow_p.Table.Columns.Contains(ColName_p)) {
                    return CTypeTryDefault(DataRow_p[ColName_p].ToString(), ref DefaultValue_p);
                } else {
                    return DefaultValue_p;
                }
            } catch (Exception ex) {
                return DefaultValue_p;
            }
        }

        /// <summary>
        /// CTypeTryDefault
        /// </summary>
        public static t CTypeTryDefault<t>(object value, ref t DefaultValue_p) {
            // CTypeTry already writes the default into retValue on failure, but the boolean is
            // checked so the default is returned explicitly either way.
            t retValue = default;
            if (CTypeTry(value, DefaultValue_p, ref retValue) == true) {
                return retValue;
            } else {
                return DefaultValue_p;
            }
        }

        public static t CTypeTryDefault<t>(object value, ref t DefaultValue_p, ref t DefaultValueIfvalueIsNothing_p) {
            // Lets a caller give one fallback for a null value and another for a value that is
            // present but fails to convert.
            if (value == null) {
                return DefaultValueIfvalueIsNothing_p;
            }
            return CTypeTryDefault(value, ref DefaultValue_p);
        }

        /// <summary>
        /// String-specific overload whose DefaultValue_p is optional with an empty-string default;
        /// null input, a null conversion result or any exception all return DefaultValue_p.
        /// </summary>
        public static string CTypeTryDefault(object Object_p, [System.Runtime.InteropServices.Optional][System.Runtime.InteropServices.DefaultParameterValue("")] ref string DefaultValue_p) {
            try {
                if (Object_p == null) {
                    return DefaultValue_p;
                }
                // Calls the generic overload with t = string, which does the actual conversion.
                string retStr = CTypeTryDefault<string>(Object_p, ref DefaultValue_p);
                if (retStr == null) {
                    return DefaultValue_p;
                } else {
                    return retStr;
                }
            } catch (Exception ex) {
                return DefaultValue_p;
            }
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static t CTypeTry<t>(object value) {
            // A failed conversion returns default(t), so a caller cannot tell it apart from a
            // value that really converted to default(t), such as 0 for int.
            t retValue = default;
            if (CTypeTry(value, ref retValue) == true) {
                return retValue;
            } else {
                return default;
            }
        }  

        [System.Diagnostics.DebuggerStepThrough]
        public static bool CTypeTry<t>(object value, ref t retValue) {
            // Forwards with default(t) as the fallback, so on failure retValue is overwritten with
            // default(t), not left unchanged.
            return CTypeTry(value, default(t), ref retValue);
        }

        [System.Diagnostics.DebuggerStepThrough]
        public static bool CTypeTry<t>(object value, t DefaultValue, ref t retValue) {
            try {   
                // The Visual Basic conversion rules apply here, so for example the text "12"
                // converts to int 12, and a failure raises an exception that the catch below turns
                // into false.
                retValue = Conversions.ToGenericParameter<t>(value);
                return true;
            } catch (Exception ex) {
                retValue = DefaultValue;
                return false;
            }
        }

        /// <summary>
        /// Returns "OK" only when the converted value's hash code equals the hash code of the value
        /// currently held in ValueToReturnOk; the ref argument itself is never assigned. For int,
        /// converting "5" while ValueToReturnOk is 5 gives "OK" and while it is 6 gives "ERR".
        /// </summary>
        public static string CType_To_OkErr<t>(object value, ref t ValueToReturnOk) {
            try {
                // If ValueToReturnOk is null this call throws, and the catch turns that into
                // "ERR".
                int oldValue = ValueToReturnOk.GetHashCode();
                t newValue = Conversions.ToGenericParameter<t>(value);
                int newValueHashCode = newValue.GetHashCode();

                if (oldValue == newValueHashCode) {
                    return "OK";
                }
            } catch (Exception e) {
            }
            return "ERR";
        }

        public static bool EnumTryParse<TEnum>(string value, ref TEnum result) where TEnum : struct
{
            // Case-sensitive form of the overload below.
            return EnumTryParse(value, false, ref result);
        }

        public static bool EnumTryParse<TEnum>(string value, bool ignoreCase, ref TEnum result) where TEnum : struct {
            try {
                // Enum.Parse accepts member names as well as numeric text, and a comma-separated
                // list of names; any parse error makes the method return false and leaves result
                // unchanged.
                object newValue = Enum.Parse(typeof(TEnum), value, ignoreCase);
                result = Conversions.ToGenericParameter<TEnum>(newValue);
                return true;
            } catch (Exception e) {
                return false;
            }
        }

        public static byte[] ObjectToBytes<t>(t value) {
            IFormatter bf = new BinaryFormatter();

            // Create memory stream 
            Stream stream = new MemoryStream();
            try {
                // Serialize Collection to the memory stream 
                bf.Serialize(stream, value);

                // The cast to int limits the method to serialized sizes that fit in an int.
                int stream_length = (int)stream.Length;
                // The size expression reduces to stream_length, so the array holds exactly the
                // serialized bytes; for a 120-byte stream the array has indices 0 to 119.
                byte[] max_Array = new byte[stream_length - 1 + 1];

                // Writing memory stream into byte array 
                stream.Seek(0, SeekOrigin.Begin);
                stream.Read(max_Array, 0, stream_length);
                return max_Array;
            } catch (Exception ex) {
                // Any serialization failure, such as a non-serializable type, returns null instead
                // of throwing.
                return null;
            }
        }

        public static t ObjectFromBytes<t>(byte[] bytes) {
            IFormatter bf = new BinaryFormatter();
            try {
                // Null input returns default(t) without creating a stream or formatter call.
                if (bytes == null) {
                    return default;
                } else {
                    Stream stream = new MemoryStream(bytes);
                    object valueOut = bf.Deserialize(stream);
                    t retValue = default;
                    // The deserialized object is converted to t rather than cast, so a stored
                    // value of a different but convertible type still comes back; if the
                    // conversion fails, default(t) is returned.
                    return CTypeTryDefault(valueOut, ref retValue);
                }
            } catch (Exception ex) {
                return default;
            }
        }

        public static string ObjectToXml<t>(t value) {
            // There is no exception handling, so errors from building the serializer or from
            // serializing reach the caller, unlike ObjectFromXml.
            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(t));
            TextWriter writer = new StringWriter();
            serializer.Serialize(writer, value);
            return writer.ToString();
        }


        public static t ObjectFromXml<t>(string xmlString) {
            // Only the exact empty string is short-circuited; null falls to the default branch,
            // where StringReader throws inside the try and default(t) is returned.
            switch (xmlString) {
                case "": {
                        return default;
                    }

                default: {
                        try {
                            System.Xml.Serialization.XmlSerializer serializer = new System.Xml.Serialization.XmlSerializer(typeof(t));
                            TextReader reader = new StringReader(xmlString);
                            object valueOut = serializer.Deserialize(reader);
                            t retValue = default;
                            // As in ObjectFromBytes, the deserialized object is converted to t,
                            // with default(t) when the conversion fails.
                            return CTypeTryDefault(valueOut, ref retValue);
                        } catch (Exception e) {
                            return default;
                        }
                    }
            }
        }

        /// <summary>
        /// Swaps two variables through ref, using a temporary so neither value is lost.
        /// </summary>
        public static void ValueFlip<T>(ref T in1, ref T in2) {
            T tmp = in2;
            in2 = in1;
            in1 = tmp;
        }
        [System.Obsolete("Replace with generic ValueFlip(Of T)", false)]
        public static void ValueFlip_Int(ref int Int1, ref int Int2) {
            int tmp = Int2;
            Int2 = Int1;
            Int1 = tmp;
        }
        
        [System.Obsolete("Replace with generic ValueFlip(Of T)", false)]
        public static void ValueFlip_Date(ref DateTime DateTime1, ref DateTime DateTime2) {
            DateTime tmp = DateTime2;
            DateTime2 = DateTime1;
            DateTime1 = tmp;
        }

        public static List<string> FileToStringArray(string FileToRead_DPNE) {
            // Creates a JF_FileProcessing_cls for the path, calls FileReadAllText on it, then
            // returns its ListOfString.
            JF_ToolsFile.JF_FileProcessing_cls fp = new JF_ToolsFile.JF_FileProcessing_cls(FileToRead_DPNE);
            fp.FileReadAllText();
            return fp.ListOfString;
        }

        /// <summary>
        /// Same as the overload above, but passes the given encoding on to FileReadAllText.
        /// </summary>
        public static List<string> FileToStringArray(string FileToRead_DPNE, System.Text.Encoding Encoding_in) {
            JF_ToolsFile.JF_FileProcessing_cls fp = new JF_ToolsFile.JF_FileProcessing_cls(FileToRead_DPNE);
            fp.FileReadAllText(Encoding_in);
            return fp.ListOfString;
        }

        /// <summary>
        /// Returns the logical negation of its input.
        /// </summary>
        public static bool BooleanTrueFalseToggle(bool TrueFalse) {
            if (TrueFalse == true) {
                return false;
            } else {
                return true;
            }
        }

        #region " TxtToBool "

        /// <summary>
        /// Each member names a pair of words for true and false; the reversed members such as NoYes
        /// map true to the first word of the name, which is the word that means false in the plain
        /// member. UNK is 0 and the rest count up from 1.
        /// </summary>
        public enum BoolToTxtType_enum {
            UNK = 0,
            YesNo, //1
            NoYes, //2
            OkErr,
            ErrOk,
            TrueFalse,
            FalseTrue,
            TF,
            YN,
            OnOff,
            EQL_NEQ,
            NUM_1_0,
            FT,
            OffOn
        }

        /// <summary>
        /// Txt_p must not be null, since ToUpper runs before any check and would throw. Text that
        /// matches neither word of the chosen pair leaves BoolDefault_r as the result.
        /// </summary>
        public static bool TxtToBool(string Txt_p, BoolToTxtType_enum BoolToTxtType_p, bool BoolDefault_r) {

            bool retBool = BoolDefault_r;
            // Upper-casing is redundant with the case-insensitive compares below, but the UNK
            // branch hands the upper-cased text to the converter.
            Txt_p = Txt_p.ToUpper();
            switch (BoolToTxtType_p) {
                case BoolToTxtType_enum.YesNo:
                    {
                        // The third argument of CompareString requests a text (case-insensitive)
                        // comparison, so "yes", "Yes" and "YES" all match.
                        if (Operators.CompareString(Txt_p, "YES", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "NO", true) == 0) {
                            retBool = false;
                        }

                        break;
                    }

                case BoolToTxtType_enum.NoYes: {
                        if (Operators.CompareString(Txt_p, "NO", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "YES", true) == 0) {
                            retBool = false;
                        }

                        break;

                    }
                case BoolToTxtType_enum.OkErr: {
                        if (Operators.CompareString(Txt_p, "OK", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "ERR", true) == 0) {
                            retBool = false;
                        }

                        break;

                    }
                case BoolToTxtType_enum.ErrOk: {
                        if (Operators.CompareString(Txt_p, "ERR", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "OK", true) == 0) {
                            retBool = false;
                        }

                        break;

                    }
                case BoolToTxtType_enum.TrueFalse: {
                        if (Operators.CompareString(Txt_p, "TRUE", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "FALSE", true) == 0) {
                            retBool = false;
                        }

                        break;

                    }
                case BoolToTxtType_enum.FalseTrue: {
                        if (Operators.CompareString(Txt_p, "FALSE", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "TRUE", true) == 0) {
                            retBool = false;
                        }

                        break;

                    }
                case BoolToTxtType_enum.TF: {
                        if (Operators.CompareString(Txt_p, "T", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "F", true) == 0) {
                            retBool = false;
                        }

                        break;

                    }
                case BoolToTxtType_enum.YN: {
                        if (Operators.CompareString(Txt_p, "Y", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "N", true) == 0) {
                            retBool = false;
                        }

                        break;

                    }
                case BoolToTxtType_enum.OnOff: {
                        if (Operators.CompareString(Txt_p, "ON", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "OFF", true) == 0) {
                            retBool = false;
                        }

                        break;

                    }
                case BoolToTxtType_enum.EQL_NEQ: {
                        // Unlike the other cases, any text other than "=" sets false here, so
                        // BoolDefault_r is never returned; "<>", as written by BoolToTxt, reads
                        // back as false.
                        if (Operators.CompareString(Txt_p, "=", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "=", true) != 0) {
                            retBool = false;
                        }

                        break;

                    }
                case BoolToTxtType_enum.NUM_1_0: {
                        if (Operators.CompareString(Txt_p, "1", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "0", true) == 0) {
                            retBool = false;
                        }

                        break;

                    }
                case BoolToTxtType_enum.FT: {
                        if (Operators.CompareString(Txt_p, "F", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "T", true) == 0) {
                            retBool = false;
                        }

                        break;
                    }
                case BoolToTxtType_enum.OffOn: {
                        if (Operators.CompareString(Txt_p, "OFF", true) == 0) {
                            retBool = true;
                        }
                        if (Operators.CompareString(Txt_p, "ON", true) == 0) {
                            retBool = false;
                        }

                        break;
                    }

                default: {
                        // For UNK the text goes through the Visual Basic boolean conversion, which
                        // accepts "TRUE"/"FALSE" and numeric text (non-zero reads as true);
                        // anything else falls back to BoolDefault_r.
                        retBool = CTypeTryDefault(Txt_p, ref BoolDefault_r);
                        break;
                    }
            }
            return retBool;
        }
        #endregion

        #region " BoolToTxt "

        /// <summary>
        /// Casing applied by BoolToTxt after the word is chosen.
        /// </summary>
        public enum BoolTxtFormat_enum {
            Default,
            ToUpper,
            ToLower,
            ToKapital
        }

        public static string BoolToTxt(bool Bool_p,
                                        BoolToTxtType_enum BoolToTxtType_p = BoolToTxtType_enum.TrueFalse,
                                        BoolTxtFormat_enum BoolTxtFormat_p = BoolTxtFormat_enum.Default) {

            // Starts from "True" or "False", so UNK and TrueFalse, which have no assignment below,
            // return this text.
            string retStr;
            if (Bool_p == true) {
                retStr = "True";
            } else {
                retStr = "False";
            }

            switch (BoolToTxtType_p) {
                case BoolToTxtType_enum.YesNo: {
                        if (Bool_p == true) {
                            retStr = "Yes";
                        } else {
                            retStr = "No";
                        }

                        break;
                    }

                case BoolToTxtType_enum.NoYes: {
                        if (Bool_p == true) {
                            retStr = "No";
                        } else {
                            retStr = "Yes";
                        }

                        break;
                    }
                case BoolToTxtType_enum.OkErr: {
                        if (Bool_p == true) {
                            retStr = "Ok";
                        } else {
                            retStr = "Err";
                        }

                        break;
                    }
                case BoolToTxtType_enum.ErrOk: {
                        if (Bool_p == true) {
                            retStr = "Err";
                        } else {
                            retStr = "Ok";
                        }

                        break;
                    }
                case BoolToTxtType_enum.TrueFalse: {

                        break;
                    }
                case BoolToTxtType_enum.FalseTrue: {
                        if (Bool_p == true) {
                            retStr = "False";
                        } else {
                            retStr = "True";
                        }

                        break;
                    }
                case BoolToTxtType_enum.TF: {
                        if (Bool_p == true) {
                            retStr = "T";
                        } else {
                            retStr = "F";
                        }

                        break;
                    }
                case BoolToTxtType_enum.YN: {
                        if (Bool_p == true) {
                            retStr = "Y";
                        } else {
                            retStr = "N";
                        }

                        break;
                    }
                case BoolToTxtType_enum.OnOff: {
                        if (Bool_p == true) {
                            retStr = "On";
                        } else {
                            retStr = "Off";
                        }

                        break;
                    }
                // For false this writes "<>", which TxtToBool's EQL_NEQ case reads back as false
                // because it treats all text other than "=" as false.
                case BoolToTxtType_enum.EQL_NEQ: {
                        if (Bool_p == true) {
                            retStr = "=";
                        } else {
                            retStr = "<>";
                        }

                        break;
                    }
                case BoolToTxtType_enum.NUM_1_0: {
                        if (Bool_p == true) {
                            retStr = "1";
                        } else {
                            retStr = "0";
                        }

                        break;
                    }
                case BoolToTxtType_enum.FT: {
                        if (Bool_p == true) {
                            retStr = "F";
                        } else {
                            retStr = "T";
                        }

                        break;
                    }
                case BoolToTxtType_enum.OffOn: {
                        if (Bool_p == true) {
                            retStr = "Off";
                        } else {
                            retStr = "On";
                        }

                        break;
                    }

            }

            // Only ToUpper and ToLower change the text; Default and ToKapital return the word with
            // the casing set above, such as "Yes".
            switch (BoolTxtFormat_p) {
                case BoolTxtFormat_enum.Default: {
                        break;
                    }
                case BoolTxtFormat_enum.ToUpper: {
                        retStr = retStr.ToUpper();
                        break;
                    }
                case BoolTxtFormat_enum.ToLower: {
                        retStr = retStr.ToLower();
                        break;
                    }
                case BoolTxtFormat_enum.ToKapital: {

                        break;
                    }
            }
            return retStr;
        }
        #endregion

        #region " Result ResState_Enum "

        /// <summary>
        /// Values are distinct powers of two, so bitwise combinations of them remain
        /// distinguishable.
        /// </summary>
        public enum ResState_Enum {
            UNK = 1,
            OK = 2,
            WRN = 4,
            ERR = 8
        }

        #endregion


        /// <summary>
        /// True if CurrentN equals any TrueIfEqual item or is a multiple of TrueEveryNTimes,
        /// stopping at the first hit. With an explicitly empty array the loop never runs and the
        /// result is false, even when CurrentN is a multiple.
        /// </summary>
        public static bool EveryTimeDoEvaluate(long CurrentN, long TrueEveryNTimes, params long[] TrueIfEqual) {
            bool retBool = false;
            foreach (long TrueIfEqualItem in TrueIfEqual) {
                retBool = EveryTimeDoEvaluate(CurrentN, TrueEveryNTimes, TrueIfEqualItem);
                if (retBool == true) {
                    break;
                }
            }
            return retBool;
        }

        public static bool EveryTimeDoEvaluate(long CurrentN, long TrueEveryNTimes, long TrueIfEqual) {
            // A listed value wins before the interval test; with CurrentN = 3, interval 10 and
            // TrueIfEqual = 3 the result is true although 3 is not a multiple of 10.
            if (CurrentN == TrueIfEqual) {
                return true;
            }
            return EveryTimeDoEvaluate(CurrentN, TrueEveryNTimes);
        }

        public static bool EveryTimeDoEvaluate(long CurrentN, long TrueEveryNTimes) {
            // Because division by zero errors, are not catched
            if (TrueEveryNTimes == 0) {
                if (CurrentN == TrueEveryNTimes) {
                    return true;
                } else {
                    return false;
                }
            }

            // Integer division truncates while the double division keeps the fraction, so they
            // agree only when the division is exact: 10 and 5 give 2 and 2.0, true; 7 and 5 give 1
            // and 1.4, false. Negative multiples such as -10 and 5 also give true.
            if ((CurrentN / TrueEveryNTimes) == (CurrentN / (double)TrueEveryNTimes)) {
                return true;
            } else {
                return false;
            }

        }

        #region " Type functions "
        public static bool HasInterface(Type type, Type interfaceType) {
            // FindInterfaces returns the interfaces the type implements or inherits that pass the
            // filter; the filter keeps only interfaceType, so any non-empty result means it is
            // implemented.
            return type.FindInterfaces((typeObj, criteriaObj) => typeObj.Equals((Type)criteriaObj), interfaceType).Length > 0;
        }

        public static bool HasInterface(object obj, Type interfaceType) {
            // Uses the runtime type of obj, so obj must not be null.
            return Tools.JF_Tools.HasInterface(obj.GetType(), interfaceType);
        }
        #endregion

        #region " CompareObj "

        /// <summary>
        /// Two nulls are equal, and a single null is not. Arrays must have the same runtime type,
        /// so int[] and long[] never match even with equal values. Elements are compared by index
        /// with object.Equals.
        /// </summary>
        public static bool CompareArrays(Array array1, Array array2) {
            if (array1 == null && array2 == null) {
                return true;
            }
            if (array1 == null || array2 == null) {
                return false;
            }
            if (array1.GetType() != array2.GetType()) {
                return false;
            }
            if (array1.Length == array2.Length) {
                int loopTo = array1.Length - 1;
                for (int i = 0; i <= loopTo; i++) {
                    // object.Equals treats two null elements as equal and otherwise uses the
                    // element's own Equals; nested arrays therefore match only when they are the
                    // same instance.
                    if (!object.Equals(array1.GetValue(i), array2.GetValue(i))) {
                        return false;
                    }
                }
            } else {
                return false;
            }
            return true;
        }

        public static bool ObjectsAreEqual(object obj1, object obj2) {

            if (obj1 == null && obj2 == null) {
                return true;
            }

            if (obj1 == null || obj2 == null) {
                return false;
            }

            // Same reference is equal without further checks, which also skips the element loop
            // for an array compared with itself.
            if (object.ReferenceEquals(obj1, obj2)) {
                return true;
            }

            // Requiring identical runtime types means a boxed int never equals a boxed long
            // holding the same number.
            if (obj1.GetType() != obj2.GetType()) {
                return false;
            }

            // Arrays are compared element by element, since their own Equals compares only
            // references; every other type uses its own Equals override.
            if (obj1.GetType().IsArray) {
                return CompareArrays((Array)obj1, (Array)obj2);
            } else {
                return obj1.Equals(obj2);
            }
        }
        #endregion

        #region " Mono stuff "

        /// <summary>
        /// looks dumb but comes straight from Mono's manual
        /// </summary>
        public static bool IsRunningInMono()
        {
            // Type.GetType returns null when the named type cannot be found, so the check is true
            // only where the runtime loaded a type called Mono.Runtime.
            return Type.GetType("Mono.Runtime") != null;
        }
        #endregion
    }
}
