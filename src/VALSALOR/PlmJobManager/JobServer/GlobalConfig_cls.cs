/*
 * Holds one configuration record: a class key, a note and an XML payload. The record is
 * serializable and starts with empty strings.
 */
namespace VALSALOR.PlmJobManager.JobServer
{
    [System.Serializable()]
    public class GlobalConfig_cls
    {
        private string _ClassKey = null;
        private string _Note = null;
        private string _ConfigXML = null;

        public GlobalConfig_cls()
        {
            // The reset sets all three values to "" rather than leaving them null.
            this.ResetToDefaultValues();
        }

        /// <summary>
        /// Reset the instance of the class back to default values
        /// </summary>
        /// <remarks></remarks>
        public void ResetToDefaultValues()
        {
            this.ClassKey = "";
            this.Note = "";
            this.ConfigXML = "";
        }

        public string ClassKey
        {
            get { return _ClassKey; }
            set { _ClassKey = value; }
        }

        public string Note
        {
            get { return _Note; }
            set { _Note = value; }
        }

        public string ConfigXML
        {
            get { return _ConfigXML; }
            set { _ConfigXML = value; }
        }
    }
}
