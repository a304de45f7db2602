using System;
using System.Linq;

using System.ComponentModel;

namespace VALSALOR.Tools.OrderedPropertyGrid
{
    /// <summary>
    /// Type converter that sorts the properties shown in the settings grid by
    /// PropertyOrderAttribute.
    /// </summary>
    public class PropertySorter : ExpandableObjectConverter
    {

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {

            // Indicates this type supports properties
            return true;
        }


        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {

            // Get the collection of properties
            PropertyDescriptorCollection propCollection = TypeDescriptor.GetProperties(value, attributes);


            // For storing the order and name
            System.Collections.ArrayList orderedProperties = new System.Collections.ArrayList();
            foreach (PropertyDescriptor pd in propCollection)
            {

                // Check for the custom attribute
                Attribute attribute = pd.Attributes[typeof(PropertyOrderAttribute)];
                if (attribute != null)
                {
                    // Insert the property and index
                    PropertyOrderAttribute poa = (PropertyOrderAttribute)attribute;
                    // Properties without the attribute get order 0 and so sort among those
                    // explicitly given 0.
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));

                }
                else
                {

                    // No attribute, just add
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
                }

            }


            // Perform the actual order using our comparer
            orderedProperties.Sort();


            // Build a string list of the ordered names
            System.Collections.ArrayList propertyNames = new System.Collections.ArrayList();
            foreach (PropertyOrderPair pop in orderedProperties)
            {
                propertyNames.Add(pop.Name);
            }


            // Pass in the ordered list for the PropertyDescriptorCollection to sort by
            return propCollection.Sort((string[])propertyNames.ToArray(typeof(string)));

        }

    }

    /// <summary>
    /// Lower Order values appear first in the grid when the class uses PropertySorter as its
    /// converter.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : System.Attribute
    {

        // Stores the order
        private int _order;


        public PropertyOrderAttribute(int order)
        {
            _order = order;
        }


        public int Order
        {
            get
            {
                return _order;
            }
        }


    }

}
