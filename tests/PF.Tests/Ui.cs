using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace PF.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would: a fresh data folder per test, the forms'
    /// private controls, and modal windows answered from a WinForms timer.
    /// </summary>
    static class Ui
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>Texts of the message boxes answered since the last NewFolder.</summary>
        public static List<string> Messages = new List<string>();

        /// <summary>Points ApplicationData at a new temporary folder and returns its PF_Chart folder.</summary>
        public static string NewFolder()
        {
            string home = Path.Combine(Path.GetTempPath(), "pf_" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", home);
            Messages.Clear();
            return Directory.CreateDirectory(Path.Combine(home, "PF_Chart")).FullName;
        }

        /// <summary>
        /// Writes pf.ini with a wrong stored key and one saved tab per "name,code,market,steps"
        /// entry.
        /// </summary>
        public static void SaveTabs(string dir, params string[] tabs)
        {
            List<string> lines = new List<string> { "[setting]", "license_key_pandf=WRONG-KEY", "tab_index=" + tabs.Length };
            for (int i = 0; i < tabs.Length; i++)
            {
                string[] t = tabs[i].Split(',');
                lines.AddRange(new[] { "[rate_data" + i + "]", "code=" + t[1], "data_num=90", "steps=" + t[3], "name=" + t[0], "market=" + t[2] });
            }
            File.WriteAllLines(Path.Combine(dir, "pf.ini"), lines);
        }

        /// <summary>Creates and shows the main window as Program.Main does.</summary>
        public static PfForm Open()
        {
            PfForm form = new PfForm();
            form.Show();
            Application.DoEvents();
            return form;
        }

        public static T Get<T>(object owner, string field)
        {
            return (T)owner.GetType().GetField(field, Any).GetValue(owner);
        }

        public static List<pf_items> Items(PfForm form)
        {
            return Get<List<pf_items>>(form, "pf_items_list");
        }

        public static string[] TabNames(PfForm form)
        {
            TabControl tabs = Get<TabControl>(form, "myTabControl");
            return tabs.TabPages.Cast<TabPage>().Select(p => p.Text).ToArray();
        }

        /// <summary>Column col of the grid's data rows (row 0 holds the captions).</summary>
        public static string[] Column(pf_items item, int col)
        {
            return item.gridview_PF.Rows.Cast<DataGridViewRow>().Skip(1)
                .Select(r => r.Cells[col].Value == null ? null : r.Cells[col].Value.ToString()).ToArray();
        }

        public static string Day(int year, int month, int day)
        {
            return new DateTime(year, month, day).ToShortDateString();
        }

        /// <summary>Clicks a control, menu item, or the named field of owner.</summary>
        public static void Click(object owner, string field = null)
        {
            object target = field == null ? owner : Get<object>(owner, field);
            if (target is ToolStripItem)
                ((ToolStripItem)target).PerformClick();
            else
                typeof(Control).GetMethod("OnClick", Any).Invoke(target, new object[] { EventArgs.Empty });
        }

        /// <summary>
        /// Answers each modal window that opens, in turn, with the next step. A window that comes
        /// back on top after the one above it closes counts as opening again.
        /// </summary>
        public static void Answer(params Action<Form>[] steps)
        {
            Queue<Action<Form>> queue = new Queue<Action<Form>>(steps);
            Form last = null;
            Timer timer = new Timer();
            timer.Interval = 50;
            timer.Tick += (s, e) =>
            {
                Form top = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (top == null || top == last)
                    return;
                last = top;
                FieldInfo text = top.GetType().GetField("msgbox_text", Any);
                if (text != null)
                    Messages.Add((string)text.GetValue(top));
                if (queue.Count == 1)
                    timer.Stop();
                // Run from the message queue, not inside Tick: Mono fires no tick of a timer
                // whose Tick is still running, as it would be while the step's click opens a
                // message box.
                top.BeginInvoke(queue.Dequeue(), top);
            };
            timer.Start();
        }

        /// <summary>A step that clicks the window's button with this text.</summary>
        public static Action<Form> Press(string button)
        {
            return f => Click(f.Controls.OfType<Control>().First(c => c is Button && c.Text == button));
        }

        /// <summary>A step that sets the named fields' text, then clicks a button.</summary>
        public static Action<Form> Fill(string button, params string[] fieldsAndTexts)
        {
            return f =>
            {
                for (int i = 0; i < fieldsAndTexts.Length; i += 2)
                    Get<Control>(f, fieldsAndTexts[i]).Text = fieldsAndTexts[i + 1];
                Press(button)(f);
            };
        }

        /// <summary>A step that fills AddForm and presses OK.</summary>
        public static Action<Form> AddStep(string name, string market, string code, string step)
        {
            return Fill("OK", "textBox_NAME", name, "cmb_Market", market, "textBox_CODE", code, "textBox_STEP", step);
        }

        /// <summary>Pumps the message loop until done holds, failing after ten seconds.</summary>
        public static void WaitFor(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(10);
            while (!done())
            {
                Assert.True(DateTime.Now < end, "timed out");
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }

    /// <summary>
    /// The stand-in quote server of stubs/, started on a free port and set as http_proxy, as the
    /// README's start command does, for the tests of the "quotes" collection. Mono keeps the proxy
    /// of its first request, so every test that makes a request belongs to that collection.
    /// </summary>
    [CollectionDefinition("quotes")]
    public class Quotes : ICollectionFixture<Quotes>, IDisposable
    {
        static string folder;
        static Process server;

        public Quotes()
        {
            folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "quotes_" + Guid.NewGuid().ToString("N"))).FullName;
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!File.Exists(Path.Combine(dir, "stubs", "quote_server.py")))
                dir = Path.GetDirectoryName(dir.TrimEnd('/'));
            server = Process.Start(new ProcessStartInfo("python3",
                "\"" + Path.Combine(dir, "stubs", "quote_server.py") + "\" " + port + " \"" + folder + "\"") { UseShellExecute = false });
            Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
            Ui.WaitFor(() => { try { new TcpClient("127.0.0.1", port).Close(); return true; } catch (SocketException) { return false; } });
        }

        public void Dispose()
        {
            server.Kill();
        }

        /// <summary>Stops ("STOP") or resumes ("CONT") the stand-in; a request waits while it is stopped.</summary>
        public static void Signal(string signal)
        {
            Process.Start("kill", "-" + signal + " " + server.Id).WaitForExit();
        }

        /// <summary>Writes the price file of a code and market suffix; each row's prices are its close.</summary>
        public static void Write(string code, IEnumerable<DateTime> dates, IEnumerable<double> closes)
        {
            File.WriteAllLines(Path.Combine(folder, code + ".csv"),
                dates.Zip(closes, (d, c) => d.ToString("yyyy-MM-dd") + "," + c + "," + c + "," + c + "," + c + ",1000"));
        }
    }
}
