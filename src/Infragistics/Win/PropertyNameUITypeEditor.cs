using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using Infragistics.Shared;
using System.Collections.Generic;

namespace Infragistics.Win
{
	/// <summary>
	/// Dynamically generates a list of valid property names from its context.
	/// </summary>
	public abstract class PropertyNameUITypeEditor : UITypeEditorListBase
	{
        /// <summary>
        /// Returns the object to which this collection belongs.
        /// </summary>
        /// <param name="context">The context to use</param>
        public abstract object GetObject( Object context );

        /// <summary>
        /// Gets a list of valid property names to display in the DropDownControl.
        /// </summary>
        /// <param name="context">An ITypeDescriptorContext that can be used to gain additional context information. May be null.</param>
        /// <param name="provider">An IServiceProvider that this editor can use to obtain services.</param>
        /// <param name="value">The object whose property name we're editing.</param>
        /// <param name="currentEntry">A reference parameter indicating the current entry in the list to select. This will
        /// probably match the strValue parameter.</param>
        /// <returns>An array.</returns>
        protected override object[] GetListItems(ITypeDescriptorContext context, IServiceProvider provider, object value, ref object currentEntry)
        {
            // Multi-selection arrives as an array instance; each element is handled on its own so
            // only names common to all are offered.
            List<string> names = new List<string>();
            List<object> nonArrayList = new List<object>();

            // A null context throws here, despite the parameter documentation saying it may be
            // null.
            if (context.Instance is Array)
            {
                Array contextArray = context.Instance as Array;
                foreach (object item in contextArray)
                {
                    nonArrayList.Add(item);
                }
            }
            else
                nonArrayList.Add(context.Instance);

            List<object> objects = this.GetObjectsFromInstances(nonArrayList);

            names = PropertyNameUITypeEditor.GetCommonPropertyList(objects);

            if (value != null)
            {
                // The current entry is only preselected when its text matches a listed name;
                // otherwise the parameter is left as passed.
                if (names.Contains(value.ToString()))
                {
                    currentEntry = value;
                }
            }
            return names.ToArray();
        }

        /// <summary>
        /// Determine if the indicated item is valid.
        /// </summary>
        /// <param name="context">The context of the edit.</param>
        /// <param name="provider">A provider that this editor may use for additional services.</param>
        /// <param name="value">The object to edit.</param>
        /// <param name="selectedEntry">The selected item</param>
        /// <returns>The selected item.</returns>
        protected override object ValidateEditItem(ITypeDescriptorContext context, IServiceProvider provider, object value, object selectedEntry)
        {
            return selectedEntry;
        }

        /// <summary>
        /// Converts a list of UltraGridRows or ValueListItems into a list of UltraGridColumns or the ValueLists to
        /// which these items belong, respectively.
        /// </summary>
        /// <param name="instanceList">The original list of items (Rows or ValueListItems).</param>
        /// <returns>The list containing the converted items.</returns>
        private List<object> GetObjectsFromInstances(List<object> instanceList)
        {
            List<object> objectList = new List<object>(instanceList.Count);

            foreach (object item in instanceList)
            {
                // A null result is kept in the list and skipped later when names are intersected.
                objectList.Add(this.GetObject(item));
            }

            return objectList;
        }

        /// <summary>
        /// Compares a list of columns or valuelist for viable common properties.
        /// </summary>
        /// <param name="objectsList">The list to compare</param>
        /// <returns>A list of common properties</returns>
        protected static List<string> GetCommonPropertyList(List<object> objectsList)
        {
            // Only properties marked Bindable on the first object are candidates; each later
            // object removes names it lacks or does not mark Bindable.
            List<string> propertyNames = new List<string>();

            // No objects gives an empty list.
            if (objectsList.Count == 0)
            {
                return propertyNames;
            }

            // The first object must not be null; TypeDescriptor would throw for it, whereas later
            // nulls are skipped.
            object instance = objectsList[0];

            PropertyDescriptorCollection properties = TypeDescriptor.GetProperties(instance);
            foreach (PropertyDescriptor descriptor in properties)
            {
                BindableAttribute attr = descriptor.Attributes[typeof(BindableAttribute)] as BindableAttribute;
                if (null != attr && attr.Bindable)
                    propertyNames.Add(descriptor.Name);
            }

            for (int i = 1; i < objectsList.Count; i++)
            {
                instance = objectsList[i];
                if (null == instance)
                    continue;

                properties = TypeDescriptor.GetProperties(instance);
                // Walks backwards so RemoveAt does not shift entries still to be checked.
                for (int j = propertyNames.Count - 1; 0 <= j; j--)
                {
                    string propertyName = propertyNames[j];
                    // The name lookup ignores case, so a differently cased property on a later
                    // object still counts as common.
                    PropertyDescriptor descriptor = properties.Find(propertyName, true);

                    if (null == descriptor)
                    {
                        propertyNames.RemoveAt(j);
                    }
                    else
                    {
                        BindableAttribute attr = descriptor.Attributes[typeof(BindableAttribute)] as BindableAttribute;
                        if (null == attr || false == attr.Bindable)
                            propertyNames.RemoveAt(j);
                    }
                }
            }

            // Names are returned in sorted order regardless of their declared order.
            propertyNames.Sort();
            return propertyNames;
        }
    }
}
