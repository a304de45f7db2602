/*
 * Holds one pair of strings, FromChar and ToThatString, behind plain get/set properties with no
 * checks or logic. Both values start as null until they are set.
 */
namespace JobManager.CmdTools
{
    /// <summary>
    /// //######################################################################################################
    /// #ReplaceCondition Class
    /// //######################################################################################################
    /// </summary>
    public class ReplaceCondition 
    {
        // Daten (Modul-Lokal) -----------------------
        private string _FromChar;
        /// <summary>
        /// Read and written only through the ToThatString property. No length or null rule is
        /// enforced.
        /// </summary>
        private string _ToThatString;
        // Daten (Modul-Lokal) ENDE -------------------

        //==================================================
        //--- Default Constructor
        //--------------------------------------------------
        public ReplaceCondition()
        {

        }

        // Properties (Modul-Lokal) -----------------------
        public string FromChar
        {
            get{return _FromChar;}
            set{_FromChar = value;}
        }

        public string ToThatString
        {
            get{return _ToThatString;}
            set{_ToThatString = value;}
        }

    }//END: public class ReplaceCondition
}
