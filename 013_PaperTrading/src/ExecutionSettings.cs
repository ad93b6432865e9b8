/*
 * Holds the user-editable lower and upper communication delay as two integers, with a static
 * helper that writes them to an XML string and reads them back. Both Serialize and Deserialize
 * return null for null input and otherwise round-trip through XmlSerializer.
 */
using System;
using System.Xml.Serialization;
using System.IO;

namespace PaperTrading
{
    /// <summary>
    /// User editable colection of params which defines simulated orders execution time etc.
    /// </summary>
    [Serializable]
    public class ExecutionSettings
    {
        /// <summary>
        /// Neither this class nor its serializer checks that the minimum is at most the maximum.
        /// </summary>
        public int MinCommunicationDelay { get; set; }

        public int MaxCommunicationDelay { get; set; }
    }

    public class ExecutionSettingsSerializer
    {
        public static string Serialize(ExecutionSettings Data)
        {
            if (Data == null)
                return null;
            // FromTypes returns an array holding one serializer for each type given, so index 0 is
            // the ExecutionSettings serializer.
            var _s = XmlSerializer.FromTypes(new Type[] {typeof(ExecutionSettings)})[0];
            using(var writer = new StringWriter())
            {
                _s.Serialize(writer, Data);
                return writer.ToString();
            }
        }

        public static ExecutionSettings Deserialize(string Data)
        {
            if (Data == null)
                return null;

            var _s = XmlSerializer.FromTypes(new Type[] { typeof(ExecutionSettings) })[0];
            // Malformed or mismatched XML makes XmlSerializer throw InvalidOperationException
            // rather than return null.
            using(var reader = new StringReader(Data))
                return (ExecutionSettings)_s.Deserialize(reader);
        }
    }
}
