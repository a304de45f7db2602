/*
 * Objects that write themselves to an XML file at the given path.
 */
namespace JobManager.CmdTools.QuaneTo_2012_03
{

    public interface IXmlSerializableObject
    {
        void SerializeTo(string xmlFileDPNE);
    }
}
