using System.ComponentModel;
using System.Drawing;

namespace Infragistics.Win.AppStyling.Runtime
{
    /// <summary>
    /// Infragistics internal type.
    /// </summary>
    [ToolboxItem(false)]
    class StateEditorSegmentBase : EditorSegmentBase
    {
        #region Constructor

        public StateEditorSegmentBase()
        {
            this.Name = "StateEditorSegmentBase";
            this.Size = new Size(336, 248);
        }

        #endregion // Constructor

        #region State

        /// <summary>
        /// The state whose settings the segment edits. Null clears the edited object.
        /// </summary>
        internal StateSettings State
        {
            get { return this.state; }
            set
            {
                if (this.state == value)
                    return;

                this.state = value;

                this.EditObject = this.state;
            }
        }

        #endregion // State

        #region Fields

        private StateSettings state;

        #endregion // Fields
    }
}
