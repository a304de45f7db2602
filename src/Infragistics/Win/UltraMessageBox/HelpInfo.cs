using System;
using System.Windows.Forms;
using Infragistics.Shared;

namespace Infragistics.Win.UltraMessageBox
{
    /// <summary>
    /// Class that defines the help information that can be displayed when showing a Help dialog.
    /// </summary>
    public class HelpInfo : DisposableObject
    {
        #region Enums

        /// <summary>
        /// Records which constructor was used so ShowHelp can pick the matching Help.ShowHelp
        /// overload.
        /// </summary>
        private enum HelpInfoType
        {
            /// <summary>
            /// Left at the enum default by the file-path-only constructor; shows the help file with
            /// no extra arguments.
            /// </summary>
            Standard,
            Keyword,
            HelpNavigator,
            HelpNavigatorWithParameter
        }

        #endregion

        #region Member Variables

        private string filePath = String.Empty;
        /// <summary>
        /// Only used by the navigator constructors; the other constructors leave it as
        /// TableOfContents, which ToString still prints.
        /// </summary>
        private HelpNavigator helpNavigator = HelpNavigator.TableOfContents;
        private string keyword = string.Empty;

        private HelpInfoType helpInfoType;
        private object param;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of <see cref="HelpInfo"/>
        /// </summary>
        /// <param name="helpfilepath">Specifies help file name</param>
        public HelpInfo(string helpfilepath)
        {
            // Every other constructor chains to this one, so the file path is set before the
            // type-specific fields.
            this.filePath = helpfilepath;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="HelpInfo"/>
        /// </summary>
        /// <param name="helpfilepath">Specifies help file name</param>
        /// <param name="keyword">The keyword to use.</param>
        public HelpInfo(string helpfilepath, string keyword):
            this(helpfilepath)
        {
            this.keyword = keyword;
            this.helpInfoType = HelpInfoType.Keyword;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="HelpInfo"/>
        /// </summary>
        /// <param name="helpfilepath">Specifies help file name</param>
        /// <param name="navigator">Specifies how help file should be displayed.</param>
        public HelpInfo(string helpfilepath, HelpNavigator navigator) :
            this(helpfilepath)
        {
            this.helpNavigator = navigator;
            this.helpInfoType = HelpInfoType.HelpNavigator;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="HelpInfo"/>
        /// </summary>
        /// <param name="helpfilepath">Specifies help file name</param>
        /// <param name="navigator">Specifies how help file should be displayed.</param>
        /// <param name="param">Specifies help parameter object.</param>
        public HelpInfo(string helpfilepath, HelpNavigator navigator, object param) :
            this(helpfilepath)
        {
            this.helpNavigator = navigator;
            this.param = param;
            this.helpInfoType = HelpInfoType.HelpNavigatorWithParameter;
        }

        #endregion Constructor

        #region Public properties

        /// <summary>
        /// Gets the path to the help file.
        /// </summary>
        public string FilePath
        {
            get
            {
                return this.filePath;
            }
        }
        /// <summary>
        /// Gets specifies type of help.
        /// </summary>
        public HelpNavigator HelpNavigator
        {
            get
            {
                return this.helpNavigator;
            }
        }

        /// <summary>
        /// Gets the keyword of the help.
        /// </summary>
        public string Keyword
        {
            get
            {
                return this.keyword;
            }
        }

        /// <summary>
        /// Gets specifies an optional help parameter object.
        /// </summary>
        public object Param
        {
            get
            {
                return this.param;
            }
        }

        #endregion Public properties

        #region Overrides

        /// <summary>
        /// Used to perform any disposing of the instance.
        /// </summary>
        protected override void OnDispose()
        {
            if (null != this.param)
            {
                this.param = null;
            }
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>A string representation of the current object.</returns>
        public override string ToString()
        {
            // The parameter object is not included in the text.
            return "{HelpFilePath=" + this.filePath + ", keyword =" + this.keyword + ", navigator=" +
                this.helpNavigator.ToString() + "}";
        }

        #endregion Overrides

        #region Public methods

        /// <summary>
        /// Shows help based on the specified <see cref="HelpInfo"/>
        /// </summary>
        public void ShowHelp()
        {
            // Each case calls Help.ShowHelp with a null parent, so the help window is not tied to
            // the message box dialog.
            switch (this.helpInfoType)
            {

                case HelpInfoType.HelpNavigatorWithParameter:
                    Help.ShowHelp(null, this.filePath, this.helpNavigator, this.param);
                    break;

                case HelpInfoType.HelpNavigator:
                    Help.ShowHelp(null, this.filePath, this.helpNavigator);
                    break;

                case HelpInfoType.Keyword:
                    Help.ShowHelp(null, this.filePath, this.keyword);
                    break;

                default:
                    Help.ShowHelp(null, this.filePath);
                    break;
            }
        }
        #endregion
    }
}
