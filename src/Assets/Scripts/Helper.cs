using System.IO;
using System.Xml;
using System.Xml.Serialization;
using UnityEngine;
public static class Helper
{
    //Serialize(saving) with this code
    public static string Serialize<type>(this type toSerialize)
    {
        XmlSerializer xmlserializer = new XmlSerializer(typeof(type));
        StringWriter writer = new StringWriter();
        xmlserializer.Serialize(writer, toSerialize);
        return writer.ToString();
    }
    //Deserialize(loading) with this code
    public static type Deserialize<type>(this string toDeserialize)
    {
        XmlSerializer xmlserializer = new XmlSerializer(typeof(type));
        StringReader reader = new StringReader(toDeserialize);
        XmlReaderSettings settings = new XmlReaderSettings();
        settings.DtdProcessing = DtdProcessing.Prohibit;
        settings.XmlResolver = null;
        return (type)xmlserializer.Deserialize(XmlReader.Create(reader, settings));
    }
}
