/*
 * Wraps an existing group so a grid can edit it, report field changes and show validation
 * messages. The constructor keeps the source group's Id and copies its values through the
 * overridden setters, before any handler can be attached. Each setter stores through the base
 * class and raises PropertyChanged only when the value differs, and the count setters also
 * announce the derived total. Validation is answered per column by the IDataErrorInfo indexer, and
 * Error gathers those answers into one text.
 */
using System.ComponentModel;
using System.Text;
using Microsoft.VisualBasic.CompilerServices;

namespace VALSALOR.PlmJobManager.JobServer.ObjectGrouping
{
    // An object group defines a group of SAP PLM objects that are to be processed together
    // This variation of the group has the INotifyPropertyChanged interface so that it
    // can be bound to a grid as a data source.
    public class BindableObjectGroup : ObjectGroup, INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// Selection state used only by the grid; it is not part of the copied group values or of
        /// equality.
        /// </summary>
        private bool selected_lp;

        internal BindableObjectGroup(ObjectGroup objectGroup_p) : base(objectGroup_p.Id)
        {
            // Runs through the overridden setters, so OnPropertyChanged is called here, but no
            // handler is attached yet, so nothing is raised.
            CopyValuesFrom(objectGroup_p);
        }

        #region "Properties"

        public bool Selected
        {
            get { return selected_lp; }

            // Unlike the other setters, this one raises PropertyChanged even when the value is
            // unchanged.
            set
            {
                selected_lp = value;
                OnPropertyChanged("Selected");
            }
        }

        public override string Key
        {
            get { return base.Key; }

            set
            {
                // Compares the untrimmed incoming value with the stored one, which the base setter
                // has already trimmed and turned from null to empty.
                if (!Equals(base.Key, value))
                {
                    base.Key = value;
                    OnPropertyChanged("Key");
                }
            }
        }

        public override string Name
        {
            get { return base.Name; }

            set
            {
                if (!Equals(base.Name, value))
                {
                    base.Name = value;
                    OnPropertyChanged("Name");
                }
            }
        }

        public override string Description
        {
            get { return base.Description; }

            set
            {
                if (!Equals(base.Description, value))
                {
                    base.Description = value;
                    OnPropertyChanged("Description");
                }
            }
        }

        public override int ReferencedObjectCount_ITEM
        {
            get { return base.ReferencedObjectCount_ITEM; }

            // The total ReferencedObjectCount is derived from the three counts, so any of them
            // changing also announces the total for bound columns showing it.
            set
            {
                if (!Equals(base.ReferencedObjectCount_ITEM, value))
                {
                    base.ReferencedObjectCount_ITEM = value;
                    OnPropertyChanged("ReferencedObjectCount_ITEM");
                    OnPropertyChanged("ReferencedObjectCount");
                }
            }
        }

        public override int ReferencedObjectCount_IR
        {
            get { return base.ReferencedObjectCount_IR; }

            set
            {
                if (!Equals(base.ReferencedObjectCount_IR, value))
                {
                    base.ReferencedObjectCount_IR = value;
                    OnPropertyChanged("ReferencedObjectCount_IR");
                    OnPropertyChanged("ReferencedObjectCount");
                }
            }
        }

        public override int ReferencedObjectCount_DS
        {
            get { return base.ReferencedObjectCount_DS; }

            set
            {
                if (!Equals(base.ReferencedObjectCount_DS, value))
                {
                    base.ReferencedObjectCount_DS = value;
                    OnPropertyChanged("ReferencedObjectCount_DS");
                    OnPropertyChanged("ReferencedObjectCount");
                }
            }
        }

        #endregion

        #region "PropertyChanged"

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            // Copying the handler is not needed for the checks here; the test only avoids a null
            // call when no grid has subscribed.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region "IDataErrorInfo Members"

        /// <summary>
        /// Checks only Key, Name and Description; the indexer has no rule for Description, so that
        /// column never adds text. With an empty key the result is "Key: A group key is required."
        /// followed by a line break.
        /// </summary>
        public string Error
        {
            get
            {
                var errorsStringBuilder = new StringBuilder();

                AddErrorForColumn(errorsStringBuilder, "Key");
                AddErrorForColumn(errorsStringBuilder, "Name");
                AddErrorForColumn(errorsStringBuilder, "Description");

                return errorsStringBuilder.ToString();
            }
        }

        private void AddErrorForColumn(StringBuilder errorsStringBuilder, string columnName)
        {
            // Goes through the explicit interface indexer, the only way to reach it from inside
            // the class.
            string error = ((IDataErrorInfo)this)[columnName];

            if (!string.IsNullOrEmpty(error))
            {
                errorsStringBuilder.AppendFormat("{0}: ", columnName).AppendLine(error);
            }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get
            {
                // The true argument makes the column name match case-insensitively, so "key" and
                // "KEY" are treated the same as "Key".
                if (Operators.CompareString(columnName, "Key", true) == 0)
                {
                    // Key never returns null, so an empty key or one that was all whitespace
                    // before trimming is reported as missing.
                    if (string.IsNullOrEmpty(Key))
                    {
                        return "A group key is required.";
                    }
                    if (Key.Length > 128)
                    {
                        return "The group key is limited to 128 characters.";
                    }
                }
                else if (Operators.CompareString(columnName, "Name", true) == 0)
                {
                    // Name may be empty; only its length is limited, for example 256 characters
                    // fails and 255 passes.
                    if (Name.Length > 255)
                    {
                        return "The name is limited to 255 characters.";
                    }
                }

                // An empty string tells the binding that the column is valid, and Error skips it.
                return string.Empty;
            }
        }

        #endregion

    }
}
