/*
 * Declares two shared, ready-made dataset object types, UGMASTER and UGPART. Both use the
 * four-argument DatsetObjectTyp constructor, so each gets its own print name ("Master", "Spec.")
 * instead of reusing its GUI name. An instance of the class holds no state of its own.
 */
using System.Windows.Forms;
using VALSALOR.Tools.OrderedPropertyGrid;

namespace VALSALOR.PlmJobManager.JobServer
{
    public class DatsetObjectTypes
    {

        #region -------------------- Define DatsetObjectTypes --------------------

        //Dataset objecttype: UGMASTER

        public static readonly DatsetObjectTyp UGMASTER = new DatsetObjectTyp("UGMASTER", "master (UGMASTER)", "UGMASTER", "Master");

        //Dataset objecttype: UGPART

        public static readonly DatsetObjectTyp UGPART = new DatsetObjectTyp("UGPART", "spec. (UGPART)", "UGPART", "Spec.");
        #endregion


        #region -------------------- DataSetTypesList --------------------


        /// <summary>
        /// The parameter is accepted but not stored, so an instance carries nothing beyond the
        /// static fields.
        /// </summary>
        public DatsetObjectTypes(string ObjectType_p = null)
        {
        }



        #endregion
    }
}
