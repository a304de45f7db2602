/*
 * Holds a checkbox data set (PLMJobManager_CheckBoxData) along with the serializer and result
 * object used to load it from XML and save it back, plus a text dump of its contents.
 * ReadFromXMLFile deserializes a file into Data. When the XML reader rejects the file, it writes
 * the raw bytes to a temporary copy with disallowed control bytes replaced and deserializes that
 * copy instead. WriteToXMLFile serializes Data back out, and both methods leave the serializer's
 * outcome in ExecutingReturn for the caller to read. Instances compare equal by a per-instance
 * Guid, not by content. DataAsString walks the nested program, run, NX, part header, model,
 * assembly and drawing sections and returns them as labelled lines.
 */
using System;
using System.Text;
using System.Xml.Serialization;
using System.Xml;

using VALSALOR.Tools;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

    namespace JobManager.CmdTools.CheckBox
    {
        public partial class Data_cls
        { 
            /// <summary>
            /// One serializer per instance, created in the constructor and reused by
            /// ReadFromXMLFile and WriteToXMLFile; its ReturnValues is read after each call to
            /// learn how the operation went.
            /// </summary>
            private VALSALOR.Tools.JF_ObjectSerialization_cls JF_ObjectSerialization_Obj = null;

            /// <summary>
            /// Result of the most recent read or write. ReadFromXMLFile both returns it and leaves
            /// it here, while WriteToXMLFile only sets it, so after a write this property is the
            /// only way to see the outcome.
            /// </summary>
            private VALSALOR.Tools.JF_Return_cls _ExecutingReturn = null;
            public VALSALOR.Tools.JF_Return_cls ExecutingReturn
            {
                get { return _ExecutingReturn;  }
                set { _ExecutingReturn = value; }
            }

            /// <summary>
            /// Identity used by == and !=. The initializer creates one Guid and the constructor
            /// replaces it with another, so the value seen after construction is the constructor's.
            /// </summary>
            private System.Guid _MyUniqGuid = System.Guid.NewGuid();
            /// <summary>
            /// Private, so the identity can't be set from outside this class, and two objects
            /// compare equal only when they carry the same Guid value.
            /// </summary>
            private System.Guid MyUniqGuid
            {
                get { return _MyUniqGuid;  }
                set { _MyUniqGuid = value; }
            }

            /// <summary>
            /// Creates the serializer, an empty result object, a fresh identity and an empty Data
            /// object, so WriteToXMLFile and the operators can be used before any read.
            /// </summary>
            public Data_cls()
            {
                JF_ObjectSerialization_Obj = new VALSALOR.Tools.JF_ObjectSerialization_cls();
                ExecutingReturn = new VALSALOR.Tools.JF_Return_cls();
                MyUniqGuid = System.Guid.NewGuid();
                Data = new Data_cls.PLMJobManager_CheckBoxData();
            }

            /// <summary>
            /// Identity comparison, not content comparison: two instances holding identical data
            /// are still unequal unless their Guids match.
            /// </summary>
            public static bool operator ==(Data_cls CbData1_Obj, Data_cls CbData2_Obj)
            {
                return OperatorCompareIsEqual(CbData1_Obj, CbData2_Obj);
            }
            public static bool operator !=(Data_cls CbData1, Data_cls CbData2)
            {
                return !OperatorCompareIsEqual(CbData1, CbData2);
            }

            /// <summary>
            /// If either side is null, the result is true only when both are null; otherwise the
            /// Guids decide. Example: null == null gives true, x == null gives false, x == x gives
            /// true.
            /// </summary>
            public static Boolean OperatorCompareIsEqual(Data_cls CbData1_Obj, Data_cls CbData2_Obj)
            {
                // ReferenceEquals is used here because writing == null would call back into this
                // operator and recurse.
                if (ReferenceEquals(CbData1_Obj, null) || ReferenceEquals(CbData2_Obj, null))
                {
                    return ReferenceEquals(CbData1_Obj, CbData2_Obj);
                }
                return (CbData1_Obj.MyUniqGuid == CbData2_Obj.MyUniqGuid);
            }

            /// <summary>
            /// Converts a string representing a DateTime into a DateTime object
            /// </summary>
            /// <param name="StartDateTime_p">new time format as string</param>
            /// <returns>a DateTime object representing the same date/time info as p input strign</returns>
            [System.Diagnostics.DebuggerStepThrough]
            private static System.DateTime RunDateTimeConvertToDateTime(string StartDateTime_p)
            {
                System.DateTime RunDateTimeConvertToDateTime_Ret;
                try
                {
                    //            '                               1         2  
                    //            '                     012345678901234567890123456
                    //            'runtimestamp example 2018-10-16::07:30:51:91:48 (DateValue::TimeOfDay:Hundredth:rest) 
                    //            'runtimestamp example 2014-09-22 21:22:37        (DateValue + TimeOfDay)
                    int wTimeOffset = (StartDateTime_p.Substring(10, 2) == "::") ? 1 : 0;
                    // The date always comes from positions 0-3, 5-6 and 8-9; only the time fields
                    // shift by one when positions 10-11 hold "::". Example
                    // "2018-10-16::07:30:51:91:48": the offset is 1, so hour, minute and second
                    // come from positions 12, 15 and 18, giving 07:30:51, and the trailing fields
                    // are ignored. Example "2014-09-22 21:22:37": positions 10-11 hold " 2", the
                    // offset is 0, and the time comes from positions 11, 14 and 17, giving
                    // 21:22:37.
                    RunDateTimeConvertToDateTime_Ret = new System.DateTime(Conversions.ToInteger(StartDateTime_p.Substring(0, 4)), Conversions.ToInteger(StartDateTime_p.Substring(5, 2)), Conversions.ToInteger(StartDateTime_p.Substring(8, 2)), Conversions.ToInteger(StartDateTime_p.Substring(11 + wTimeOffset, 2)), Conversions.ToInteger(StartDateTime_p.Substring(14 + wTimeOffset, 2)), Conversions.ToInteger(StartDateTime_p.Substring(17 + wTimeOffset, 2)));
                }
                catch (System.Exception Ex)
                {
                    // Any failure lands here, such as a null or too-short string, non-numeric
                    // digits or an out-of-range month. The exception is recorded in the VB Err
                    // object only while the fallback runs and is cleared afterwards.
                    ProjectData.SetProjectError(Ex);
                    string wString_p = StartDateTime_p;
                    System.DateTime wDefaultValue = VALSALOR.Tools.JF_ToolsFile.JF_DateReset;
                    // Fallback: the whole raw string is passed to CTypeTryDefault with
                    // JF_DateReset as the default, and its result is returned unchanged.
                    System.DateTime CTypeTryDefault_ret = VALSALOR.Tools.JF_Tools.CTypeTryDefault<System.DateTime>(wString_p, ref wDefaultValue);
                    RunDateTimeConvertToDateTime_Ret = CTypeTryDefault_ret;
                    ProjectData.ClearProjectError();
                }
                return RunDateTimeConvertToDateTime_Ret;
            }
            private Data_cls.PLMJobManager_CheckBoxData _Data = null;
            /// <summary>
            /// Root of the data tree that DataAsString prints and the XML methods read and write.
            /// ReadFromXMLFile replaces this object, so references taken earlier keep pointing to
            /// the old, reset instance.
            /// </summary>
            public Data_cls.PLMJobManager_CheckBoxData Data
            {
                get { return _Data;  }
                set { _Data = value; }
            }
            /// <summary>
            /// Builds a multi-line report by plain string concatenation, one label-plus-value line
            /// per field, each ending with CR LF. Every labelled line passes its label through
            /// StringPadRight with width 25 and the same fill arguments; the calls with an empty
            /// label and '-' produce the divider lines. Nothing is null-checked: Data, each nested
            /// section and each collection must be non-null, or a NullReferenceException reaches
            /// the caller.
            /// </summary>
            public string DataAsString()
            {
                string DataAsString_Ret = "";

                // Program and run data are printed first with no divider between them; dividers
                // start only before NxData.
                Data_cls.ProgramData_cls wProgramData = Data.ProgramData;
                DataAsString_Ret = DataAsString_Ret + "ProgramData:\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("BuildDate", 25, '.', ":", '~') + wProgramData.BuildDate + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("CustomLicense", 25, '.', ":", '~') + wProgramData.CustomLicense + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("ProgramName", 25, '.', ":", '~') + wProgramData.ProgramName + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("ProgramRelease", 25, '.', ":", '~') + wProgramData.ProgramRelease + "\r\n";
                wProgramData = null;

                Data_cls.RunData_cls wRunData = Data.RunData;
                DataAsString_Ret = DataAsString_Ret + "RunData:\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("Action", 25, '.', ":", '~') + wRunData.Action + "\r\n";
                wRunData = null;

                Data_cls.NxData_cls wNxData = Data.NxData;
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("", 25, '-', "-", '~') + "\r\n";
                DataAsString_Ret = DataAsString_Ret + "NxData:\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("NXVersion", 25, '.', ":", '~') + wNxData.NXVersion + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("NXRelease", 25, '.', ":", '~') + wNxData.NXRelease + "\r\n";

                DataAsString_Ret = DataAsString_Ret + "AssemblyLoadOptions:\r\n";
                // Each assembly load option gets a " |-> " prefix to show it belongs to
                // AssemblyLoadOptions under NxData.
                Data_cls.NxData_cls.AssemblyLoadOptions_cls wAssemblyLoadOptions = wNxData.AssemblyLoadOptions;
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .apply_to_all_levels", 25, '.', ":", '~') + wAssemblyLoadOptions.apply_to_all_levels + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .emphasize", 25, '.', ":", '~') + wAssemblyLoadOptions.emphasize + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .emphasize_color", 25, '.', ":", '~') + wAssemblyLoadOptions.emphasize_color + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .failure_action", 25, '.', ":", '~') + wAssemblyLoadOptions.failure_action + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .load_components", 25, '.', ":", '~') + wAssemblyLoadOptions.load_components + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .load_fully", 25, '.', ":", '~') + wAssemblyLoadOptions.load_fully + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .load_latest", 25, '.', ":", '~') + wAssemblyLoadOptions.load_latest + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .load_options", 25, '.', ":", '~') + wAssemblyLoadOptions.load_options + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .load_substitution", 25, '.', ":", '~') + wAssemblyLoadOptions.load_substitution + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .load_wave_data", 25, '.', ":", '~') + wAssemblyLoadOptions.load_wave_data + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .load_wave_parents", 25, '.', ":", '~') + wAssemblyLoadOptions.load_wave_parents + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .parts_list", 25, '.', ":", '~') + wAssemblyLoadOptions.parts_list + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> .update", 25, '.', ":", '~') + wAssemblyLoadOptions.update + "\r\n";
                wAssemblyLoadOptions = null;

                wNxData = null;

                // CheckBoxData is printed as part header, model data, assembly data and drawings,
                // in that order, with dividers between them.
                Data_cls.CheckBoxData_cls wCheckBoxData = Data.CheckBoxData;
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("", 25, '-', "-", '~') + "\r\n";
                DataAsString_Ret = DataAsString_Ret + "CheckBoxData:\r\n";

                Data_cls.PartHeader_cls wPartHeader = wCheckBoxData.PartHeader;
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("CliName", 25, '.', ":", '~') + wPartHeader.CliName + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("PartDescription", 25, '.', ":", '~') + wPartHeader.PartDescription + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("Units", 25, '.', ":", '~') + wPartHeader.Units + "\r\n";

                DataAsString_Ret = DataAsString_Ret + "PartHistory:\r\n";
                // The four history entries are printed newest first, as their labels state.
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> PartHis1 (current)", 25, '.', ":", '~') + wPartHeader.PartHistory_1 + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> PartHis2 (last)", 25, '.', ":", '~') + wPartHeader.PartHistory_2 + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> PartHis3 (second last)", 25, '.', ":", '~') + wPartHeader.PartHistory_3 + "\r\n";
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> PartHis4 (third last)", 25, '.', ":", '~') + wPartHeader.PartHistory_4 + "\r\n";

                DataAsString_Ret = DataAsString_Ret + "Attributes:\r\n";
                // An empty collection prints only its heading; the same holds for every loop
                // below.
                foreach (Data_cls.Attribute wAttribute in wPartHeader.Attributes)
                {
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> Attribute", 25, '.', ":", '~') + wAttribute.Titel + "=" + wAttribute.Value + "\r\n";
                }

                DataAsString_Ret = DataAsString_Ret + "Expressions:\r\n";
                foreach (Data_cls.Expression wExpression in wPartHeader.Expressions)
                {
                    // Each expression line shows both Value and RealValue, each followed by its
                    // name in parentheses.
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> Expression", 25, '.', ":", '~') + wExpression.Name + "=" + wExpression.Value + "(Value)/" + wExpression.RealValue + "(RealValue)/\r\n";
                }
                wPartHeader = null;

                Data_cls.ModelData_cls wModelData = wCheckBoxData.ModelData;
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("", 25, '-', "-", '~') + "\r\n";
                DataAsString_Ret = DataAsString_Ret + "Layers:\r\n";
                // Each layer prints its NamePrint and its object count on a single line.
                foreach (Data_cls.Layer wLayer in wModelData.Layers)
                {
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> Layer", 25, '.', ":", '~') + wLayer.NamePrint + " has " + wLayer.Objects_n + " Objects" + "\r\n";
                }

                DataAsString_Ret = DataAsString_Ret + "Refsets:\r\n";
                // Each refset prints a name line, then its volume, counts and two 3D points
                // formatted by FormatXYZasString. Both points must be non-null.
                foreach (Data_cls.Refset wRefset in wModelData.Refsets)
                {
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" Refset", 25, '.', ":", '~') + wRefset.Name + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> Volume", 25, '.', ":", '~') + wRefset.Volume + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> VolumeBodys_n", 25, '.', ":", '~') + wRefset.VolumeBodies_n + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> Feature3D_n", 25, '.', ":", '~') + wRefset.Feature3D_n + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> ObjectsComps_n", 25, '.', ":", '~') + wRefset.ObjectsComps_n + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> ObjectsWire_n", 25, '.', ":", '~') + wRefset.ObjectsWire_n + "\r\n";
                    Data_cls.Point3D wPoint3D1 = wRefset.CentreOfGravity;
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> CentreOfGravity", 25, '.', ":", '~') + wPoint3D1.FormatXYZasString() + "\r\n";
                    wPoint3D1 = null;
                    Data_cls.Point3D wPoint3D2 = wRefset.MomentOfInertia;
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> MomentOfInertia", 25, '.', ":", '~') + wPoint3D2.FormatXYZasString() + "\r\n";
                    wPoint3D2 = null;
                }

                Data_cls.ModelDataBase_cls wModelDataBase = wModelData.ModelDataBase;
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("", 25, '-', "-", '~') + "\r\n";
                DataAsString_Ret = DataAsString_Ret + "ModelDataBase:\r\n";
                // Each body is printed as five unindented lines, with no separator between one
                // body and the next.
                foreach (Data_cls.Body wBody in wModelDataBase.Bodies)
                {
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("Handle", 25, '.', ":", '~') + wBody.Handle + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("Color", 25, '.', ":", '~') + wBody.Color + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("Density", 25, '.', ":", '~') + wBody.Density + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("Font", 25, '.', ":", '~') + wBody.Font + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("Material", 25, '.', ":", '~') + wBody.Material + "\r\n";
                }
                wModelDataBase = null;
                wModelData = null;

                Data_cls.Assembly_cls wAssemblyData = wCheckBoxData.AssemblyData;
                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("", 25, '-', "-", '~') + "\r\n";
                DataAsString_Ret = DataAsString_Ret + "AssemblyData:\r\n";
                // Matrix and Mating are printed through ToString, so their text depends on how
                // those types format themselves; both must be non-null.
                foreach (Data_cls.Component wComponent in wAssemblyData.Components)
                {
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("InstanceName", 25, '.', ":", '~') + wComponent.InstanceName + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> Instance", 25, '.', ":", '~') + wComponent.InstanceHandle + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> File", 25, '.', ":", '~') + wComponent.File + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> Callout", 25, '.', ":", '~') + wComponent.Callout + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> MemberCount", 25, '.', ":", '~') + wComponent.MemberCount + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> RefsetName", 25, '.', ":", '~') + wComponent.RefsetCurr + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> SuppressByExpression", 25, '.', ":", '~') + wComponent.SuppressByExpression + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> SuppressState", 25, '.', ":", '~') + wComponent.SuppressState + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> Matrix", 25, '.', ":", '~') + wComponent.Matrix.ToString() + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> Maiting", 25, '.', ":", '~') + wComponent.Mating.ToString() + "\r\n";
                }
                wAssemblyData = null;

                DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("", 25, '-', "-", '~') + "\r\n";
                DataAsString_Ret = DataAsString_Ret + "Drawings:\r\n";
                // Views are nested inside each drawing and printed one line each, with their
                // out-of-date status.
                foreach (Data_cls.Drawing wDrawing in wCheckBoxData.Drawings)
                {
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight("Drawing", 25, '.', ":", '~') + wDrawing.Name + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> Drawing_Views_n", 25, '.', ":", '~') + wDrawing.Drawing_Views_n + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> RetainedObjects_n", 25, '.', ":", '~') + wDrawing.RetainedObjects_n + "\r\n";
                    DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> ViewDependentObjects_n", 25, '.', ":", '~') + wDrawing.ViewDependentObjects_n + "\r\n";
                    foreach (Data_cls.View wView in wDrawing.Views)
                    {
                        DataAsString_Ret = DataAsString_Ret + VALSALOR.Tools.JF_ToolsString.StringPadRight(" |-> View", 25, '.', ":", '~') + wView.Name + " OutOfDateStatus:" + wView.OutOfDateStatus + "\r\n";
                    }
                }
                wCheckBoxData = null;

                return DataAsString_Ret;
            }
            /// <summary>
            /// Path of the XML file last passed to ReadFromXMLFile or WriteToXMLFile. The read
            /// error message and the catch message both quote it.
            /// </summary>
            public string XmlFile_DPNE
            {
                get { return _XmlFile_DPNE;  }
                set { _XmlFile_DPNE = value; }
            }
            private string _XmlFile_DPNE = null;
            /// <summary>
            /// Filter used by the byte-replacement path. Bytes 32 and above pass, as do CR (13) and
            /// LF (10); every other control byte fails, tab included. Because &amp; binds tighter
            /// than |, the test reads (32..255) or 13 or 10, and the upper bound always holds for a
            /// byte. Example: 9 fails, 10 passes, 65 passes.
            /// </summary>
            private bool XMLFileAllowedByte(byte Byte_p)
            {
                bool XMLFileAllowedByte_Ret;
                if ((Byte_p >= 32 & Byte_p <= 255 | Byte_p == 13 | Byte_p == 10))
                {
                    XMLFileAllowedByte_Ret = true;
                }
                else
                {
                    XMLFileAllowedByte_Ret = false;
                }
                return XMLFileAllowedByte_Ret;
            }
            /// <summary>
            /// Loads Data from an XML file and returns the result object; failures caught below are
            /// stored in it rather than thrown. The file is deserialized directly first. The
            /// byte-replacement path runs only if that yields no Data and the recorded exception
            /// came from System.Xml as an InvalidOperationException. If the second attempt
            /// succeeds, the result carries a warning; if it fails too, the result carries the
            /// first error message.
            /// </summary>
            public VALSALOR.Tools.JF_Return_cls ReadFromXMLFile(string CBXml_DPNE_p)
            {
                try
                {
                    XmlFile_DPNE = CBXml_DPNE_p;
                    // The old Data is reset before being replaced, so any other holder of that
                    // object sees default values afterwards, even if the read fails.
                    if (this.Data != null)
                    {
                        Data.ResetToDefaultValue();
                    }
                    // Data becomes whatever the serializer returns, which may be null on failure;
                    // the result object is taken right after.
                    Data = JF_ObjectSerialization_Obj.ReadFromXML_DPNE<PLMJobManager_CheckBoxData>(XmlFile_DPNE, System.Text.Encoding.GetEncoding(28591), null);
                    this.ExecutingReturn = JF_ObjectSerialization_Obj.ReturnValues;
                    // && short-circuits, so the two string tests run only when Data is null. The &
                    // then joins those two tests, and both comparisons ignore case.
                    if (this.Data == null && Operators.CompareString(ExecutingReturn.Ex.Source, "System.Xml", true) == 0 & Operators.CompareString(ExecutingReturn.Ex.GetType().ToString(), "System.InvalidOperationException", true) == 0)
                    {
                        // The changed copy goes to a temporary file, leaving the source file as it
                        // was.
                        string XMLFile_tmp_DPNE = My.MyProject.Computer.FileSystem.GetTempFileName();
                        // The message is built from the first exception before the result object
                        // is reset, and it is reused below if the second attempt also fails.
                        string ExMessage = string.Format("CB.xml:{0} has Issue:{1}", XmlFile_DPNE, ExecutingReturn.Ex.Message);
                        ExecutingReturn.ResetToDefaultValues();
                        ExecutingReturn.ResultMsgAdd(ExMessage, "\r\n");
            
            
                        byte[] MyBytes = My.MyProject.Computer.FileSystem.ReadAllBytes(CBXml_DPNE_p);
                        // In this path ReturnBol means at least one byte was replaced: it starts
                        // false and turns true on the first replaced byte.
                        ExecutingReturn.ReturnBol = false;
                        int loopTo = MyBytes.Length - 1;
                        for (int i = 0; i <= loopTo; i++)
                        {
                            if (!XMLFileAllowedByte(MyBytes[i]))
                            {
                                // A disallowed byte is overwritten in place with byte 126, so the
                                // file length and the positions of all other bytes stay the same.
                                MyBytes[i] = 126;
                                if (!ExecutingReturn.ReturnBol)
                                {
                                    ExecutingReturn.ReturnBol = true;
                                }
                            }
                        }
            
                        string MyString = "";
                        // The changed bytes are decoded with the system default encoding and
                        // written with code page 1252, then read again with code page 28591, as in
                        // the first attempt.
                        MyString = System.Text.Encoding.Default.GetString(MyBytes);
                        My.MyProject.Computer.FileSystem.WriteAllText(XMLFile_tmp_DPNE, MyString, false, System.Text.Encoding.GetEncoding(1252));
            
                        Data = JF_ObjectSerialization_Obj.ReadFromXML_DPNE<PLMJobManager_CheckBoxData>(XMLFile_tmp_DPNE, System.Text.Encoding.GetEncoding(28591));
                        // Only the exception is taken from the second attempt; the messages and
                        // ReturnBol set above stay in place.
                        ExecutingReturn.Ex = JF_ObjectSerialization_Obj.ReturnValues.Ex;
                        // The temporary file is deleted whether or not the second attempt produced
                        // Data. If this or any earlier step throws, the catch below records it and
                        // the file is left behind.
                        My.MyProject.Computer.FileSystem.DeleteFile(XMLFile_tmp_DPNE);
                        // If there is still no Data, the first error message is stored and
                        // appended again. Otherwise the read succeeded only after bytes were
                        // replaced, and that is flagged as a warning.
                        if (this.Data == null)
                        {
                            ExecutingReturn.ExMsg = ExMessage;
                            ExecutingReturn.ResultMsgAdd(ExMessage, "\r\n");
                        }
                        else
                        {
                            ExecutingReturn.ResultHasWarning = true;
                            ExecutingReturn.ResultMsgAdd("MSG:CB.xml repaired via workaround 3.1413;07.07.2017", "\r\n");
                        }
                    }
                }
                catch (System.Exception Ex)
                {
                    // Unexpected exceptions, for example from file reads or writes, are stored in
                    // the result object instead of propagating. Data may then be null or still the
                    // old, reset object.
                    ProjectData.SetProjectError(Ex);
                    ExecutingReturn.ExMsg = string.Format("Data_cls.ReadFromXMLFile:{0}", XmlFile_DPNE);
                    ExecutingReturn.Ex = Ex;
                    ProjectData.ClearProjectError();
                }
                // This is the same object as the ExecutingReturn property, so the caller can keep
                // either reference.
                return ExecutingReturn;
            }
            /// <summary>
            /// Serializes the current Data to the given path with code page 28591, the encoding
            /// ReadFromXMLFile reads with. There is no try block here, so any exception that
            /// escapes the serializer reaches the caller.
            /// </summary>
            public void WriteToXMLFile(string XMLFile_DPNE)
            {
                XmlFile_DPNE = XMLFile_DPNE;
                JF_ObjectSerialization_Obj.WriteToXML_DPNE(Data, XMLFile_DPNE, System.Text.Encoding.GetEncoding(28591));
                // Since the method returns nothing, the outcome is only available through
                // ExecutingReturn.
                ExecutingReturn = JF_ObjectSerialization_Obj.ReturnValues;
            }
        }
    }
