/*
 * Models a TC dataset object type: the same name, GUI label, print name and SQL key as
 * DatsetObjectTyp, plus TC dataset and named-reference types, an active flag and DS_Types. The
 * constructors that take values build a nested DatsetObjectTyp from the current name values, so
 * both views of the type can be used. Grid-visible properties share one category and are ordered
 * by PropertyOrder. The nested object is only a copy taken at construction, and later property
 * changes do not update it.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable()]
    public class TCDatsetObjectTyp : IDatsetObjectTyp
    {
        /// <summary>
        /// Category name shared by every grid-visible property below.
        /// </summary>
        private const string Category01 = "ObjectType";

        /// <summary>
        /// Public field filled by the constructors that take values. The parameterless constructor
        /// leaves it null.
        /// </summary>
        public DatsetObjectTyp DataSetObjectType = null;


        private bool _isActive = false;
        private string _Name = null;
        private string _NameForSelectInGui = null;
        private string _NamePrint = null;
        private string _ObjectTypeNameForSQLSelect = null;
        private string _TC_Dataset_Type = null;
        private string _TC_NamedRef_Type = null;




        /// <summary>
        /// Starts every string as "" and leaves isActive false. DS_Types and DataSetObjectType stay
        /// null.
        /// </summary>
        public TCDatsetObjectTyp()
        {
            this.Name = "";
            this.NameForSelectInGui = "";
            this.NamePrint = "";
            this.ObjectTypeNameForSQLSelect = "";
            this.TC_Dataset_Type = "";
            this.TC_NamedRef_Type = "";
        }
        /// <summary>
        /// The chained constructor builds DataSetObjectType before NamePrint_p is applied, so the
        /// nested object is built again here once NamePrint_p is set. Both print names receive
        /// NamePrint_p.
        /// </summary>
        public TCDatsetObjectTyp(string DS_Types_p, string Name_p, string NameForSelectInGui_p, string ObjectTypeNameForSQLSelect_p, string NamePrint_p, string TC_Dataset_Type_p, string TC_NamedRef_Type_p)
          : this(DS_Types_p, Name_p, NameForSelectInGui_p, ObjectTypeNameForSQLSelect_p, TC_Dataset_Type_p, TC_NamedRef_Type_p)
        {
            this.NamePrint = NamePrint_p;
            this.DataSetObjectType = new DatsetObjectTyp(Name, NameForSelectInGui, ObjectTypeNameForSQLSelect, NamePrint);
        }

        /// <summary>
        /// Marks the type as active and sets the print name to the GUI label. For example, GUI
        /// label "master (UGMASTER)" gives NamePrint "master (UGMASTER)".
        /// </summary>
        public TCDatsetObjectTyp(string DS_Types_p, string Name_p, string NameForSelectInGui_p, string ObjectTypeNameForSQLSelect_p, string TC_Dataset_Type_p, string TC_NamedRef_Type_p)
        {
            this.Name = Name_p;
            this.NameForSelectInGui = NameForSelectInGui_p;
            this.NamePrint = NameForSelectInGui_p;
            this.ObjectTypeNameForSQLSelect = ObjectTypeNameForSQLSelect_p;
            this.TC_Dataset_Type = TC_Dataset_Type_p;
            this.TC_NamedRef_Type = TC_NamedRef_Type_p;
            this.isActive = true;
            // DS_Types is kept only on this object, so the nested DatsetObjectTyp's DS_Types stays
            // null.
            this.DS_Types = DS_Types_p;
            // Built last, once all four name values are set, so the copy sees the final values.
            this.DataSetObjectType = new DatsetObjectTyp(Name, NameForSelectInGui, ObjectTypeNameForSQLSelect, NamePrint);
        }




        /// <summary>
        /// Defaults to false from the field, and only the constructors that take values set it to
        /// true.
        /// </summary>
        [System.ComponentModel.DisplayName("3-isActive")]
        [System.ComponentModel.Description("Defines whether this ObjectType is active\r\n#Example: True,False")]
        [System.ComponentModel.Category(Category01)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(3)]
        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }


        [System.ComponentModel.DisplayName("2-ObjectType")]
        [System.ComponentModel.Description("Defines the ObjectType\r\n#Example: UGM,UGP")]
        [System.ComponentModel.Category(Category01)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(2)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [System.ComponentModel.DisplayName("4-ObjectTypeName in Gui")]
        [System.ComponentModel.Description("Please define the name for the Job.Mgr Gui\r\n#Example: master (UGMASTER),i-deas.SP (i-deas Singlepart)")]
        [System.ComponentModel.Category(Category01)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(4)]
        public string NameForSelectInGui
        {
            get { return _NameForSelectInGui; }
            set { _NameForSelectInGui = value; }
        }

        [System.ComponentModel.DisplayName("5-Name Print")]
        [System.ComponentModel.Description("#Example: UGMASTER,IDEASPART")]
        [System.ComponentModel.Category(Category01)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(5)]
        public string NamePrint
        {
            get { return _NamePrint; }
            set { _NamePrint = value; }
        }

        [System.ComponentModel.DisplayName("6-ObjectType SearchKey")]
        [System.ComponentModel.Description("Defines ObjectType in SQL\r\n#Example: UGMASTER,IDEASPART")]
        [System.ComponentModel.Category(Category01)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(6)]
        public string ObjectTypeNameForSQLSelect
        {
            get { return _ObjectTypeNameForSQLSelect; }
            set { _ObjectTypeNameForSQLSelect = value; }
        }

        [System.ComponentModel.DisplayName("7-TC Dataset Type")]
        [System.ComponentModel.Description("Defines Types of Dataset that will be imported into JobMgr.\r\nImport will be done only for Datasets that contains below IR\r\n#Example: UGMASTER,IdeasPart")]
        [System.ComponentModel.Category(Category01)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(7)]
        public string TC_Dataset_Type
        {
            get { return _TC_Dataset_Type; }
            set { _TC_Dataset_Type = value; }
        }

        /// <summary>
        /// Text stored as given, with no check against known named-reference types.
        /// </summary>
        [System.ComponentModel.DisplayName("8-TC NamedRed Type")]
        [System.ComponentModel.Description("Defines Defines file types that containing in the document content in Named reference\r\nReplace in sql file\r\n#Example: UGPART,IdeasPart,IdeasAssembly")]
        [System.ComponentModel.Category(Category01)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(8)]
        public string TC_NamedRef_Type
        {
            get { return _TC_NamedRef_Type; }
            set { _TC_NamedRef_Type = value; }
        }


        /// <summary>
        /// Not shown in the grid. It is set by the constructors that take values, or otherwise left
        /// null.
        /// </summary>
        public string DS_Types { get; set; }


        /// <summary>
        /// Lists and grids display the GUI label, the same as for DatsetObjectTyp.
        /// </summary>
        public override string ToString()
        {
            return this.NameForSelectInGui;
        }
    }
}
