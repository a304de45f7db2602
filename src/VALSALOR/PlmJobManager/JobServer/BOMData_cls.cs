/*
 * Defines a bill-of-materials record that is written to and read back from XML files. BOMData_cls
 * holds one BOMHeader_cls and one BOMLines_cls; that wrapper's list carries BOMLine_cls entries,
 * and each line carries an Ir_cls plus a list of BOMLine_OcN_cls name/value pairs. Each class
 * fills its members from its parameterless constructor, so a new graph has a non-null header, line
 * list and per-line list. SaveAsXml and ReadFromXml pass the whole graph and a path to one static
 * JF_ObjectSerialization_cls instance shared by every BOMData_cls. The Xml attributes fix the
 * element and attribute names used when XmlSerializer handles these types.
 */
using System;
using System.Collections.Generic;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable()]
    public class BOMData_cls
    {
        private BOMHeader_cls _BOMHeader_Obj;
        /// <summary>
        /// The XML element is named BOMHeader rather than taking the property name BOMHeader_Obj.
        /// </summary>
        [System.Xml.Serialization.XmlElement("BOMHeader")]
        public BOMHeader_cls BOMHeader_Obj
        {
            get { return _BOMHeader_Obj; }
            set { _BOMHeader_Obj = value; }
        }
        private BOMLines_cls _BOMLines_Obj;
        [System.Xml.Serialization.XmlElement("BOMLines")]
        public BOMLines_cls BOMLines_Obj
        {
            get { return _BOMLines_Obj; }
            set { _BOMLines_Obj = value; }
        }
        /// <summary>
        /// Creates both parts up front, so callers find a default header and an empty line list
        /// instead of null.
        /// </summary>
        public BOMData_cls()
        {
            this.BOMHeader_Obj = new BOMHeader_cls();
            this.BOMLines_Obj = new BOMLines_cls();
        }


        /// <summary>
        /// Because the field is static, one serializer object is created with the class and shared
        /// by every SaveAsXml and ReadFromXml call.
        /// </summary>
        private static VALSALOR.Tools.JF_ObjectSerialization_cls JF_ObjectSerialization_Obj = new VALSALOR.Tools.JF_ObjectSerialization_cls();
        /// <summary>
        /// Hands this whole object graph and the target path to the shared serializer; the path is
        /// not checked here.
        /// </summary>
        public void SaveAsXml(string WriteToFile_DPNE_p)
        {
            JF_ObjectSerialization_Obj.WriteToXML_DPNE(this, WriteToFile_DPNE_p);
        }
        /// <summary>
        /// Static factory that returns a BOMData_cls built from the file at the given path, so no
        /// existing instance is needed.
        /// </summary>
        public static BOMData_cls ReadFromXml(string ReadFromFile_DPNE_p)
        {
            return JF_ObjectSerialization_Obj.ReadFromXML_DPNE<BOMData_cls>(ReadFromFile_DPNE_p);
        }
    }

    [Serializable()]
    public class BOMHeader_cls
    {
        /// <summary>
        /// Calls RestToDefaultValue, so a new header and a reset header end up in the same state.
        /// </summary>
        public BOMHeader_cls()
        {
            RestToDefaultValue();
        }
        /// <summary>
        /// Returns the header to an unset state: a fresh Ir_cls, null for IsPrecise and for all
        /// three DateTime values, and an empty Notes string rather than null. Nullable types let
        /// null mean unset, which is different from false or DateTime.MinValue.
        /// </summary>
        public void RestToDefaultValue()
        {
            this.fromIr = new Ir_cls();
            this.IsPrecise = null;
            this.CreationDateTime = null;
            this.LastModDateTime = null;
            this.LastStuctureSync = null;
            this.Notes = "";
        }
        private Ir_cls _fromIr;
        public Ir_cls fromIr
        {
            get { return _fromIr; }
            set { _fromIr = value; }
        }
     
        private Nullable<bool> _IsPrecise = null;
        public Nullable<bool> IsPrecise
        {
            get { return _IsPrecise; }
            set { _IsPrecise = value; }
        }
        private Nullable<DateTime> _CreationDateTime = null;
        public Nullable<DateTime> CreationDateTime
        {
            get { return _CreationDateTime; }
            set { _CreationDateTime = value; }
        }
        private Nullable<DateTime> _LastModDateTime = null;
        public Nullable<DateTime> LastModDateTime
        {
            get { return _LastModDateTime; }
            set { _LastModDateTime = value; }
        }
        private Nullable<DateTime> _LastStuctureSync = null;
        public Nullable<DateTime> LastStuctureSync
        {
            get { return _LastStuctureSync; }
            set { _LastStuctureSync = value; }
        }
        private string _Notes = "";
        public string Notes
        {
            get { return _Notes; }
            set { _Notes = value; }
        }
    }

    [Serializable()]
    public class BOMLines_cls
    {
        public BOMLines_cls()
        {
            RestToDefaultValue();
        }
        /// <summary>
        /// Assigns a new empty list instead of clearing the existing one, so a list reference that
        /// a caller still holds from BOMLines keeps its items.
        /// </summary>
        public void RestToDefaultValue()
        {
            this.BOMLines = new List<BOMLine_cls>();
            this.BOMLines.Clear();
        }
        private List<BOMLine_cls> _BOMLines;
        /// <summary>
        /// XmlElement on a list writes each BOMLine_cls as a BOMLine element placed directly inside
        /// BOMLines, with no extra wrapper element around the items.
        /// </summary>
        [System.Xml.Serialization.XmlElement("BOMLine")]
        public List<BOMLine_cls> BOMLines
        {
            get { return _BOMLines; }
            set { _BOMLines = value; }
        }
    }

    [Serializable()]
    public class BOMLine_cls
    {
        public BOMLine_cls()
        {
            RestToDefaultValue();
        }
        /// <summary>
        /// Resets every line member except BOML_OcN_ptt_puid, which a new line leaves null. The
        /// quantity, the BOML_trf_* values and the int fields become null rather than 0, so an
        /// unset quantity can be told apart from a zero one; the remaining strings become empty.
        /// </summary>
        public void RestToDefaultValue()
        {
            this.IR_Obj = new Ir_cls();
            this.BOMLine_OcNs_Obj = new List<BOMLine_OcN_cls>();
            this.BOMLine_OcNs_Obj.Clear();
            this.Pseq = "";
            this.BOML_qty_val = null;
            this.BOML_trf_rot00 = null;
            this.BOML_trf_rot01 = null;
            this.BOML_trf_rot02 = null;
            this.BOML_trf_rot10 = null;
            this.BOML_trf_rot11 = null;
            this.BOML_trf_rot12 = null;
            this.BOML_trf_rot20 = null;
            this.BOML_trf_rot21 = null;
            this.BOML_trf_rot22 = null;
            this.BOML_trf_per0 = null;
            this.BOML_trf_per1 = null;
            this.BOML_trf_per2 = null;
            this.BOML_trf_tra0 = null;
            this.BOML_trf_tra1 = null;
            this.BOML_trf_tra2 = null;
            this.BOML_trf_invscale = null;
            this.BOML_ref_designator = "";
            this.BOML_child_itemu = "";
            this.BOML_child_itemc = null;
            this.BOML_occurre_name = "";
            this.BOML_occurre_type = null;
            this.BOML_order_no = null;
        }
        #region XMLinfo
        private Ir_cls _IR_Obj;
        /// <summary>
        /// The element is named IR instead of IR_Obj. ForOutput reads ItemNameRev from this object,
        /// so it must not be null when ForOutput or ToString is called.
        /// </summary>
        [System.Xml.Serialization.XmlElement("IR")]
        public Ir_cls IR_Obj
        {
            get { return _IR_Obj; }
            set { _IR_Obj = value; }
        }
        private string _BOML_OcN_ptt_puid;
        [System.Xml.Serialization.XmlElement("BOML_OcN_ptt_puid")]
        public string BOML_OcN_ptt_puid
        {
            get { return _BOML_OcN_ptt_puid; }
            set { _BOML_OcN_ptt_puid = value; }
        }
        private List<BOMLine_OcN_cls> _BOMLine_OcNs_Obj;
        /// <summary>
        /// Each pair in the list is written as its own OcNs element directly inside the line, one
        /// element per entry.
        /// </summary>
        [System.Xml.Serialization.XmlElement("OcNs")]
        public List<BOMLine_OcN_cls> BOMLine_OcNs_Obj
        {
            get { return _BOMLine_OcNs_Obj; }
            set { _BOMLine_OcNs_Obj = value; }
        }
        #endregion
        #region BOMLine
        string _Pseq;
        public string Pseq
        {
            get { return _Pseq; }
            set { _Pseq = value; }
        }
        private Nullable<double> _BOML_qty_val;
        public Nullable<double> BOML_qty_val
        {
            get { return _BOML_qty_val; }
            set { _BOML_qty_val = value; }
        }
        private Nullable<double> _BOML_trf_rot00;
        public Nullable<double> BOML_trf_rot00
        {
            get { return _BOML_trf_rot00; }
            set { _BOML_trf_rot00 = value; }
        }
        private Nullable<double> _BOML_trf_rot01;
        public Nullable<double> BOML_trf_rot01
        {
            get { return _BOML_trf_rot01; }
            set { _BOML_trf_rot01 = value; }
        }
        private Nullable<double> _BOML_trf_rot02;
        public Nullable<double> BOML_trf_rot02
        {
            get { return _BOML_trf_rot02; }
            set { _BOML_trf_rot02 = value; }
        }
        private Nullable<double> _BOML_trf_rot10;
        public Nullable<double> BOML_trf_rot10
        {
            get { return _BOML_trf_rot10; }
            set { _BOML_trf_rot10 = value; }
        }
        private Nullable<double> _BOML_trf_rot11;
        public Nullable<double> BOML_trf_rot11
        {
            get { return _BOML_trf_rot11; }
            set { _BOML_trf_rot11 = value; }
        }
        private Nullable<double> _BOML_trf_rot12;
        public Nullable<double> BOML_trf_rot12
        {
            get { return _BOML_trf_rot12; }
            set { _BOML_trf_rot12 = value; }
        }
        private Nullable<double> _BOML_trf_rot20;
        public Nullable<double> BOML_trf_rot20
        {
            get { return _BOML_trf_rot20; }
            set { _BOML_trf_rot20 = value; }
        }
        private Nullable<double> _BOML_trf_rot21;
        public Nullable<double> BOML_trf_rot21
        {
            get { return _BOML_trf_rot21; }
            set { _BOML_trf_rot21 = value; }
        }
        private Nullable<double> _BOML_trf_rot22;
        public Nullable<double> BOML_trf_rot22
        {
            get { return _BOML_trf_rot22; }
            set { _BOML_trf_rot22 = value; }
        }
        private Nullable<double> _BOML_trf_per0;
        public Nullable<double> BOML_trf_per0
        {
            get { return _BOML_trf_per0; }
            set { _BOML_trf_per0 = value; }
        }
        private Nullable<double> _BOML_trf_per1;
        public Nullable<double> BOML_trf_per1
        {
            get { return _BOML_trf_per1; }
            set { _BOML_trf_per1 = value; }
        }
        private Nullable<double> _BOML_trf_per2;
        public Nullable<double> BOML_trf_per2
        {
            get { return _BOML_trf_per2; }
            set { _BOML_trf_per2 = value; }
        }
        private Nullable<double> _BOML_trf_tra0;
        public Nullable<double> BOML_trf_tra0
        {
            get { return _BOML_trf_tra0; }
            set { _BOML_trf_tra0 = value; }
        }
        private Nullable<double> _BOML_trf_tra1;
        public Nullable<double> BOML_trf_tra1
        {
            get { return _BOML_trf_tra1; }
            set { _BOML_trf_tra1 = value; }
        }
        private Nullable<double> _BOML_trf_tra2;
        public Nullable<double> BOML_trf_tra2
        {
            get { return _BOML_trf_tra2; }
            set { _BOML_trf_tra2 = value; }
        }
        private Nullable<double> _BOML_trf_invscale;
        public Nullable<double> BOML_trf_invscale
        {
            get { return _BOML_trf_invscale; }
            set { _BOML_trf_invscale = value; }
        }
        private string _BOML_ref_designator;
        public string BOML_ref_designator
        {
            get { return _BOML_ref_designator; }
            set { _BOML_ref_designator = value; }
        }
        private string _BOML_child_itemu;
        public string BOML_child_itemu
        {
            get { return _BOML_child_itemu; }
            set { _BOML_child_itemu = value; }
        }
        private Nullable<int> _BOML_child_itemc;
        public Nullable<int> BOML_child_itemc
        {
            get { return _BOML_child_itemc; }
            set { _BOML_child_itemc = value; }
        }
        private string _BOML_occurre_name;
        public string BOML_occurre_name
        {
            get { return _BOML_occurre_name; }
            set { _BOML_occurre_name = value; }
        }

        private Nullable<int> _BOML_occurre_type;
        public Nullable<int> BOML_occurre_type
        {
            get { return _BOML_occurre_type; }
            set { _BOML_occurre_type = value; }
        }
        private Nullable<int> _BOML_order_no;
        public Nullable<int> BOML_order_no
        {
            get { return _BOML_order_no; }
            set { _BOML_order_no = value; }
        }
        #endregion

        /// <summary>
        /// Calls object.Equals, so two lines are equal only when they are the same instance, even
        /// if every field matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            return base.Equals(obj);
        }
        /// <summary>
        /// Builds a one-line label from the IR's ItemNameRev, Pseq and BOML_OcN_ptt_puid. For
        /// example, a line with Pseq "10" and no puid gives [IR:x][Pseq:10][BOMLOcNPuid:], where x
        /// is the ItemNameRev; string.Format prints a null argument as an empty slot.
        /// </summary>
        public string ForOutput
        {
            get
            {
                return string.Format("[IR:{0}][Pseq:{1}][BOMLOcNPuid:{2}]", IR_Obj.ItemNameRev, this.Pseq, this.BOML_OcN_ptt_puid);
            }
        }
        /// <summary>
        /// Returns ForOutput, so string conversion, logs and debugger views all show the same
        /// label.
        /// </summary>
        public override string ToString()
        {
            return ForOutput;
        }
    }

    [Serializable()]
    public class BOMLine_OcN_cls
    {
        public BOMLine_OcN_cls()
        {
            RestToDefaultValue();
        }
        /// <summary>
        /// Empty strings rather than null mean a new pair is written with empty Name and Value
        /// attributes, instead of leaving those attributes out.
        /// </summary>
        public void RestToDefaultValue()
        {
            this.Name = "";
            this.Value = "";
        }
        private string _Name;
        /// <summary>
        /// Stored as an attribute of the OcNs element rather than as a child element.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute()]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private string _Value;
        [System.Xml.Serialization.XmlAttribute()]
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
       
    }
}
