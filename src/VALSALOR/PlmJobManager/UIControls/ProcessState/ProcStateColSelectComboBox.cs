/*
 * A combo editor that lists process-state columns from a global value list and tracks the chosen
 * one. The list is rebuilt at construction and before every drop-down, and the previous choice is
 * reselected by Name after each rebuild. A selection change raises ProcStateColSelected and saves
 * the choice as the user default. LoadOrSaveValue restores or stores that choice by Name, under
 * the control's Name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using VALSALOR.PlmJobManager.JobServer;
using VALSALOR.PlmJobManager.JobServer.ProcessState;
using VALSALOR.Tools;
using Infragistics.Win;
using Infragistics.Win.UltraWinEditors;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.UIControls.ProcessState
{
    public class ProcStateColSelectComboBox : UltraComboEditor, IProcStateColSelector
    {
        /// <summary>
        /// Backing delegate for ProcStateColSelected, updated by the custom add and remove
        /// accessors below.
        /// </summary>
        private IProcStateColSelector.ProcStateColSelectedEventHandler ProcStateColSelectedEvent;

        public ProcStateColSelectComboBox()
        {
            BeforeDropDown += ProcStateColSelectToolStripComboBox_DropDown;
            // On losing focus, empty text falls back to the first item in the list.
            LostFocus += ProcStateColSelectToolStripComboBox_TextChanged;
            SelectionChanged += ProcStateColSelectToolStripComboBox_SelectedIndexChanged;
            {
                var withBlock = this;
                withBlock.AutoSize = true;
                withBlock.MaxDropDownItems = 30;
                // If the global value list is not yet set, the items stay empty and the
                // first-available lookups return a default ProcStateCol.
                LoadProcStateCols();
            }
        }

        public ProcStateCol SelectedProcStateCol
        {
            get { return SelectedProcStateColItemGet(); }
            // The setter reloads the items before matching by Name. If no item matches, the
            // selection is left as it was.
            set { SelectedProcStateColItemSet(value, true); }
        }

        public event IProcStateColSelector.ProcStateColSelectedEventHandler ProcStateColSelected
        {
            add
            {
                var oldHandler = ProcStateColSelectedEvent;
                IProcStateColSelector.ProcStateColSelectedEventHandler eventVal, newHandler;
                // This compare-exchange loop retries whenever another thread changed the delegate
                // between the read and the write, so concurrent subscriptions are not lost.
                do
                {
                    eventVal = oldHandler;
                    newHandler = (IProcStateColSelector.ProcStateColSelectedEventHandler)System.Delegate.Combine(eventVal, value);
                    oldHandler = System.Threading.Interlocked.CompareExchange(ref ProcStateColSelectedEvent, newHandler, eventVal);
                }
                while (oldHandler != eventVal);
            }
            remove
            {
                var oldHandler = ProcStateColSelectedEvent;
                IProcStateColSelector.ProcStateColSelectedEventHandler eventVal, newHandler;
                do
                {
                    eventVal = oldHandler;
                    newHandler = (IProcStateColSelector.ProcStateColSelectedEventHandler)System.Delegate.Remove(eventVal, value);
                    oldHandler = System.Threading.Interlocked.CompareExchange(ref ProcStateColSelectedEvent, newHandler, eventVal);
                }
                while (oldHandler != eventVal);
            }
        }

        public void LoadOrSaveValue(LoadOrSave_Action loadOrSave)
        {
            // Both load actions read the stored value under the control's Name and select the
            // result by Name, passing the first item's Name as the last argument. Every other
            // action writes the current selection's Name.
            if ((loadOrSave == LoadOrSave_Action.LoadDefault) | (loadOrSave == LoadOrSave_Action.UserDefaultLoad))
            {
                SelectedProcStateCol = new ProcStateCol(JF_Tools_Form_mod.VarOrg_SaveRestore_Value(loadOrSave, Name, "", ProcStateColFirstAvailableGet().Name));
            }
            else
            {
                JF_Tools_Form_mod.VarOrg_SaveRestore_Value(loadOrSave, Name, SelectedProcStateCol.Name, "");
            }
        }

        private void ProcStateColSelectToolStripComboBox_DropDown(object sender, EventArgs e)
        {
            LoadProcStateCols();
        }

        private void ProcStateColSelectToolStripComboBox_TextChanged(object sender, EventArgs e)
        {
            // CompareString treats null the same as an empty string, so both cases lead to the
            // fallback.
            if (Operators.CompareString(Text, string.Empty, false) == 0)
            {
                SelectedProcStateCol = ProcStateColFirstAvailableGet();
            }
        }

        private void ProcStateColSelectToolStripComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Copying the delegate to a local keeps an unsubscribe between the check and the call
            // from leaving it null.
            var handler = ProcStateColSelectedEvent;
            if (handler != null)
            {
                handler(this, new ProcStateColSelectedEventArgs(SelectedProcStateCol));
            }
            LoadOrSaveValue(LoadOrSave_Action.UserDefaultSave);
        }

        private void LoadProcStateCols()
        {
            if (GlobalInststances.JobControl_ProcStateCol_ValueList is object)
            {
                // The current choice is captured before Items.Clear discards it. It is reselected
                // with reloading turned off, because reloading from inside the reselect would
                // recurse back into this method.
                var valSel = SelectedProcStateCol;
                var items = GlobalInststances.JobControl_ProcStateCol_ValueList.ValueListItems.ValueList.ValueListItems.OfType<ValueListItem>().ToList();
                Items.Clear();
                foreach (var item in items)
                {
                    // Each item's DataValue becomes the ProcStateCol itself, which is why the
                    // getters read DataValue back as a ProcStateCol.
                    Items.Add(new ProcStateCol(item.DataValue.ToString(), item.DisplayText));
                }
                SelectedProcStateColItemSet(valSel, false);
            }
        }

        private ProcStateCol ProcStateColFirstAvailableGet()
        {
            if (Items.Count > 0)
            {
                return (ProcStateCol)Items[0].DataValue;
            }
            else
            {
                return new ProcStateCol();
            }
        }

        private ProcStateCol SelectedProcStateColItemGet()
        {
            if (SelectedItem is object)
            {
                var _tmp_object = SelectedItem.DataValue;
                var val_def = new ProcStateCol();
                return JF_Tools.CTypeTryDefault<ProcStateCol>(_tmp_object, ref val_def);
            }
            else
            {
                return new ProcStateCol();
            }
        }

        /// <summary>
        /// A null argument does nothing.
        /// </summary>
        private void SelectedProcStateColItemSet(ProcStateCol procStateCol, bool loadProcStateCols = true)
        {
            if (procStateCol is object)
            {
                if (loadProcStateCols)
                {
                    LoadProcStateCols();
                }
                var items = Items.GetEnumerator();
                while (items.MoveNext())
                {
                    var item = items.Current;
                    var _tmp_object = item.DataValue;
                    var val_def = new ProcStateCol();
                    // The match is case-sensitive on Name only and the first match wins. Without a
                    // match, SelectedItem is not assigned here.
                    if (Operators.CompareString(JF_Tools.CTypeTryDefault<ProcStateCol>(_tmp_object, ref val_def).Name, procStateCol.Name, false) == 0)
                    {
                        SelectedItem = item;
                        break;
                    }
                }
            }
        }
    }
}
