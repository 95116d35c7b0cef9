/*
 * Saves a Parameters.ParameterInstances object to an XML file and loads values from such a file
 * back into an existing instance. SaveSetUp serializes the whole object with XmlSerializer.
 * RecallSetUp first deserializes into a temporary object. It then uses reflection to copy each
 * field's Value into the caller's object, so the caller keeps its own field objects.
 */
using System.IO;
using System.Reflection;
using System.Xml;
using System.Xml.Serialization;


namespace FileOperations
{
    public class SaveSetupInToXMLFile
    {
        public static void SaveSetUp(string fileName, Parameters.ParameterInstances parameterInstanceObj)
        {

            XmlSerializer serializer = new XmlSerializer(typeof(Parameters.ParameterInstances));
            // StreamWriter creates the file, or overwrites it if it already exists.
            TextWriter textWriter = new StreamWriter(fileName);
            serializer.Serialize(textWriter, parameterInstanceObj);
            // Closing flushes the buffered XML to disk.
            textWriter.Close();
        }

        /// <summary>
        /// Every recalled value goes through SetValue into the program's own instances; the loaded
        /// file data is not in the file and stays as it is. A file that cannot be read changes
        /// nothing.
        /// </summary>
        public static void RecallSetUp(string fileName, Parameters.ParameterInstances parameterInstanceObj)
        {            
            XmlSerializer serializer = new XmlSerializer(typeof(Parameters.ParameterInstances));
            TextReader textReader = new StreamReader(fileName);
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // Any document that contains a DTD makes deserialization fail, and the reader resolves
            // no external resources.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            XmlReader xmlReader = XmlReader.Create(textReader, readerSettings);
            Parameters.ParameterInstances recalledSetup;
            try
            {
                recalledSetup = (Parameters.ParameterInstances)serializer.Deserialize(xmlReader);
            }
            finally
            {
                xmlReader.Close();
                textReader.Close();
            }
            // Only public instance fields are visited, because GetFields with no arguments returns
            // only those.
            foreach (FieldInfo field in typeof(Parameters.ParameterInstances).GetFields())
            {
                if (field.IsDefined(typeof(XmlIgnoreAttribute), false))
                    continue;
                // The field's type is expected to have a public Value property. The value is read
                // from the recalled field and written into the matching field object of
                // parameterInstanceObj.
                PropertyInfo valueProperty = field.FieldType.GetProperty("Value");
                valueProperty.SetValue(field.GetValue(parameterInstanceObj), valueProperty.GetValue(field.GetValue(recalledSetup), null), null);
            }
         }  
    }


}
