/*
 * Holds job-server settings that are edited in a property grid and, for the generic and SAP
 * settings, stored as XML. GenericSystemSettings_cls keeps five script definitions.
 * SAPSystemSettings_cls keeps the service connection parts and import parameters; the constructor
 * seeds the connection fields with "." so that their getters swap in defaults on first read. Both
 * classes round-trip through JF_Tools: GetAsXml writes the instance, and GetFromXmlData reads it
 * back or falls back to a fresh default instance. The other classes hold import options, BOM rules
 * and attribute-column definitions, and ObjectAttrDefConverter shows an attribute definition as
 * its ToString text.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using System.Drawing.Design;

using System.Xml.Serialization;
using VALSALOR.Tools;
using OrderedPropertyGrid = VALSALOR.Tools.OrderedPropertyGrid;
using System.Globalization;
using Microsoft.VisualBasic;

namespace VALSALOR.PlmJobManager.JobServer
{
    /// <summary>
    /// Five script slots, each shown under Category01 in grid order 1 to 5 and edited through
    /// GenericScriptEditor; every slot starts null until a script is assigned.
    /// </summary>
    [Serializable()]
    public class GenericSystemSettings_cls
    {
        const string Category01 = "1 - Script Settings";


        /// <summary>
        /// Starts null, so the grid shows the entry empty and callers must handle a missing script.
        /// </summary>
        GenericScript_Def _Script_GenericDataSourceCheck=null;
        [DisplayName("01-Generic Data-Soruce Check")
        , Description("Please define a custom Script using to check the DataSource" + "\r\n" + "#Example: ")
        , Category(Category01)
        , VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(1)
        , Editor(typeof(GenericScriptEditor),typeof(System.Drawing.Design.UITypeEditor))]
        public GenericScript_Def Script_GenericDataSourceCheck
        {
            get { return _Script_GenericDataSourceCheck; }
            set { _Script_GenericDataSourceCheck = value; }
        }

        GenericScript_Def _Script_ImportUpdateMetaDataScript = null;
        [DisplayName("02-Import MetaData")
        , Description("Please define a custom Script for the MetaDataImport" + "\r\n" + "#Example: ")
        , Category(Category01)
        , VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(2)
        , Editor(typeof(GenericScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GenericScript_Def Script_ImportUpdateMetaDataScript
        {
            get { return _Script_ImportUpdateMetaDataScript; }
            set { _Script_ImportUpdateMetaDataScript = value; }
        }

        GenericScript_Def _Script_ViewingAllComponents = null;
        [DisplayName("03-View all Components of Assembly")
        , Description("Please define a custom Script for viewing all components of an assembly" + "\r\n" + "#Example: ")
        , Category(Category01)
        , VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(3)
        , Editor(typeof(GenericScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GenericScript_Def Script_ViewingAllComponents
        {
            get { return _Script_ViewingAllComponents; }
            set { _Script_ViewingAllComponents = value; }
        }

        GenericScript_Def _Script_ImportUpdateSelectedObject = null;
        [DisplayName("04-Import/Update Data of Object")
        , Description("Please define a custom Script for Import/Update defined/selected Objects" + "\r\n" + "#Example: ")
        , Category(Category01)
        , VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(4)
        , Editor(typeof(GenericScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GenericScript_Def Script_ImportUpdateSelectedObject
        {
            get { return _Script_ImportUpdateSelectedObject; }
            set { _Script_ImportUpdateSelectedObject = value; }
        }



        GenericScript_Def _Script_ViewAndImportAllComponents = null;
        [DisplayName("05-View and Import/Update all Components of Assembly")
        , Description("Please define a custom Script for viewing and importing/updating all components of an assembly" + "\r\n" + "#Example: ")
        , Category(Category01)
        , VALSALOR.Tools.OrderedPropertyGrid.PropertyOrderAttribute(5)
        , Editor(typeof(GenericScriptEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public GenericScript_Def Script_ViewAndImportAllComponents
        {
            get { return _Script_ViewAndImportAllComponents; }
            set { _Script_ViewAndImportAllComponents = value; }
        }


        public GenericSystemSettings_cls()
        { }

        /// <summary>
        /// Never returns null: null or empty input, an exception from ObjectFromXml, or a null
        /// result each lead to a new default instance. Stored content that cannot be parsed is
        /// therefore replaced by defaults without any signal to the caller.
        /// </summary>
        public static GenericSystemSettings_cls GetFromXmlData(string xmlData_p)
        {
            GenericSystemSettings_cls CheckGenSysSet_lp = null;
            if (!String.IsNullOrEmpty(xmlData_p))
            {
                try
                {
                    CheckGenSysSet_lp = JF_Tools.ObjectFromXml<GenericSystemSettings_cls>(xmlData_p);
                }
                catch (Exception ex) { }
            }
            // Covers both the skipped-parse path and the caught-exception path.
            if (CheckGenSysSet_lp == null) CheckGenSysSet_lp = new GenericSystemSettings_cls();
            return CheckGenSysSet_lp;
        }
        /// <summary>
        /// Counterpart of GetFromXmlData; its output is the text that method expects back.
        /// </summary>
        public string GetAsXml()
        {
            return JF_Tools.ObjectToXml(this);
        }
    }



    /// <summary>
    /// The service address can be given as four parts or as one full URL, and URLEvaluated picks
    /// between them. Import options are grouped under Category02 and kept mostly as raw strings.
    /// </summary>
    [Serializable()]
    public class SAPSystemSettings_cls
    {
        const string Category01 = "1 - Basic";
        const string Category02 = "2 - Import Settings";


        //BEGIN: Basic
        string ServiceProtocol_lp;
        [DisplayName("1-Service protocol")
        , Description("please define Service protocol" + "\r\n" + "#Example: 'http' -or- 'https'")
        , Category(Category01)
        ,OrderedPropertyGrid.PropertyOrderAttribute(1)]
        public String ServiceProtocol
        {
            // "." marks an unset value. The getter replaces it with "http" and stores that in the
            // field, so the first read changes the state. Null or any other text is returned
            // unchanged.
            get { if (ServiceProtocol_lp == ".") ServiceProtocol_lp = "http"; return ServiceProtocol_lp; }
            set { ServiceProtocol_lp = value; }
        }
        string ServiceHost_lp;
        [DisplayName("2-Service host")
        , Description("please define Service Host" + "\r\n" + "#Example: localhost")
        , Category(Category01)
        , OrderedPropertyGrid.PropertyOrderAttribute(2)]
        public String ServiceHost
        {
            get { if (ServiceHost_lp == ".") ServiceHost_lp = "localhost"; return ServiceHost_lp; }
            set { ServiceHost_lp = value; }
        }
        string ServicePort_lp;
        [DisplayName("3-Service Port")
        , Description("please define Service Port" + "\r\n" + "#Example: 8888")
        , Category(Category01)
        , OrderedPropertyGrid.PropertyOrderAttribute(3)]
        public String ServicePort 
        {
            get { if (ServicePort_lp == ".") ServicePort_lp = "8888"; return ServicePort_lp; }
            set { ServicePort_lp = value; }
        }
        string ServiceName_lp;
        [DisplayName("4-Service Name")
        , Description("please define Service Name" + "\r\n" + "#Example: plmservicefunction?wsdl")
        , Category(Category01)
        , OrderedPropertyGrid.PropertyOrderAttribute(4)]
        public String ServiceName
        {
            get { if (ServiceName_lp == ".") ServiceName_lp = "plmservicefunction?wsdl"; return ServiceName_lp; }
            set { ServiceName_lp = value; }
        }
        string URL_lp;
        [DisplayName("5-Service URL (alternative)")
        , Description("define Service URL alternative" + "\r\n" + "#Example: http://localhost:8888/plmservicefunction?wsdl")
        , Category(Category01)
        , OrderedPropertyGrid.PropertyOrderAttribute(5)]
        public String URL 
        {
            // The constructor sets URL to ".", so a fresh instance reports this full URL.
            // URLEvaluated then uses it instead of composing the four parts.
            get { if (URL_lp == ".") URL_lp = "http://localhost:8888/plmservicefunction?wsdl"; return URL_lp; }
            set { URL_lp = value; }
        }
        /// <summary>
        /// Read-only, with no setter; it is computed on each read. Its grid order of 10 places it
        /// after the five inputs.
        /// </summary>
        [DisplayName("6-Service URL Evaluated")
        , Description("evaluated URL" + "\r\n" + "#Doc: if '5-Service URL (alternative)' is defined then this value is used")
        , Category(Category01)
        , OrderedPropertyGrid.PropertyOrderAttribute(10)]
        public String URLEvaluated
        {
            get 
            {
                String URLEvaluated_lp = "";
                // Reads through the URL getter, so a "." has already become the default URL. Only
                // null or empty falls through to the composed form.
                if (!String.IsNullOrEmpty(URL))
                {
                    URLEvaluated_lp = URL;
                }
                else
                {
                    URLEvaluated_lp = String.Format("{0}://{1}:{2}/{3}",this.ServiceProtocol,this.ServiceHost,this.ServicePort,this.ServiceName);
                }
                return URLEvaluated_lp;
            }
        }



        string BlockSize_lp;
        [DisplayName("1-Block Size")
        , Description("Please define the prefered Block Size of DIS to import" + "\r\n" + "#Example: 100")
        , Category(Category02)
        , OrderedPropertyGrid.PropertyOrderAttribute(1)]
        public String BlockSize
        {
            // Uses null or empty as the unset marker instead of ".". The constructor's
            // String.Empty therefore yields "100" on first read. The value stays a string and is
            // not checked as a number here.
            get { if (String.IsNullOrEmpty(BlockSize_lp)) BlockSize_lp = "100"; return BlockSize_lp; }
            set { BlockSize_lp = value; }
        }
        /// <summary>
        /// Not set by the constructor, so it holds the enum's default (zero) value until assigned.
        /// </summary>
        SAPSelectionRange_Enum _SelectionRange;
        [DisplayName("2-Selection Range")
        , Description("Please define the Selection Range" + "\r\n" + "#Example: DTYPE,DOCTYPE")
        , Category(Category02)
        , OrderedPropertyGrid.PropertyOrderAttribute(2)]
        public SAPSelectionRange_Enum SelectionRange
        {
            get { return _SelectionRange; }
            set { _SelectionRange = value; }
        }
        /// <summary>
        /// Created in the constructor so the grid editor and readers get a list. Grid order is 4,
        /// because order 3 is not used in this category.
        /// </summary>
        DatsetObjectTypesList_cls ObjectTypeLists_lp;
        [DisplayName("3-ObjectType List")
        , Description("Please define the DTYPES Types which should be import" + "\r\n" + "#Info: seperate the types with a ','" + "\r\n" + "#Example: MM01,MM04,NM02,NM01,ND01,ND10,NS05")
        , Category(Category02)
        , OrderedPropertyGrid.PropertyOrderAttribute(4)
        , Editor(typeof(ProcessGroupConfig.SAPObjectTypeDefinitions_Editor_cls), typeof(System.Drawing.Design.UITypeEditor))
        ]
        public DatsetObjectTypesList_cls ObjectTypeLists
        {
            get { return ObjectTypeLists_lp; }
            set { ObjectTypeLists_lp = value; }
        }
        String AdditionalData_lp;
        [DisplayName("4-Additional Data")
        , Description("Please define the additonal data " + "\r\n" + "#Example: DIR_CLS:PLM_NUMBER;UGM;017")
        , Category(Category02)
        , OrderedPropertyGrid.PropertyOrderAttribute(5)]
        public String AdditionalData
        {
            get { return AdditionalData_lp; }
            set { AdditionalData_lp = value; }
        }


        /// <summary>
        /// Comma-separated object types; the first entry is checked in first. It is kept as raw
        /// text here.
        /// </summary>
        String CheckInSequence_lp;
        [DisplayName("5-CheckIn Sequence")
        , Description("Define the sequence of the ObjectTypes for the CheckIn " + "\r\n" + "#Example: D2D,M3D,SDC " + "\r\n" + "#Example: D2D will be the first objecttype in the List for the CheckIn")
        , Category(Category02)
        , OrderedPropertyGrid.PropertyOrderAttribute(6)]
        public String CheckInSequence
        {
            get { return CheckInSequence_lp; }
            set { CheckInSequence_lp = value; }
        }
        //END: Basic

        #region Konstruktor
        public SAPSystemSettings_cls()
        {
            // The "." placeholders make the getters above supply defaults. If deserialization
            // builds the object through this constructor, any element missing from the XML keeps
            // "." and so also reads as the default.
            this.ServiceProtocol = ".";
            this.ServiceHost = ".";
            this.ServicePort = ".";
            this.ServiceName = ".";
            this.URL = ".";

            // Empty rather than "." because the BlockSize getter tests for null or empty.
            this.BlockSize = String.Empty;

            // Only the backing field is set here, since ObjectTypeLists has no default logic of
            // its own.
            ObjectTypeLists_lp = new DatsetObjectTypesList_cls();
        }
        #endregion

        #region Funktionen

        /// <summary>
        /// Same fallback as the generic settings: null or empty data, a swallowed exception or a
        /// null result all give a new instance with the constructor's placeholders.
        /// </summary>
        public static SAPSystemSettings_cls GetFromXmlData(string xmlData_p)
        {
            SAPSystemSettings_cls Settings_lp = null;
            if (!String.IsNullOrEmpty(xmlData_p))
            {
                try
                {
                    Settings_lp = JF_Tools.ObjectFromXml<SAPSystemSettings_cls>(xmlData_p);
                }
                catch (Exception ex) { }
            }
            if (Settings_lp == null) Settings_lp = new SAPSystemSettings_cls();
            return Settings_lp;
        }
        public string GetAsXml()
        {
            return JF_Tools.ObjectToXml(this);
        }

        #endregion


    }

    /// <summary>
    /// Import switches. The constructor delegates to ResetToDefaultValue, so creating the object
    /// and resetting it give the same state. Unlike the two settings classes above, it carries no
    /// Serializable attribute.
    /// </summary>
    public class TcImportSettings_cls
    {
        #region   Class-Variablen

        IrSearchMethode_enum _IrSearchMethode;
        bool _ObjectFs_DPNE_doImport;
        bool _ObjectFs_NE_doImport;
        bool _ImportApWithCompCound0AsSp;
        #endregion

        #region   Properties


        public IrSearchMethode_enum IrSearchMethode { get { return _IrSearchMethode; } set { _IrSearchMethode = value; } }
        public bool ObjectFs_DPNE_doImport { get { return _ObjectFs_DPNE_doImport; } set { _ObjectFs_DPNE_doImport = value; } }
        public bool ObjectFs_NE_doImport { get { return _ObjectFs_NE_doImport; } set { _ObjectFs_NE_doImport = value; } }
        public bool ImportApWithCompCound0AsSp { get { return _ImportApWithCompCound0AsSp; } set { _ImportApWithCompCound0AsSp = value; } }




        #endregion

        #region   Konstruktion
        public TcImportSettings_cls()
        {
            ResetToDefaultValue();
        }
        #endregion

        #region   Funktionen

        /// <summary>
        /// Puts all three flags back to false and the search method to IrsAll. It can be called on
        /// a live instance to undo edits.
        /// </summary>
        public void ResetToDefaultValue()
        {
            this.ObjectFs_DPNE_doImport = false;
            this.ObjectFs_NE_doImport = false;
            this.ImportApWithCompCound0AsSp = false;
            this.IrSearchMethode = IrSearchMethode_enum.IrsAll;
        }

        #endregion

        #region   EventToActions

        #endregion


    }
    /// <summary>
    /// Holds two rule selections. The empty constructor leaves both at their enum default (zero)
    /// values.
    /// </summary>
    public class IrAndBOMSettings_cls
    {
        #region   Class-Variablen
        IrRevLatestRules_enum _IrRevLatestRule;
        BOMPreciseRule_enum _BOMPreciseRule;
        #endregion
        #region   Properties
        public IrRevLatestRules_enum IrRevLatestRule { get { return _IrRevLatestRule; } set { _IrRevLatestRule = value; } }
        public BOMPreciseRule_enum BOMPreciseRule { get { return _BOMPreciseRule; } set { _BOMPreciseRule = value; } }
        #endregion
        #region   Konstruktion
        public IrAndBOMSettings_cls()
        {
        }
        #endregion
        #region   Funktionen
        #endregion
        #region   EventToActions
        #endregion
    }

    /// <summary>
    /// One configurable attribute column. Number sets its caption and grid key, the Cat1 properties
    /// describe it, and the Cat2 properties name the .sql files that supply its values for items,
    /// revisions and datasets.
    /// </summary>
    public class ObjectAttrDef_cls
    {
        #region   Class-Variablen

        const String Cat1 = "01-Header";
        const String Cat2 = "02-SQL";

        int _Number;
        bool _Activ;
        string _Name;
        string _Descript;

        /// <summary>
        /// Appended to the description of each of the three file-name properties so the grid shows
        /// it under each of them.
        /// </summary>
        const string HintInfo = "#Hint for Attr def using same .sql file values are readed only 1 time and will be equal";
        /// <summary>
        /// Each _NE property is shown in the grid and saved. Its partner without _NE is hidden and
        /// marked XmlIgnore, so that text is never written to XML and must be set at run time.
        /// </summary>
        string _SQL_CommandText_Item_NE;
        string _SQL_CommandText_Item;
        string _SQL_CommandText_Rev_NE;
        string _SQL_CommandText_Rev;
        string _SQL_CommandText_DS_NE;
        string _SQL_CommandText_DS;
        #endregion

        #region   Properties

        /// <summary>
        /// Hidden from the grid, yet it drives both DataGridColHeaderCaption and DataGridColumeKey
        /// through the "00" format.
        /// </summary>
        [OrderedPropertyGrid.PropertyOrderAttribute(10)
        , Browsable(false)]
        public int Number 
        { 
            get { return _Number; } 
            set { _Number = value; }
        }


        [Description("Define if O.Attr is active"), Category(Cat1)
        , OrderedPropertyGrid.PropertyOrderAttribute(11)]
        public bool Activ 
        { 
            get { return _Activ; } 
            set { _Activ = value; } 
        }

        
        [Description("Define O.Attr Colume.Header Text (is visible in GUI)"), Category(Cat1)
        , OrderedPropertyGrid.PropertyOrderAttribute(12)]
        public string Name { get { return _Name; } set { _Name = value; } }
        
        
        [Browsable(false)]
        public string DataGridColHeaderCaption
        { 
            get 
            { 
                // Example: Number 3 with Name "Weight" gives "O.Attr.03 (Weight)". With Name ""
                // the result is just "O.Attr.03".
                return "O.Attr." + Number.ToString("00") + ((Name != "") ? (" (" + Name + ")") : ("")); 
            }
        }

        
        [Description("Description"), Category(Cat1)
        , OrderedPropertyGrid.PropertyOrderAttribute(13)]
        public string Descript { get { return _Descript; } set { _Descript = value; } }

        
        [Description("Define .sql Filename for Item Data" + "\r\n" + HintInfo), Category(Cat2)
        , DisplayName("SQL File Name for Item Data")
        , OrderedPropertyGrid.PropertyOrderAttribute(21)]
        public string SQL_CommandText_Item_NE { get { return _SQL_CommandText_Item_NE; } set { _SQL_CommandText_Item_NE = value; } }
        [Browsable(false),XmlIgnore]
        public string SQL_CommandText_Item { get { return _SQL_CommandText_Item; } set { _SQL_CommandText_Item = value; } }

        [Description("Define .sql Filename for Revision Data" + "\r\n" + HintInfo), Category(Cat2)
        , DisplayName("SQL File Name for Revision Data")
        , OrderedPropertyGrid.PropertyOrderAttribute(22)]
        public string SQL_CommandText_Rev_NE { get { return _SQL_CommandText_Rev_NE; } set { _SQL_CommandText_Rev_NE = value; } }
        [Browsable(false), XmlIgnore]
        public string SQL_CommandText_Rev { get { return _SQL_CommandText_Rev; } set { _SQL_CommandText_Rev = value; } }

        [Description("Define .sql Filename for Dataset Data" + "\r\n" + HintInfo), Category(Cat2)
        , DisplayName("SQL File Name for Dataset Data")
        , OrderedPropertyGrid.PropertyOrderAttribute(23)]
        public string SQL_CommandText_DS_NE { get { return _SQL_CommandText_DS_NE; } set { _SQL_CommandText_DS_NE = value; } }
        [Browsable(false), XmlIgnore]
        public string SQL_CommandText_DS { get { return _SQL_CommandText_DS; } set { _SQL_CommandText_DS = value; } }

        [Browsable(false)]
        public string DataGridColumeKey
        {
            get
            {
                // Example: Number 7 gives "ObjectAttr07". Numbers from 100 up print all their
                // digits, so keys stay unique as long as Number is unique.
                return "ObjectAttr"+ Number.ToString("00");
            }
        }

        #endregion

        #region   Konstruktion
        #region   Konstruktor
        /// <summary>
        /// Only Activ is set; Number stays 0 and the string fields stay null until assigned.
        /// </summary>
        public ObjectAttrDef_cls()
        {
            this.Activ = false;
        }
        #endregion
        #endregion

        #region   Funktionen
        #endregion

        #region   EventToActions
        public override string ToString()
        {
            // Output is the column caption, then the description and the Activ flag as YesNo text
            // from JF_Tools.BoolToTxt. Example shape: "O.Attr.03 (Weight) [Descr:…][Activ:…]".
            return string.Format("{0} [Descr:{2}][Activ:{3}]", DataGridColHeaderCaption, Name, Descript, JF_Tools.BoolToTxt(Activ, JF_Tools.BoolToTxtType_enum.YesNo, JF_Tools.BoolTxtFormat_enum.Default));
        }
        #endregion

        
    }

    /// <summary>
    /// Type converter built on PropertySorter, so the ordering behaviour of that base type is kept
    /// while ObjectAttrDef_cls values get a text form.
    /// </summary>
    public class ObjectAttrDefConverter : VALSALOR.Tools.OrderedPropertyGrid.PropertySorter
    {

    public ObjectAttrDefConverter()
    {
    }


    /// <summary>
    /// Claims ObjectAttrDef_cls as a target type; every other target is decided by the base class.
    /// </summary>
    public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
        if (destinationType == typeof(ObjectAttrDef_cls))
        {
            return true;
        }
        return base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Handles only the case of a string target with an ObjectAttrDef_cls value, returning that
    /// object's ToString. Any other pair, including a null value, goes to the base conversion.
    /// </summary>
    public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
    {
        if (destinationType == typeof(string) && value is ObjectAttrDef_cls)
        {
            ObjectAttrDef_cls co = (ObjectAttrDef_cls)value;
            StringBuilder sb = new StringBuilder();
            
            return co.ToString();
        }
        return base.ConvertTo(context, culture, value, destinationType);
        }

    }
}
