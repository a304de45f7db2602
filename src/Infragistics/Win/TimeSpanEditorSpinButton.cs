/*
 * Implements a spin button for the TimeSpan editor that steps the value being edited by one whole
 * unit of the format the text was parsed in. On a click it re-parses the editor's current text,
 * picks the unit (minutes, hours, days, weeks, or days for the standard format), moves to the next
 * whole unit up or down, stores the result through the owner and rewrites the text box. It relies
 * on the editor given at construction being in edit mode on an element whose owner is enabled and
 * writable. It also builds the instance descriptor used for design-time persistence.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;

using Infragistics.Shared;
using Infragistics.Win.UltraWinEditors;

namespace Infragistics.Win
{
    #region TimeSpanEditorSpinButton Class

    /// <summary>
    /// A TimeSpanEditor spin button.
    /// </summary>
    /// <seealso cref="TimeSpanEditor.SpinButtonDisplayStyle"/>
    public class TimeSpanEditorSpinButton : SpinEditorButton
    {
        #region Constructor

        /// <summary>
        /// Every click handler reads state through this editor, so one is required.
        /// </summary>
        internal TimeSpanEditorSpinButton(TimeSpanEditor editor)
            : base()
        {
            if (null == editor)
                throw new ArgumentNullException("editor");

            this.editor = editor;
        }

        #endregion //Constructor

        #region Overrides

        #region CreateInstanceDescriptor

        /// <summary>
        /// Creates an instance descriptor.
        /// </summary>
        /// <param name="context">An ITypeDescriptionContext that is used to provide context within a design container.</param>
        /// <returns>An InstanceDescriptor which can be used to persist a scheduler editor instead of serializing it.</returns>
        protected override InstanceDescriptor CreateInstanceDescriptor(ITypeDescriptorContext context)
        {
            Type type = typeof(TimeSpanEditorSpinButton);

            // A non-empty Key is persisted through the constructor that takes a string. Otherwise
            // the parameterless constructor is described.
            if (null != this.Key && 0 < this.Key.Length)
            {
                return new InstanceDescriptor(
                    type.GetConstructor(new Type[] { typeof(string) }),
                    new object[] { this.Key },
                    false);
            }

            return new InstanceDescriptor(
                type.GetConstructor(new Type[] { }),
                new object[] { },
                false);
        }
        #endregion //CreateInstanceDescriptor	

        #region OnSpinButtonClick

        /// <summary>
        /// Called when a spin button is clicked.
        /// </summary>
        /// <param name="e">An event arg containing the spin button type.</param>
        protected internal override void OnSpinButtonClick(SpinButtonClickEventArgs e)
        {
            // Clicks do nothing unless the editor is editing valid text.
            if (!this.editor.IsInEditMode || !this.editor.IsValid)
                return;

            EmbeddableUIElementBase element = this.editor.ElementBeingEdited;
            EmbeddableEditorOwnerBase owner = element?.Owner;
            object ownerContext = element?.OwnerContext;

            if (owner == null)
                return;

            // A read-only or disabled owner ignores the click and leaves the text as it is.
            if (owner.IsReadOnly(ownerContext) || !owner.IsEnabled(ownerContext))
                return;

            TimeSpanFormatInfo formatInfo = this.editor.CreateFormatInfo();
            object returnObj = formatInfo;

            // The owner may supply its own format info through the extended-info hook. A fresh one
            // is passed in so that the owner receives a default to work from.
            if (owner.GetExtendedInfo(ownerContext, ref returnObj))
                formatInfo = returnObj as TimeSpanFormatInfo;
            else
                formatInfo = this.editor.CreateFormatInfo();

            // NextItem, NextPage and Last decrement the value. Every other button type increments
            // it.
            bool down = (e.ButtonType == SpinButtonItem.NextItem ||
                        e.ButtonType == SpinButtonItem.NextPage ||
                        e.ButtonType == SpinButtonItem.Last);

            TimeSpanFormat format = TimeSpanFormat.Standard;

            // The parse also reports the format the text is in, and that format decides which unit
            // is stepped.
            TimeSpan value = TimeSpanEditor.Parse(this.editor.CurrentEditText, formatInfo, out format);

            // if the display text cant be parsed simply return
            if (value == TimeSpan.MinValue)
                return;

            TimeSpan newValue = value;

            bool fractionNeedsAdjusting = false;
            double refValueInItemType = 0;

            // The divisor stays 1 except for Weeks, so the shared Days/Weeks branch yields plain
            // days for Days.
            int daysPerWeek = 1;
            if (format == TimeSpanFormat.Weeks)
                daysPerWeek = (int)formatInfo.DaysPerWeek;

            switch (format)
            {
                case TimeSpanFormat.Minutes:
                    {
                        refValueInItemType = (double)value.TotalMinutes;
                        fractionNeedsAdjusting = (refValueInItemType - (int)refValueInItemType) > 0;
                        break;
                    }
                case TimeSpanFormat.Hours:
                    {
                        refValueInItemType = (double)value.TotalHours;
                        fractionNeedsAdjusting = (refValueInItemType - (int)refValueInItemType) > 0;
                        break;
                    }
                case TimeSpanFormat.Days:
                case TimeSpanFormat.Weeks:
                    {
                        // Example: 10 days with 7 days per week gives 1.43 weeks, which is
                        // fractional.
                        refValueInItemType = (double)value.TotalDays / daysPerWeek;
                        fractionNeedsAdjusting = (refValueInItemType - (int)refValueInItemType) > 0;
                        break;
                    }
                // The standard format steps by whole days.
                case TimeSpanFormat.Standard:
                default:
                    {
                        refValueInItemType = (double)value.TotalDays;
                        fractionNeedsAdjusting = (refValueInItemType - (int)refValueInItemType) > 0;
                        break;
                    }
            }

            double newValueInItemType = 0;

            // A fractional value snaps to the nearest whole unit in the direction of the step. Up
            // from 2.8 gives 3, while down gives Math.Floor, which is 2. A whole value moves by
            // exactly one unit.
            if (fractionNeedsAdjusting)
            {
                newValueInItemType = Math.Floor(refValueInItemType);
                if (!down)
                    newValueInItemType += 1;
            }
            else
            {
                newValueInItemType = refValueInItemType + (down ? -1 : 1);
            }

            // Converts the stepped unit count back into a TimeSpan. For 1.43 weeks stepped up, the
            // count is 2 weeks, 2 × 7 = 14 days. For Days the multiplier is 1.
            switch (format)
            {
                case TimeSpanFormat.Weeks:
                    {
                        newValueInItemType = newValueInItemType * daysPerWeek;
                        newValue = TimeSpan.FromDays(newValueInItemType);
                        break;
                    }
                case TimeSpanFormat.Days:
                    {
                        newValueInItemType = newValueInItemType * daysPerWeek;
                        newValue = TimeSpan.FromDays(newValueInItemType);
                        break;
                    }
                case TimeSpanFormat.Hours:
                    {
                        newValue = TimeSpan.FromHours(newValueInItemType);
                        break;
                    }
                case TimeSpanFormat.Minutes:
                    {
                        newValue = TimeSpan.FromMinutes(newValueInItemType);
                        break;
                    }
                case TimeSpanFormat.Standard:
                default:
                    {
                        newValue = TimeSpan.FromDays(newValueInItemType);
                        break;
                    }
            }

            // newValue is passed by reference, so the value stored below is whatever this min/max
            // check leaves in it.
            TimeSpanEditor.VerifyMinMax(ref newValue, owner, ownerContext);

            // SetValue
            Type dataType = owner.GetDataType(ownerContext);

            // Plain and nullable TimeSpan columns are handled the same way. A FormattedTimeSpan
            // column differs only in the last flag. Any other data type stores nothing, but the
            // text is still rewritten.
            if (dataType == typeof(TimeSpan) || dataType == typeof(Nullable<TimeSpan>))
            {
                this.editor.SetValue(owner, ownerContext, newValue, format, true);
            }
            else
            if ( dataType == typeof( FormattedTimeSpan ) )
            {
                this.editor.SetValue(owner, ownerContext, newValue, format, false);
            }

            // Uses the parsed format so that the text keeps the unit the user was editing.
            string displayText = TimeSpanEditor.Format(newValue, format, formatInfo);

            // Updates the text without raising a value-changed event, because the value has
            // already been pushed to the owner above.
            this.editor.TextBox.SetTextWithoutFiringValueChangedEvent(displayText);
        }
        #endregion //OnSpinButtonClick

        #endregion //Overrides
        #region Private/Internal Properties

        #region Editor

        /// <summary>
        /// Set once in the constructor and never null. It is the source of edit state, the text box
        /// and format info.
        /// </summary>
        private TimeSpanEditor editor;

        #endregion //Editor

        #endregion //Private/Internal Properties
    }
    #endregion //TimeSpanEditorSpinButton Class
}
