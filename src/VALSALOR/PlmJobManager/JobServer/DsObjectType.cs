/*
 * Models a dataset object type: a name, a GUI label, a print name, an SQL search key and an
 * optional DTypes list. Each value is exposed to a property grid under one category, in the order
 * set by PropertyOrder. The constructors chain so that the print name falls back to the GUI label
 * unless it is given explicitly. DTypes is a list of DType entries, and each entry wraps one
 * string exposed as kue.
 */
using System;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable()]
    public class DatsetObjectTyp : IDatsetObjectTyp
    {
        /// <summary>
        /// Every grid-visible property below is grouped under this category name.
        /// </summary>
        private const string Category01 = "SAP DocType/DType definition";


        private string _Name = null;
        private string _NameForSelectInGui = null;
        private string _NamePrint = null;
        private string _ObjectTypeNameForSQLSelect = null;
        private DTypes _DTypes = null;

        /// <summary>
        /// Starts the four name values as empty strings rather than null, while DTypes and DS_Types
        /// stay null.
        /// </summary>
        public DatsetObjectTyp()
        {
            this.Name = "";
            this.NameForSelectInGui = "";
            this.NamePrint = "";
            this.ObjectTypeNameForSQLSelect = "";
        }
        public DatsetObjectTyp(string Name_p, string NameForSelectInGui_p, string ObjectTypeNameForSQLSelect_p, string NamePrint_p)
          : this(Name_p, NameForSelectInGui_p, ObjectTypeNameForSQLSelect_p)
        {
            // This runs after the chained constructor has set NamePrint to the GUI label, so the
            // explicit print name overwrites it. UGPART ends with NamePrint "Spec." rather than
            // "spec. (UGPART)".
            this.NamePrint = NamePrint_p;
        }

        public DatsetObjectTyp(string Name_p, string NameForSelectInGui_p, string ObjectTypeNameForSQLSelect_)
        {
            this.Name = Name_p;
            this.NameForSelectInGui = NameForSelectInGui_p;
            // Without an explicit print name, the GUI label is used. For example, ("X", "label X",
            // "KEY") gives NamePrint "label X".
            this.NamePrint = NameForSelectInGui_p;
            this.ObjectTypeNameForSQLSelect = ObjectTypeNameForSQLSelect_;
        }



        [System.ComponentModel.DisplayName("2-DocType")]
        [System.ComponentModel.Description("Defines the DocType\r\nWhen SelectionRange is DocType this definition will be used\r\n#Example: UGM,UGP,M3D")]
        [System.ComponentModel.Category(Category01)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(2)]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        [System.ComponentModel.DisplayName("3-ObjectType")]
        [System.ComponentModel.Description("Please define the name for the Job.Mgr Gui\r\n#Example:M3D (Modell oder Baugruppe),SAP.MM01 (Zeichnung mit Baugruppenstruktur)")]
        [System.ComponentModel.Category(Category01)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(3)]
        public string NameForSelectInGui
        {
            get { return _NameForSelectInGui; }
            set { _NameForSelectInGui = value; }
        }

        [System.ComponentModel.DisplayName("4-NamePrint")]
        [System.ComponentModel.Description("#Example: M3D,D2D")]
        [System.ComponentModel.Category(Category01)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(4)]
        public string NamePrint
        {
            get { return _NamePrint; }
            set { _NamePrint = value; }
        }

        [System.ComponentModel.DisplayName("5-ObjectType SearchKey")]
        [System.ComponentModel.Description("Defines ObjectType in SAP SQL\r\n#Example: M3D,D2D")]
        [System.ComponentModel.Category(Category01)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(5)]
        public string ObjectTypeNameForSQLSelect
        {
            get { return _ObjectTypeNameForSQLSelect; }
            set { _ObjectTypeNameForSQLSelect = value; }
        }

        [System.ComponentModel.DisplayName("6-DTypes")]
        [System.ComponentModel.Description("Defines the DTypes for the Selection\r\nIf Selection Range is DocType this list can be empty\r\nIf Selection Range is DType this list will be used for the selection\r\n#Example: MM01,NM01")]
        [System.ComponentModel.Category(Category01)]
        [VALSALOR.Tools.OrderedPropertyGrid.PropertyOrder(6)]
        public DTypes DTypes
        {
            get { return _DTypes; }
            set { _DTypes = value; }
        }


        /// <summary>
        /// No constructor sets this, and it has no grid attributes, so it stays null unless
        /// assigned elsewhere.
        /// </summary>
        public string DS_Types { get; set; }


        public override string ToString()
        {
            // Lists and grids that show this object display its GUI label.
            return this.NameForSelectInGui;
        }
    }

    [Serializable()]
    public class DTypes : System.Collections.Generic.List<DType>
    {
        public DTypes()
        {

        }

        public override string ToString()
        {
            return "test";
        }
    }

    /// <summary>
    /// A serializable single-value entry of a DTypes list.
    /// </summary>
    [Serializable()]
    public class DType
    {
        private string _DType = null;

        public DType()
        {
            // Starts empty, so ToString returns "" rather than null for a new entry.
            this.kue = "";
        }

        public string kue
        {
            get { return _DType; }
            set { _DType = value; }
        }
        public override string ToString()
        {
            return this.kue;
        }
    }

}
