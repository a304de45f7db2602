/*
 * Describes the XmlSerializer shape of a model document: a "model" root holding one "attributes"
 * element, which holds a list of "attribute" elements, each with a name and its text. The
 * constructors create the nested attributes object and its empty list, so a new model accepts
 * entries at once.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
namespace JobManager.CmdTools.NxDataProcessing_2013_09
{
    [XmlRoot(ElementName = "model")]
    public class StepToNxXmlModel
    {
        private StepToNxAttributes _StepToNxAttributes;

        [XmlElement(ElementName = "attributes")]
        public StepToNxAttributes StepToNxAttributes
        {
            get {
                return _StepToNxAttributes;
            }
            set {
                _StepToNxAttributes = value;
            }
        }
        public StepToNxXmlModel()
        {
            this.StepToNxAttributes = new StepToNxAttributes();
        }
    }

    [XmlRoot(ElementName = "attributes")]
    public class StepToNxAttributes
    {
        private System.Collections.Generic.List<StepToNxAttribute> _attribute;
        public StepToNxAttributes()
        {
            attribute = new System.Collections.Generic.List<StepToNxAttribute>();
        }
        /// <summary>
        /// XmlElement on a list writes each item as a repeated attribute element directly under
        /// attributes, with no extra wrapper element.
        /// </summary>
        [XmlElement(ElementName = "attribute")]
        public System.Collections.Generic.List<StepToNxAttribute> attribute
        {
            get {
                return _attribute;
            }
            set {
                _attribute = value;
            }
        }
    }

    [XmlRoot(ElementName = "attribute")]
    public class StepToNxAttribute
    {
        private string _Name;
        private string _Text;
        public StepToNxAttribute()
        {
        }

        [XmlAttribute("name")]
        public string Name
        {
            get {
                return _Name;
            }
            set {
                _Name = value;
            }
        }
        /// <summary>
        /// XmlText makes this the element's inner text, giving the form &lt;attribute
        /// name="..."&gt;text&lt;/attribute&gt;.
        /// </summary>
        [XmlText]
        public string Text
        {
            get {
                return _Text;
            }
            set {
                _Text = value;
            }
        }
    }
}
