/*
 * Holds a server login and saves one per context as XML under the user's application data folder.
 * Equality covers all four fields, so two logins loaded from different contexts compare equal when
 * they match. Load never throws: any failure gives an empty LoginParams whose IsFull is false.
 * Utils turns values into XML text and back with XmlSerializer.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace DORSANIX.Common
{
    /// <summary>
    /// What a login to the DORSANIX server holds.
    /// </summary>
    [Serializable]
    public class LoginParams
    {
        public string Server { get; set; }
        public int Port { get; set; }
        public string User { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// True only when server, user and password are non-empty and the port is positive.
        /// </summary>
        public bool IsFull
        {
            get { return !string.IsNullOrEmpty(Server) && Port > 0 && !string.IsNullOrEmpty(User) && !string.IsNullOrEmpty(Password); }
        }

        public override bool Equals(object obj)
        {
            var other = obj as LoginParams;
            // Strings are compared ordinally and case-sensitively.
            return other != null && Server == other.Server && Port == other.Port && User == other.User && Password == other.Password;
        }

        public override int GetHashCode()
        {
            // Joins the same four fields that Equals compares, so equal logins hash alike.
            return (Server + "|" + Port + "|" + User + "|" + Password).GetHashCode();
        }

        public static bool operator ==(LoginParams left, LoginParams right)
        {
            // This calls the static object.Equals: two nulls are equal, one null is not, and
            // otherwise left.Equals(right) decides.
            return Equals(left, right);
        }

        public static bool operator !=(LoginParams left, LoginParams right)
        {
            return !Equals(left, right);
        }
    }

    /// <summary>
    /// Login parameters saved per context ("Trading", "Feed") in the user's application data.
    /// </summary>
    public static class ParamsStorage
    {
        static string FileOf(string context)
        {
            // For context "Trading" this is the DORSANIX folder under ApplicationData, file
            // Trading.xml.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "DORSANIX", context + ".xml");
        }

        /// <summary>The saved parameters of the context, or empty ones when none were saved.</summary>
        public static LoginParams Load(string context)
        {
            try
            {
                // A missing file, unreadable text or XML that does not fit LoginParams all fall to
                // the catch.
                return Utils.FromString<LoginParams>(File.ReadAllText(FileOf(context)));
            }
            catch (Exception)
            {
                return new LoginParams();
            }
        }

        public static void Save(string context, LoginParams login)
        {
            // The folder is created first, since WriteAllText does not create it; the file is
            // replaced if present.
            Directory.CreateDirectory(Path.GetDirectoryName(FileOf(context)));
            File.WriteAllText(FileOf(context), Utils.AsString(login));
        }
    }

    /// <summary>
    /// Values as the text the host keeps: their XML.
    /// </summary>
    public static class Utils
    {
        public static T FromString<T>(string text)
        {
            using (var reader = new StringReader(text))
                return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
        }

        public static string AsString<T>(T value)
        {
            var text = new StringBuilder();
            // No XML declaration, and the empty namespace set drops the xsi and xsd attributes,
            // leaving a bare element.
            using (var writer = XmlWriter.Create(text, new XmlWriterSettings { OmitXmlDeclaration = true }))
                new XmlSerializer(typeof(T)).Serialize(writer, value, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
            return text.ToString();
        }
    }
}
