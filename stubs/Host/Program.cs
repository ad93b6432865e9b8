// Stand-in for the trading platform (the host), which is not available here: it creates a plug-in
// as COM would, by ProgId, CLSID or class name, plays the host's side of its interfaces by
// printing every call it receives, and turns typed commands into the host's calls.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;

namespace Host
{
    public static class Program
    {
        [STAThread]
        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.WriteLine("usage: Host.exe <ProgId | CLSID | class name>");
                return 1;
            }
            object plugin = CreateObject(args[0]);
            if (plugin == null)
            {
                Console.WriteLine("no class found for " + args[0]);
                return 1;
            }
            // As in the platform, the plug-in is called on a thread that pumps window messages;
            // the typed commands are read on another and run on that one.
            var session = Session.For(plugin, Console.Out);
            var ui = new System.Windows.Forms.Control();
            ui.CreateControl();
            new System.Threading.Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null && (bool)ui.Invoke(new Func<bool>(() => session.Execute(line))))
                {
                }
                ui.BeginInvoke(new Action(System.Windows.Forms.Application.ExitThread));
            }) { IsBackground = true }.Start();
            System.Windows.Forms.Application.Run();
            try
            {
                session.Close();
            }
            catch (Exception ex)
            {
                Console.WriteLine("error: " + ex.GetType().Name + ": " + ex.Message);
            }
            return 0;
        }

        /// <summary>
        /// Creates the class whose ProgId, Guid or full name is the given name, from the assemblies
        /// in the host program's folder.
        /// </summary>
        public static object CreateObject(string name)
        {
            Guid clsid;
            bool by_guid = Guid.TryParse(name, out clsid);
            foreach (var file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
            {
                Type[] types;
                try
                {
                    types = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    types = ex.Types.Where(t => t != null).ToArray();
                }
                catch (Exception)
                {
                    continue;
                }
                foreach (var type in types.Where(t => t.IsClass && !t.IsAbstract))
                {
                    var prog_id = type.GetCustomAttribute<ProgIdAttribute>();
                    var guid = type.GetCustomAttribute<GuidAttribute>();
                    if (type.FullName == name || (prog_id != null && prog_id.Value == name)
                        || (by_guid && guid != null && Guid.Parse(guid.Value) == clsid))
                        return Activator.CreateInstance(type);
                }
            }
            return null;
        }
    }

    /// <summary>
    /// The host's side of one created object: takes typed commands, one a line.
    /// </summary>
    public abstract class Session
    {
        protected readonly TextWriter Out;

        /// <summary>The text of the command line after its first word.</summary>
        protected string Rest { get; private set; }

        protected Session(TextWriter output)
        {
            Out = output;
        }

        public static Session For(object plugin, TextWriter output)
        {
            if (plugin is ATPluginInterfaceInterop.MTPA_ITradingPlugin)
                return new TradingHost((ATPluginInterfaceInterop.MTPA_ITradingPlugin)plugin, output);
            if (plugin is PRILEDEX.ITS_APIInterface)
                return new ApiHost((PRILEDEX.ITS_APIInterface)plugin, output);
            if (plugin is DorroNia.ItsSupplier)
                return new FeedHost((DorroNia.ItsSupplier)plugin, output);
            if (plugin is ATPluginInterfaceInterop.MTPA_ITradingPluginPropertiesWindow2)
                return new PropertiesHost((ATPluginInterfaceInterop.MTPA_ITradingPluginPropertiesWindow2)plugin, output);
            throw new ArgumentException("the host has no part for " + plugin.GetType().FullName);
        }

        /// <summary>Runs one command line; false ends the session.</summary>
        public bool Execute(string line)
        {
            // Words are split at spaces; a quoted argument ("ESZ6 C4600") stands as one.
            var words = Regex.Matches(line, "\"([^\"]*)\"|\\S+").Cast<Match>().Select(m => m.Groups[1].Success ? m.Groups[1].Value : m.Value).ToArray();
            if (words.Length == 0)
                return true;
            if (words[0] == "quit")
                return false;
            Rest = line.Trim().Substring(words[0].Length).Trim();
            try
            {
                if (!Run(words[0], words.Skip(1).ToArray()))
                    Print("unknown command: " + words[0]);
            }
            catch (Exception ex)
            {
                var inner = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                Print("error: " + inner.GetType().Name + ": " + inner.Message);
            }
            return true;
        }

        protected abstract bool Run(string command, string[] args);

        public virtual void Close()
        {
        }

        protected void Print(string text)
        {
            lock (Out)
                Out.WriteLine(text);
        }

        /// <summary>Prints a call the host received, with its values.</summary>
        protected void Call(string name, params object[] values)
        {
            Print("<- " + name + "(" + string.Join(", ", values.Select(Show)) + ")");
        }

        /// <summary>The value of a NAME=VALUE argument.</summary>
        protected static string Option(string[] a, string name, string otherwise = null)
        {
            return a.Where(w => w.StartsWith(name + "=")).Select(w => w.Substring(name.Length + 1)).DefaultIfEmpty(otherwise).First();
        }

        protected static double Number(string text)
        {
            return double.Parse(text, CultureInfo.InvariantCulture);
        }

        /// <summary>A time given in UTC.</summary>
        protected static DateTime Time(string text)
        {
            return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
        }

        protected static string Show(object value)
        {
            if (value == null) return "null";
            if (value is string) return "\"" + value + "\"";
            if (value is byte[]) return "bytes[" + ((byte[])value).Length + "]";
            if (value is Array) return "[" + string.Join(", ", ((Array)value).Cast<object>().Select(Show)) + "]";
            var type = value.GetType();
            if (type.IsValueType && !type.IsPrimitive && !type.IsEnum && type != typeof(DateTime) && type != typeof(decimal))
                return "{" + string.Join(", ", type.GetFields().Select(f => f.Name + "=" + Show(f.GetValue(value)))) + "}";
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
