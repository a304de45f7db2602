/*
 * Holds a list of post actions that is saved to XML and read back through a static
 * JF_ObjectSerialization_cls instance shared by all JobData4PostAction_cls objects. Each
 * PostAction_cls carries an action value, a Guid, a display name and a list of
 * ObjectDataToUpdate_cls column-name/value pairs. The constructors fill lists and strings, so new
 * objects never start with null collections.
 */
using System;
using System.Collections.Generic;

namespace VALSALOR.PlmJobManager.JobServer
{
    [Serializable()]
    public class JobData4PostAction_cls
    {
        /// <summary>
        /// A fixed file name with extension; SaveAsXml and ReadFromXml do not use it themselves and
        /// take a full path instead.
        /// </summary>
        public const string JobData3PostAction_NE = "JobData4PostAction.xml";

        public JobData4PostAction_cls()
        {
            this.PostActions = new List<PostAction_cls>();
        }


        private List< PostAction_cls> _PostActions;
        /// <summary>
        /// Each PostAction_cls is written as its own PostActions element, with no outer wrapper
        /// element.
        /// </summary>
        [System.Xml.Serialization.XmlElement("PostActions")]
        public List<PostAction_cls> PostActions
        {
            get { return _PostActions; }
            set { _PostActions = value; }
        }

        private static VALSALOR.Tools.JF_ObjectSerialization_cls JF_ObjectSerialization_Obj = new VALSALOR.Tools.JF_ObjectSerialization_cls();
        public void SaveAsXml(string WriteToFile_DPNE_p)
        {
            JF_ObjectSerialization_Obj.WriteToXML_DPNE(this, WriteToFile_DPNE_p);
        }
        public static JobData4PostAction_cls ReadFromXml(string ReadFromFile_DPNE_p)
        {
            return JF_ObjectSerialization_Obj.ReadFromXML_DPNE<JobData4PostAction_cls>(ReadFromFile_DPNE_p);
        }
    }

    [Serializable()]
    public class PostAction_cls
    {
        /// <summary>
        /// Sets an empty name and an empty update list, then ResetToDefaultValues sets PostAction
        /// to UnKnown; ObjectTableID stays Guid.Empty.
        /// </summary>
        public PostAction_cls()
        {
            ObjectNameForOutput = "";
            ObjectDataToUpdate = new List<ObjectDataToUpdate_cls>();
            ResetToDefaultValues();
        }
        /// <summary>
        /// Chains to the parameterless constructor so the update list exists, then overwrites the
        /// three given values; a null name stays null.
        /// </summary>
        public PostAction_cls(Guid ObjectTableID_p, string ObjectNameForOutput_p, PostActionEnum PostAction_p)
            : this()
        {
            ObjectTableID = ObjectTableID_p;
            PostAction = PostAction_p;
            ObjectNameForOutput = ObjectNameForOutput_p;
        }

        /// <summary>
        /// Resets only PostAction, so the name, the ID and the update list keep their current
        /// values.
        /// </summary>
        public void ResetToDefaultValues()
        {
            PostAction = PostActionEnum.UnKnown;
        }
        private PostActionEnum _PostAction;
        public PostActionEnum PostAction
        {
            get { return _PostAction; }
            set { _PostAction = value; }
        }

        private string _ObjectNameForOutput;
        public string ObjectNameForOutput
        {
            get { return _ObjectNameForOutput; }
            set { _ObjectNameForOutput = value; }
        }
        private Guid _ObjectTableID;
        public Guid ObjectTableID
        {
            get { return _ObjectTableID; }
            set { _ObjectTableID = value; }
        }
        private List<ObjectDataToUpdate_cls> _ObjectDataToUpdate;
        public List<ObjectDataToUpdate_cls> ObjectDataToUpdate
        {
            get { return _ObjectDataToUpdate; }
            set { _ObjectDataToUpdate = value; }
        }
    }

    [Serializable()]
    public class ObjectDataToUpdate_cls
    {
        public ObjectDataToUpdate_cls()
        {
            this.SQLColumnName = "";
            this.Value = null;
        }
        /// <summary>
        /// Clears both fields and then assigns the arguments, so the result holds exactly what was
        /// passed, including null.
        /// </summary>
        public ObjectDataToUpdate_cls(string SQLColumnName_p, object Value_p)
        {
            this.SQLColumnName = "";
            this.Value = null;
            this.SQLColumnName = SQLColumnName_p;
            this.Value = Value_p;
        }

        private string _SQLColumnName;
        public string SQLColumnName
        {
            get { return _SQLColumnName; }
            set { _SQLColumnName = value; }
        }
        /// <summary>
        /// Typed as object so any column value fits; it is stored as given, with no conversion
        /// here.
        /// </summary>
        private object _Value;
        public object Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }
}
