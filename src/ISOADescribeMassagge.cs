/*
 * Contract for types that return a description as an XmlDocument.
 */
using System.Xml;
namespace MimeDor
{
    public interface ISOADescribeMassagge
    {
        XmlDocument GetSOADescribeMassage();
    }
}
