/*
 * Holds the display options of a custom view, adding a single magnification for the current view
 * that defaults to 100 and is limited to 10–400. InitializeFrom copies from either a worksheet's
 * options or another custom view's. From a worksheet it takes the zoom of the view that worksheet
 * is showing and keeps only the active pane's selection. Changes to the magnification go through a
 * one-entry change-info table tagged with the Zoom action.
 */
using System;
using System.Text;

namespace Infragistics.Documents.Excel
{
    /// <summary>
    /// Holds the worksheet display options for worksheet <see cref="CustomView">CustomView</see> objects.
    /// </summary>
    public class CustomViewDisplayOptions : DisplayOptions
    {
        /// <summary>
        /// Slot 0 of the change-info table; NextID is the first slot after it.
        /// </summary>
        private const int MagnificationInNormalViewID = 0;
        private const int NextID = MagnificationInNormalViewID + 1;
        /// <summary>
        /// The custom view these options belong to, handed on by CreateInstance so copies stay tied
        /// to the same view.
        /// </summary>
        internal readonly CustomView Owner;
        /// <summary>
        /// Starts at 100 percent, the same value ResetCore restores.
        /// </summary>
        private int magnificationInCurrentView = 100;
        #region .ctor
        internal CustomViewDisplayOptions(Worksheet worksheet, CustomView owner) : base(worksheet)
        {
            this.Owner = owner;
        }
        #endregion //.ctor

            #region Base class overrides

        internal override DisplayOptionsBase CreateInstance()
        {
            // A fresh instance shares this one's worksheet and custom view.
            return new CustomViewDisplayOptions(this.Worksheet, this.Owner);
        }

        /// <summary>
        /// Copies the base settings, then the magnification. A worksheet in PageLayout view at 75
        /// percent gives 75 here, another custom view's options give their stored value, and any
        /// other source leaves the value unchanged.
        /// </summary>
        internal override void InitializeFrom(DisplayOptionsBase displayOptions)
        {
            base.InitializeFrom(displayOptions);

            WorksheetDisplayOptions wdo = displayOptions as WorksheetDisplayOptions;
            if (wdo != null)
            {
                WorksheetView view = wdo.View;
                // A view outside these three cases leaves the magnification as it was.
                switch (view)
                {
                    case WorksheetView.Normal:
                        this.magnificationInCurrentView = wdo.MagnificationInNormalView;
                        break;
                    case WorksheetView.PageLayout:
                        this.magnificationInCurrentView = wdo.MagnificationInPageLayoutView;
                        break;
                    case WorksheetView.PageBreakPreview:
                        this.magnificationInCurrentView = wdo.MagnificationInPageBreakView;
                        break;
                }

                // remove any selections from other panes            
                if (this.HasSelection)
                {
                    // Walks backwards so that RemoveAt does not shift entries still to be visited:
                    // with three selections where only index 0 is on the active pane, index 2 and
                    // then index 1 are removed.
                    for (int i = this.Selection.PaneSelections.Count - 1; i >= 0; i--)
                    {
                        WorksheetPaneSelection selection = this.Selection.PaneSelections[i];
                        if (selection.Location != this.ActivePane)
                        {
                            // remove the selection
                            this.Selection.PaneSelections.RemoveAt(i);
                        }
                    }
                }

                // Returns early so the custom-view branch below is not tried for a worksheet
                // source.
                return;
            }

            CustomViewDisplayOptions displayOptions2 = displayOptions as CustomViewDisplayOptions;
            if (displayOptions2 != null)
            {
                this.magnificationInCurrentView = displayOptions2.magnificationInCurrentView;
                return;
            }
        }

        internal override bool IsSheetOptions
        {
            get { return false; }
        }

        protected override void ResetCore()
        {
            base.ResetCore();
            this.magnificationInCurrentView = 100;
        }

        #endregion //Base class overrides

            #region Change Infos
        /// <summary>
        /// Every entry made here carries the Zoom change action and, by default, is not undoable
        /// and needs no worksheet permission.
        /// </summary>
        private static ChangeInfo CreateChangeInfo<TValue>(string name, Func<CustomViewDisplayOptions, TValue> getter, Action<CustomViewDisplayOptions, TValue> setter, Action<CustomViewDisplayOptions, TValue> setterCore = null, bool isUndoable = false, WorksheetPermissions permissionsRequired = WorksheetPermissions.None)
        {
            return new ChangeInfo<CustomViewDisplayOptions, TValue>(name, ExcelChangeAction.Zoom, getter, setter, setterCore, isUndoable, permissionsRequired, false);
        }
       

        private static ChangeInfo[] CreateChangeInfos()
        {
            // One entry, at the slot the setter indexes.
            ChangeInfo[] changeInfos = new ChangeInfo[1];

            int i = 0;
            ChangeInfo.PopulateArray(changeInfos, i, CreateChangeInfo<int>("MagnificationInCurrentView", delegate(CustomViewDisplayOptions d) { return d.MagnificationInCurrentView; }, delegate(CustomViewDisplayOptions d, int v) { d.MagnificationInCurrentView = v; }));

            return changeInfos;
        }

        private static readonly ChangeInfo[] _ChangeInfos = CustomViewDisplayOptions.CreateChangeInfos();

        #endregion Change Infos

            #region Properties
        /// <summary>
        /// Gets/sets the magnification level of the window.
        /// </summary>
        /// <remarks>
        /// <p class="body">
        /// The magnification for the window is adjustable from 10 percent to 400 percent.
        /// If this is set to a value not in that range, an <see cref="ArgumentOutOfRangeException"/> is thrown.
        /// </p>
        /// </remarks>
        public int MagnificationInCurrentView
        {
            get { return this.magnificationInCurrentView; }
            set
            {
                // Setting the current value does nothing, so it is neither range-checked nor
                // recorded.
                if (this.magnificationInCurrentView != value)
                {
                    // Accepts 10 through 400 inclusive: 9 or 401 throws.
                    if (value < 10 || 400 < value)
                        throw Utilities.CreateArgumentOutOfRangeException("value", value, Utilities.GetString("LE_ArgumentOutOfRangeException_MagnificationLevel"));

                    // Writes the field through the change info, which gets it by reference
                    // together with the new value.
                    _ChangeInfos[0].UpdateField(this, ref this.magnificationInCurrentView, value);
                }
            }
        }
        #endregion //Properties
    }
}
