/*
 * Extension methods that turn any object into an XML string with XmlSerializer and back; the same
 * type argument must be used both ways, since the serializer is built from typeof(T).
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
public static class Helper
{
    //Serialize(saving) with this code
    public static string Serialize<T>(this T toSerialize)
    {
        XmlSerializer xmlserializer = new XmlSerializer(typeof(T));
        StringWriter writer = new StringWriter();
        xmlserializer.Serialize(writer, toSerialize);
        return writer.ToString();
    }
    //Deserialize(loading) with this code
    public static T Deserialize<T>(this string toDeserialize)
    {
        XmlSerializer xmlserializer = new XmlSerializer(typeof(T));
        StringReader reader = new StringReader(toDeserialize);
        XmlReaderSettings settings = new XmlReaderSettings();
        // With DTDs prohibited, input holding a document type declaration throws instead of being
        // processed.
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        return (T)xmlserializer.Deserialize(XmlReader.Create(reader, settings));
    }
}
