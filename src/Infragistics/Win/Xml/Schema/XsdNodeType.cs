/*
 * Names the eight kinds of XSD schema node, each with a fixed number from 0 to 7.
 */
namespace Infragistics.Win.Xml.Schema
{
    internal enum XsdNodeType
    {
        Attribute = 0,
        AttributeGroup = 1,
        ComplexType = 2,
        Element = 3,
        Extension = 4,
        Group = 5,
        Restriction = 6,
        SimpleType = 7
    }
}
