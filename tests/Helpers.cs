using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Xunit;

namespace Tests
{
    /// <summary>What a host stand-in session prints, line by line, with waits for lines to come.</summary>
    public class Log : TextWriter
    {
        readonly List<string> m_lines = new List<string>();
        readonly StringBuilder m_line = new StringBuilder();

        public string Echo = Environment.GetEnvironmentVariable("TEST_ECHO");

        public override Encoding Encoding { get { return Encoding.UTF8; } }

        public override void Write(char value)
        {
            lock (m_lines)
            {
                if (value == '\n') { m_lines.Add(m_line.ToString().TrimEnd('\r')); if (Echo != null) File.AppendAllText(Echo, m_lines.Last() + "\n"); m_line.Clear(); Monitor.PulseAll(m_lines); }
                else m_line.Append(value);
            }
        }

        public string[] Lines { get { lock (m_lines) return m_lines.ToArray(); } }

        public string[] Matching(string text) { return Lines.Where(l => l.Contains(text)).ToArray(); }

        /// <summary>Waits for a line that has every one of the texts, and returns it; window messages are pumped meanwhile.</summary>
        public string WaitFor(params string[] texts)
        {
            return WaitFor(0, texts);
        }

        /// <summary>Waits for such a line at or after the given line number.</summary>
        public string WaitFor(int from, params string[] texts)
        {
            var deadline = DateTime.UtcNow.AddSeconds(15);
            while (true)
            {
                lock (m_lines)
                {
                    var line = m_lines.Skip(from).FirstOrDefault(l => texts.All(l.Contains));
                    if (line != null) return line;
                    if (DateTime.UtcNow > deadline)
                        throw new TimeoutException("no line with " + string.Join(" and ", texts) + " in:\n" + string.Join("\n", m_lines));
                    Monitor.Wait(m_lines, 20);
                }
                Application.DoEvents();
            }
        }
    }

    /// <summary>Plays a user at the windows: each step waits until its form is the topmost one open, then acts on it.</summary>
    public static class Ui
    {
        public static Task Script(params Tuple<string, Action<Form>>[] steps)
        {
            return Task.Run(() =>
            {
                foreach (var step in steps)
                {
                    var form = Wait(step.Item1);
                    form.Invoke((MethodInvoker)(() => { }));
                    form.BeginInvoke(step.Item2, form);
                    Thread.Sleep(300);
                }
            });
        }

        public static Tuple<string, Action<Form>> Step(string form, Action<Form> act)
        {
            return Tuple.Create(form, act);
        }

        static Form Wait(string type_name)
        {
            var deadline = DateTime.UtcNow.AddSeconds(20);
            while (DateTime.UtcNow < deadline)
            {
                var forms = Application.OpenForms.Cast<Form>().Where(f => f.Visible && f.IsHandleCreated).ToArray();
                if (forms.Length > 0 && forms.Last().GetType().Name == type_name)
                    return forms.Last();
                Thread.Sleep(50);
            }
            throw new TimeoutException("no " + type_name + " window");
        }

        /// <summary>Pumps window messages until the condition holds.</summary>
        public static void Until(Func<bool> condition, [CallerLineNumber] int line = 0)
        {
            var deadline = DateTime.UtcNow.AddSeconds(15);
            while (!condition())
            {
                Assert.True(DateTime.UtcNow < deadline, "timed out at line " + line);
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
        }

        public static void Click(object owner, string field)
        {
            Get<Button>(owner, field).PerformClick();
        }

        /// <summary>Clicks the button with the given text on a message box.</summary>
        public static void Answer(Form box, string text)
        {
            box.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == text).PerformClick();
        }
    }
}
