using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SMS_Utility.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would, on the test's own thread: their private
    /// controls and handlers are reached by name.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>The port of the running unit stand-in (tests/run.sh links it there).</summary>
        public static string UnitPort
        {
            get { return Environment.GetEnvironmentVariable("SMS_UNIT_PORT") ?? "/tmp/sms-unit"; }
        }

        public static T Get<T>(object o, string strName)
        {
            return (T)o.GetType().GetField(strName, Any).GetValue(o);
        }

        public static void Call(object o, string strHandler, EventArgs e = null)
        {
            try
            {
                o.GetType().GetMethod(strHandler, Any).Invoke(o, new object[] { null, e ?? EventArgs.Empty });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>Lets the message loop run until done() holds.</summary>
        public static void Pump(Func<bool> done, int iMs = 15000)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done())
            {
                Assert.True(sw.ElapsedMilliseconds < iMs, "timed out waiting for the program");
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void Wait(int iMs)
        {
            Stopwatch sw = Stopwatch.StartNew();
            Pump(() => sw.ElapsedMilliseconds >= iMs);
        }

        /// <summary>Sends one raw line to the unit and returns its reply.</summary>
        public static string Ask(string strCmd)
        {
            frmMain.serialPort1.Write(strCmd + "\r");
            return frmMain.serialPort1.ReadLine();
        }
    }

    /// <summary>
    /// Answers the modal windows the program opens while it is alive: message boxes are read
    /// and answered with Answer; any other modal form goes to OnForm.
    /// </summary>
    sealed class Dialogs : IDisposable
    {
        public readonly List<string> Messages = new List<string>();
        public DialogResult Answer = DialogResult.OK;
        public Action<Form> OnForm;
        readonly HashSet<Form> seen = new HashSet<Form>();
        readonly System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();

        public Dialogs()
        {
            tmr.Interval = 50;
            tmr.Tick += delegate { Look(); };
            tmr.Start();
        }

        void Look()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (!f.Modal || !f.Visible || !seen.Add(f))
                {
                    continue;
                }
                if (f.GetType().Name == "MessageBoxForm")
                {
                    Messages.Add(Ui.Get<string>(f, "msgbox_text"));
                    f.DialogResult = Answer;
                }
                else if (OnForm != null)
                {
                    OnForm(f);
                }
            }
        }

        public void Dispose()
        {
            tmr.Dispose();
        }
    }

    /// <summary>
    /// A unit served from the test's own process on a pseudo-terminal of its own, by the
    /// stand-in's logic, that answers ER to the tags in Refused.
    /// </summary>
    sealed class RefusingUnit : IDisposable
    {
        public readonly UnitStandIn.Pty Pty = UnitStandIn.Pty.Open();
        readonly UnitStandIn.Unit unit = new UnitStandIn.Unit();
        readonly string[] Refused;
        readonly Thread thread;
        volatile bool bStop;

        public RefusingUnit(params string[] refused)
        {
            Refused = refused;
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        void Serve()
        {
            while (!bStop)
            {
                string strReply = unit.Handle(Pty.ReadRequest(100));
                if (strReply != null)
                {
                    string strTag = strReply.Split(';')[0];
                    Pty.WriteLine(Refused.Contains(strTag) ? strTag + ";ER" : strReply);
                }
            }
        }

        public void Dispose()
        {
            bStop = true;
            thread.Join();
            Pty.Dispose();
        }
    }

    /// <summary>
    /// A shown main window logged in on the unit stand-in (or the port given), which is first
    /// reset to its factory settings; closed and logged out at the end.
    /// </summary>
    class Session : IDisposable
    {
        public readonly frmMain Main = new frmMain();
        public readonly Dialogs Dialogs = new Dialogs();

        public Session(string strPort = null)
        {
            Main.Show();
            Login(Main, strPort ?? Ui.UnitPort);
            string strReport;
            Assert.True(new CLSSetting().setDefaultSettings(out strReport), strReport);
        }

        public static void Login(frmMain Main, string strPort)
        {
            Ui.Get<ComboBox>(Main, "cbPort").Text = strPort;
            Ui.Call(Main, "btnLogin_Click");
        }

        /// <summary>Opens a parameter screen from its menu and waits for its first read of the unit.</summary>
        public T OpenScreen<T>(string strMenuHandler, string strField)
        {
            Dialogs.Messages.Clear();
            Ui.Call(Main, strMenuHandler);
            T f = Ui.Get<T>(Main, strField);
            Ui.Pump(() => Dialogs.Messages.Count > 0);
            Assert.Equal(new[] { "upload success!" }, Dialogs.Messages);
            return f;
        }

        /// <summary>Presses a parameter screen's Write to Device and confirms.</summary>
        public void Write(Form f)
        {
            Dialogs.Messages.Clear();
            Ui.Call(f, "btnDownLoad_Click");
            Assert.Equal("Send to download success!", Dialogs.Messages[Dialogs.Messages.Count - 1]);
        }

        public string Status
        {
            get { return Main.tsplblCmdStatus.Text; }
        }

        public void Dispose()
        {
            Main.Close();
            Main.Dispose();
            Dialogs.Dispose();
        }
    }
}
