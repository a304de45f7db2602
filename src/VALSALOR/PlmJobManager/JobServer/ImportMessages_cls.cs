/*
 * Collects import messages and carries the object identifiers they relate to. ImportMessages_cls
 * wraps each description and text pair in an ImportMessage_cls and stores it in a dictionary under
 * a running number. Each message keeps its two parts in StringBuilders, so text can be appended
 * after creation. ObjIds_cls is a separate holder for a site ID, a Guid and two puid strings.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using VALSALOR.Tools;

namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class Datasets_and_Irs_cls
    {
        #region ImportMessages
        public class ImportMessages_cls
        {
            /// <summary>
            /// Keys are the insertion position as decimal text, "1", "2", "3" and so on, derived
            /// from the current count in Add.
            /// </summary>
            private Dictionary<String, ImportMessage_cls> _ImportMessagesDict;
            private Dictionary<String, ImportMessage_cls> ImportMessagesDict
            {
                get { return _ImportMessagesDict; }
                set { _ImportMessagesDict = value; }
            }

            public ImportMessages_cls()
            {
                ImportMessagesDict = new Dictionary<string, ImportMessage_cls>();
                ResetToDefaultValues();
            }

            /// <summary>
            /// Clearing also restarts key numbering, so the next Add after a reset uses key "1"
            /// again.
            /// </summary>
            public void ResetToDefaultValues()
            {
                ImportMessagesDict.Clear();
            }

            public void Add(String MsgDescription_p, String MsgText_p)
            {
                var ImportMessage_lco = new ImportMessage_cls();
                ImportMessage_lco.MsgDescriptionAppend(MsgDescription_p);
                ImportMessage_lco.MsgTextAppend(MsgText_p);

                // With two messages stored, Count is 2 and the new key is "3". Dictionary.Add
                // throws ArgumentException on an existing key, so keys stay unique only while
                // entries leave the dictionary solely through ResetToDefaultValues.
                ImportMessagesDict.Add((ImportMessagesDict.Count + 1).ToString(), ImportMessage_lco);

            }

            public bool HasMessages()
            {
                return ImportMessagesDict.Count > 0;
            }

            /// <summary>
            /// Returns the live dictionary rather than a copy, so entries added or removed through
            /// it change this collection and the count that Add numbers from.
            /// </summary>
            public Dictionary<String, ImportMessage_cls> Messages
            {
                get { return ImportMessagesDict; }
            }
        }
        #endregion ImportMessages


        #region ImportMessage
        public class ImportMessage_cls
        {
            private StringBuilder _MsgDescription;
            private StringBuilder _MsgText;

            public ImportMessage_cls()
            {
                MsgDescription = new StringBuilder();
                MsgText = new StringBuilder();
                // The builders must exist before this call because ResetToDefaultValues calls
                // Clear on both of them.
                ResetToDefaultValues();
            }

            public void ResetToDefaultValues()
            {
                MsgDescription.Clear();
                MsgText.Clear();
            }
            public void MsgDescriptionAppend(String MsgDescription_p)
            {
                // Successive calls concatenate with no separator, and StringBuilder.Append leaves
                // the content unchanged for a null string.
                MsgDescription.Append(MsgDescription_p);
            }

            public void MsgTextAppend(String MsgText_p)
            {
                MsgText.Append(MsgText_p);
            }

            /// <summary>
            /// The setter accepts any builder, including null; the append, reset and ToString
            /// methods all dereference it.
            /// </summary>
            public StringBuilder MsgDescription
            {
                get { return _MsgDescription; }
                set { _MsgDescription = value; }
            }

            public StringBuilder MsgText
            {
                get { return _MsgText; }
                set { _MsgText = value; }
            }

            public override string ToString()
            {
                // Passes the current contents of both builders to the shared output formatter, so
                // later appends show up in the next call.
                return $"{StringFormatForOutput.ObjectText(MsgDescription.ToString(), MsgText.ToString(), 34)}";
            }
        }
        #endregion ImportMessage

        /// <summary>
        /// Datasets_and_Irs_cls.ObjIds_cls
        /// </summary>
        public class ObjIds_cls
        {
            private string _JS_ObjectFromSiteID;

            public ObjIds_cls()
            {
            }

            public string JS_ObjectFromSiteID
            {
                get { return _JS_ObjectFromSiteID; }
                set { _JS_ObjectFromSiteID = value; }
            }
            /// <summary>
            /// A Guid field defaults to Guid.Empty until JS_ObjId is assigned.
            /// </summary>
            private System.Guid _JS_ObjId;

            public System.Guid JS_ObjId
            {
                get { return _JS_ObjId; }
                set { _JS_ObjId = value; }
            }

            private string _TC_IrPuid;

            public string TC_IrPuid
            {
                get { return _TC_IrPuid; }
                set { _TC_IrPuid = value; }
            }
            private string _TC_DsPuid;

            public string TC_DsPuid
            {
                get { return _TC_DsPuid; }
                set { _TC_DsPuid = value; }
            }

            public override string ToString()
            {
                // JS_ObjId is not part of this text; only the site ID and the two puid strings
                // appear, with null values printed as empty.
                return string.Format("ObjIds_cls:JSFromSiteID:{0} TC_IrPuid:{1} TC_DsPuid:{2}", this.JS_ObjectFromSiteID, this.TC_IrPuid, this.TC_DsPuid);
            }
        }
    }
}
