using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

using VALSALOR.Tools;
using JobManager.CmdTools.Controller;


namespace JobManager.CmdTools.SystemTools_2017_07
{
    public class CleanJobFiles_cls
    {

        private CLAs_cls CLAs_Obj;
        private FileCleanSelector_cls FileCleanSelector_Obj;

        #region FileCleanSelector_XML-Definition

        [TypeConverter(typeof(VALSALOR.Tools.OrderedPropertyGrid.PropertySorter))]
        [Serializable()]
        public class FileIdentification_cls
        {
            public enum FiActions_Enum
            {
                FiAc01_Delete = 1,
                FiAc02_Move = 2,
                FiAc03_Keep = 4

            }
            public FileIdentification_cls()
            {
                SizeGreaterThenByte = null;
                ResetToDefaultValues();
            }
            public void ResetToDefaultValues()
            {
                DirRoot = "#JobRoot_DP#\\..";
                SizeGreaterThenByte = null;
                FiAction = FiActions_Enum.FiAc01_Delete;
            }
            public FiActions_Enum FiAction
            {
                get{ return _FiAction; }
                set{ _FiAction = value; }
            }
            private FiActions_Enum _FiAction;
            public string DirRoot
            {
                get { return _DirRoot; }
                set { _DirRoot = value; }
            }
            private string _DirRoot;
            public string fileNE_SearchMasks
            {
                get { return _fileNE_SearchMasks; }
                set { _fileNE_SearchMasks = value; }
            }
            private string _fileNE_SearchMasks;
            public Nullable<long> SizeGreaterThenByte
            {
                get { return _SizeGreaterThenByte; }
                set{ _SizeGreaterThenByte = value; }
            }
            private Nullable<long> _SizeGreaterThenByte;

            public override string ToString()
            {
                return string.Format("{0} Dir:{1} SearchMask:{2} Cond:SizeGt:{3} byte",
                    this.FiAction.ToString(), DirRoot, this.fileNE_SearchMasks, this.SizeGreaterThenByte);              
            }
        }
        public class FileIdentifications_cls
        {
            public FileIdentifications_cls()
            {
                fileSearchMasks = new System.Collections.Generic.List<FileIdentification_cls>();
            }

            public System.Collections.Generic.List<FileIdentification_cls> fileSearchMasks
            {
                get { return this._fileSearchMasks; }
                set { this._fileSearchMasks = value; }
            }
            private System.Collections.Generic.List<FileIdentification_cls> _fileSearchMasks; 
        }
        public class FileCleanSelector_cls
        {
            public FileCleanSelector_cls()
            {
                FileIdentifications = new FileIdentifications_cls();
            }

            public FileIdentifications_cls FileIdentifications
            {
                get { return _FileIdentifications; }
                set { _FileIdentifications = value; }
            }
            private FileIdentifications_cls _FileIdentifications;

        }
        #endregion

        #region Constructors

        public CleanJobFiles_cls(ref CLAs_cls CLAs_Obj_p)
        {
            FileCleanSelector_Obj = new FileCleanSelector_cls();
            this.CLAs_Obj = CLAs_Obj_p;
            ResetToDefaultValues();
        }

        #endregion constructors

        #region Initialization

        public void ResetToDefaultValues()
        {
            
        }
        public void TemplateCreate()
        { 
            var x = this.FileCleanSelector_Obj;
            var y = new FileIdentification_cls();

            var xList = x.FileIdentifications.fileSearchMasks;
            var xSearchMask = new FileIdentification_cls() ;
            xSearchMask.fileNE_SearchMasks = "*.syslog";
            xSearchMask.FiAction = FileIdentification_cls.FiActions_Enum.FiAc01_Delete;
            xSearchMask.SizeGreaterThenByte = 10000;
            xList.Add(xSearchMask);
        }
        
        #endregion

        #region Execution

        /// <summary>
        /// Ausführung der Sub-Action CleanJobFiles.
        /// </summary>
        /// <param name="Return_Obj_pr">Rückgabe wird per Ref gereicht</param>
        public VALSALOR.Tools.JF_Return_cls Run(ref VALSALOR.Tools.JF_Return_cls Return_Obj_pr)
        {
            try
            {
                Controller.Tools.PrintObjectValue(Controller.Tools.PrintType_enum.Verbose, "",
                    this.CLAs_Obj.CleanJobSettings_DPNE);


                if (string.IsNullOrEmpty(this.CLAs_Obj.CleanJobSettings_DPNE))
                {
                    Return_Obj_pr.ErrMsg = "ERR -CleanJobDef_xml_DPNE = ''";
                }
                else if (File.Exists(this.CLAs_Obj.CleanJobSettings_DPNE) == false)
                {
                    Return_Obj_pr.ErrMsg = string.Format("ERR:fnf:{0} ", this.CLAs_Obj.CleanJobSettings_DPNE);
                    this.TemplateCreate();
                    VALSALOR.Tools.JF_ToolsFile.DirCreate(VALSALOR.Tools.JF_ToolsFile.ParsePath_DP(
                        this.CLAs_Obj.CleanJobSettings_DPNE));
                    Return_Obj_pr.ResultMsgAdd(string.Format("Autocreate Template:{0}",
                        this.CLAs_Obj.CleanJobSettings_DPNE), "\r\n");
                    Controller.Tools.ObjectSerialization.WriteToXML_DPNE(this.FileCleanSelector_Obj, this.CLAs_Obj.CleanJobSettings_DPNE);
                }
                else
                {
                   
                    this.FileCleanSelector_Obj =
                       Controller.Tools.ObjectSerialization.ReadFromXML_DPNE<FileCleanSelector_cls>(this.CLAs_Obj.CleanJobSettings_DPNE);
                }




            }

            catch (Exception ex)
            {
                Return_Obj_pr.Ex = ex;
            }
            return Return_Obj_pr;
        }
        #endregion

        #region Implementation
        #endregion Implementation
    }

}
