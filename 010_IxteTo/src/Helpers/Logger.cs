using System.Diagnostics;

namespace IxteTo
{
    /// <summary>
    /// A named log: each text goes to the trace listeners under the log's name.
    /// </summary>
    public class Logger
    {
        readonly string m_name;

        public Logger(string name)
        {
            m_name = name;
        }

        public void LogText(string text)
        {
            Trace.WriteLine(text, m_name);
        }
    }
}
