using System.IO;
using System.Xml;
using System.Xml.Serialization;
using NoiseFigure;


namespace FileOperations
{
    #region fileOJ

    public class SaveSetupInToXMLFile
    {
        /// <summary>
        /// The whole setup is written as XML; an existing file is overwritten.
        /// </summary>
        public static void SaveSetUp(string fileName, Parameters.ParameterInstances parameterInstanceObj)
        {

            XmlSerializer serializer = new XmlSerializer(typeof(Parameters.ParameterInstances));
            TextWriter textWriter = new StreamWriter(fileName);
            serializer.Serialize(textWriter, parameterInstanceObj);
            textWriter.Close();
        }

        public static void RecallSetUp(string fileName)
        {            
            XmlSerializer serializer = new XmlSerializer(typeof(Parameters.ParameterInstances));
            TextReader textReader = new StreamReader(fileName);
            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DTDs are refused and no resolver is set, so external entities in the file are never
            // fetched.
            readerSettings.DtdProcessing = DtdProcessing.Prohibit;
            readerSettings.XmlResolver = null;
            XmlReader xmlReader = XmlReader.Create(textReader, readerSettings);
            Parameters.ParameterInstances XMLfile;
            XMLfile = (Parameters.ParameterInstances)serializer.Deserialize(xmlReader);
            xmlReader.Close();
            textReader.Close();
         }  
    }
    #endregion


}
