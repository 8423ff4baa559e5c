// Stand-in for the phone (screen): the app's console. Lines starting with "!!! " (what the other stand-ins say to
// the user: toasts, opened links, dialled numbers, notifications) become notices at the top of the next render;
// every other line is a debug log line, written to the file named by TALVAVIO_LOG or dropped.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Phone
{
    class PhoneConsole : TextWriter
    {
        static PhoneConsole instance;
        static TextWriter standardOutput;

        readonly StringBuilder line = new StringBuilder();
        readonly List<string> notices = new List<string>();
        readonly TextWriter log;

        PhoneConsole(TextWriter log)
        {
            this.log = log;
        }

        public override Encoding Encoding => Encoding.UTF8;

        public static void Install()
        {
            if (instance != null)
            {
                TakeNotices();
                return;
            }
            standardOutput = Console.Out;
            string path = Environment.GetEnvironmentVariable("TALVAVIO_LOG");
            instance = new PhoneConsole(string.IsNullOrEmpty(path) ? null : new StreamWriter(path, false) { AutoFlush = true });
            Console.SetOut(instance);
        }

        // The screen writes to the real standard output, not to the app's console.
        public static TextWriter Unwrap(TextWriter writer)
        {
            return instance != null && (writer == instance || writer == Console.Out) ? standardOutput : writer;
        }

        public static void Notice(string text)
        {
            if (instance == null)
            {
                Console.WriteLine(text);
                return;
            }
            lock (instance.notices)
            {
                instance.notices.Add(text);
            }
        }

        public static List<string> TakeNotices()
        {
            if (instance == null)
            {
                return new List<string>();
            }
            lock (instance.notices)
            {
                var taken = instance.notices.ToList();
                instance.notices.Clear();
                return taken;
            }
        }

        public override void Write(char value)
        {
            lock (notices)
            {
                Append(value);
            }
        }

        public override void Write(string value)
        {
            lock (notices)
            {
                foreach (char c in value ?? "")
                {
                    Append(c);
                }
            }
        }

        public override void Write(char[] buffer, int index, int count)
        {
            lock (notices)
            {
                for (int i = index; i < index + count; i++)
                {
                    Append(buffer[i]);
                }
            }
        }

        void Append(char c)
        {
            if (c != '\n')
            {
                line.Append(c);
                return;
            }
            string text = line.ToString().TrimEnd('\r');
            line.Clear();
            if (text.StartsWith("!!! ", StringComparison.Ordinal))
            {
                notices.Add(text);
            }
            else
            {
                log?.WriteLine(text);
            }
        }
    }
}
