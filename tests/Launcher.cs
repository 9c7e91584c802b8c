using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Eastern_Front_Launcher.Tests
{
    /// <summary>
    /// Answers the modal windows that a test opens: a background thread finds each modal form,
    /// records its text (a message box's message, else the form's type name) and hands it to the
    /// answer on the form's own thread. Message boxes are answered with the given result.
    /// </summary>
    public sealed class Dialogs : IDisposable
    {
        public readonly List<string> Texts = new List<string>();
        private readonly HashSet<Form> seen = new HashSet<Form>();
        private readonly DialogResult messageAnswer;
        private readonly Action<Form> answer;
        private readonly Thread watcher;
        private volatile bool stop;

        public Dialogs(DialogResult messageAnswer = DialogResult.OK, Action<Form> answer = null)
        {
            this.messageAnswer = messageAnswer;
            this.answer = answer ?? (f => f.Close());
            watcher = new Thread(Watch) { IsBackground = true };
            watcher.Start();
        }

        private void Watch()
        {
            for (; !stop; Thread.Sleep(50))
            {
                Form[] forms;
                try { forms = Application.OpenForms.Cast<Form>().ToArray(); }
                catch (InvalidOperationException) { continue; }
                foreach (Form form in forms.Where(f => f.Modal && f.Visible && f.IsHandleCreated && !seen.Contains(f)))
                {
                    seen.Add(form);
                    FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    lock (Texts) Texts.Add(text != null ? (string)text.GetValue(form) : form.GetType().Name);
                    if (text != null) form.BeginInvoke(new Action(() => form.DialogResult = messageAnswer));
                    else form.BeginInvoke(new Action(() => answer(form)));
                }
            }
        }

        public string All { get { lock (Texts) return string.Join("\n", Texts); } }

        public void Dispose()
        {
            stop = true;
            watcher.Join();
            // Left to the finalizer, a form's disposal fails once GDI+ has shut down.
            foreach (Form form in seen) form.Dispose();
        }
    }

    /// <summary>The stand-in update server of stubs/, started on free ports.</summary>
    public sealed class UpdateServer : IDisposable
    {
        public readonly int Port = FreePort(), HttpPort = FreePort();
        private readonly Process process;

        public UpdateServer(string arguments)
        {
            process = Process.Start(new ProcessStartInfo("python3", Launcher.Repo("stubs/update_server.py") + " --port " + Port + " --http-port " + HttpPort + " " + arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true
            });
            Assert.Equal("ready", process.StandardOutput.ReadLine());
        }

        public static int FreePort()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public void Dispose() { process.Kill(); process.WaitForExit(); }
    }

    public static class Launcher
    {
        public static readonly string Dir = Application.StartupPath;
        public static readonly string LanguageFile = Path.Combine(Dir, "EF_LauncherData", "EFL_Languages.ini");

        static Launcher()
        {
            // The registry goes to a folder of the test run.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "efl-registry-" + Process.GetCurrentProcess().Id));
        }

        public static string Repo(string path) { return Path.GetFullPath(Path.Combine(Dir, "../../../..", path)); }

        /// <summary>Main as Program starts it, shown, talking to the given server.</summary>
        public static Main Start(UpdateServer server = null)
        {
            Main main = new Main();
            main.ServerAddress = "127.0.0.1";
            if (server != null) main.ServerPort = server.Port;
            main.Show();
            Pump();
            return main;
        }

        /// <summary>
        /// Starts the launcher as a program of its own, from its folder. Under Mono a process takes
        /// the runtime's name; run through a copy of the runtime named after the launcher, as
        /// start.sh does, it has the process name that Windows gives it.
        /// </summary>
        public static Process Run(string arguments)
        {
            string runtime = Path.Combine(Dir, "Eastern_Front_Launcher");
            if (!File.Exists(runtime)) File.Copy("/usr/bin/mono-sgen", runtime);
            return Process.Start(new ProcessStartInfo(runtime, "Eastern_Front_Launcher.exe " + arguments) { WorkingDirectory = Dir, UseShellExecute = false });
        }

        /// <summary>Runs the message loop until the condition holds; false after the timeout.</summary>
        public static bool WaitFor(Func<bool> condition, int milliseconds = 20000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > milliseconds) return false;
                Pump();
            }
            return true;
        }

        public static void Pump()
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }

        public static object Call(object target, string method, params object[] arguments)
        {
            try { return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(target, arguments); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static T Field<T>(object target, string field)
        {
            return (T)target.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(target);
        }

        /// <summary>Runs the body and puts the file back as it was.</summary>
        public static void KeepFile(string path, Action body)
        {
            byte[] before = File.Exists(path) ? File.ReadAllBytes(path) : null;
            try { body(); }
            finally
            {
                if (before != null) File.WriteAllBytes(path, before);
                else File.Delete(path);
            }
        }
    }
}
