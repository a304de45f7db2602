/*
 * Describes one dataset: a name, a CLI name, an object type and an Ir_cls record, which supplies
 * the ID and site parts. DSEdit_cls pairs a DS_cls with EditValues_cls and a target column name.
 * Either of two setters fills that column name, and the last one used wins.
 */
using System;

using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable()]
    public class DS_cls
    {

        private Ir_cls Ir_lp;


        private string DatasetName_lp;


        private string DatasetCLIName_lp;


        private string DatasetObjectType_lp;


        /// <summary>
        /// Ir_lp must be created before ResetToDefaultData runs, because the reset calls
        /// Ir.ResetToDefaultData and would throw on a null Ir.
        /// </summary>
        public DS_cls()
        {
            Ir_lp = new Ir_cls();
            ResetToDefaultData();
        }

        /// <summary>
        /// Strings become empty rather than null. If Ir was set to null through its setter, this
        /// throws.
        /// </summary>
        public void ResetToDefaultData()
        {
            Ir.ResetToDefaultData();


            DatasetName = "";
            DatasetCliName = "";
            DatasetObjectType = "";
        }

        public Ir_cls Ir
        {
            get
            {
                return Ir_lp;
            }
            set
            {
                Ir_lp = value;
            }
        }

        public string DatasetName
        {
            get
            {
                return DatasetName_lp;
            }
            set
            {
                DatasetName_lp = value;
            }
        }

        public string DatasetCliName
        {
            get
            {
                return DatasetCLIName_lp;
            }
            set
            {
                DatasetCLIName_lp = value;
            }
        }

        public string DatasetObjectType
        {
            get
            {
                return DatasetObjectType_lp;
            }
            set
            {
                DatasetObjectType_lp = value;
            }
        }





        public string ObjectFromSite_DataSetCliName_fullname
        {
            // Joins the site ID and CLI name, e.g. site S1 and CLI name abc give "S1:Cli:abc".
            get { return this.Ir.ObjectFromSiteID + ":Cli:" + this.DatasetCliName; }
        }
    }

    public class DSEdit_cls
    {
        private DS_cls DS_lp;
        public DS_cls DS
        {
            get { return DS_lp; }
            set { DS_lp = value; }
        }

        private EditValues_cls EditValues_lp;
        public EditValues_cls EditValue
        {
            get { return EditValues_lp; }
            set { EditValues_lp = value; }
        }


        private string ColumeNameEditTarget_SetBy_ProcStateColNum_lp;
        public string ColumeNameEditTarget_SetBy_ProcStateColNum
        {
            get { return ColumeNameEditTarget_SetBy_ProcStateColNum_lp; }
            // A number such as "3" sets the edit target to "ProcStateCol3", replacing whatever the
            // other setter stored.
            set
            {
                ColumeNameEditTarget_SetBy_ProcStateColNum_lp = value;
                this.ColumeNameEditTarget_lp = "ProcStateCol" + value;
            }
        }

        private string ColumeNameEditTarget_SetBy_ColumeName_lp;
        public string ColumeNameEditTarget_SetBy_ColumeName
        {
            get { return ColumeNameEditTarget_SetBy_ColumeName_lp; }
            set
            {
                ColumeNameEditTarget_SetBy_ColumeName_lp = value;
                // Stores the column name as given, replacing any target built from a column
                // number.
                this.ColumeNameEditTarget_lp = value;
            }
        }

        private string ColumeNameEditTarget_lp;
        /// <summary>
        /// Read-only and null until one of the two setters above runs.
        /// </summary>
        public string ColumeNameEditTarget
        {
            get { return ColumeNameEditTarget_lp; }
        }

        public DSEdit_cls()
        {
            this.DS_lp = new DS_cls();
            this.EditValues_lp = new EditValues_cls();
        }


        /// <summary>
        /// Resets only the dataset; EditValue and both column-target values keep their current
        /// contents.
        /// </summary>
        public void ResetToDefaultData()
        {
            this.DS.ResetToDefaultData();
        }

    }
}
