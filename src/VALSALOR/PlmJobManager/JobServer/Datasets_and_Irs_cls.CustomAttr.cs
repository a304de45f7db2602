/*
 * Holds one set of three attribute names, one each for an item, an Ir and a Ds, as plain string
 * properties. Nothing here checks or transforms them; they start as null and are read back
 * individually or as one formatted line by ToString.
 */
using NLog;
using System.Xml.Serialization;
using NLog.Config;

namespace VALSALOR.PlmJobManager.JobServer
{
    public partial class Datasets_and_Irs_cls
    {
        #region "CustomAttr"
        public class CustomAttr
        {
            #region "Item Attr"
            private string _ItemAttr;
            public string ItemAttr
            {
                get { return _ItemAttr; }
                set { _ItemAttr = value; }
            }
            #endregion "Item Attr"

            #region "Item Attr"
            private string _IrAttr;
            public string IrAttr
            {
                get { return _IrAttr; }
                set { _IrAttr = value; }
            }
            #endregion "Item Attr"

            #region "DS Attr"
            private string _DsAttr;
            public string DsAttr
            {
                get { return _DsAttr; }
                set { _DsAttr = value; }
            }
            #endregion "DS Attr"

            /// <summary>
            /// All three start as null, so a caller can tell an attribute that was never assigned
            /// from one set to an empty string.
            /// </summary>
            public CustomAttr()
            {
                ItemAttr = null;
                IrAttr = null;
                DsAttr = null;
            }

            public override string ToString()
            {
                // string.Format renders a null argument as empty text, so ItemAttr "A" with the
                // other two unset gives "I:A Ir: Ds:".
                return string.Format("I:{0} Ir:{1} Ds:{2}", ItemAttr, IrAttr, DsAttr);
            }
        }    
        #endregion "CustomAttr"

    }

}
