/*
 * Fetches closes and current prices from the server started by the Quotes fixture and checks what
 * reaches each tab. Fetches finish after the click returns, so each test pumps with Ui.WaitFor
 * until the grid changes and the tab's busy flags clear. It then pumps once more before reading
 * the grid.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace PF.Tests
{
    /// <summary>Jobs 6, 8, 9 and 13: fetching from the stand-in quote server; exiting during a fetch; a failed request.</summary>
    [Collection("quotes")]
    public class FetchTests
    {
        /// <summary>
        /// Reads the two private busy flags by reflection; a tab counts as idle only when neither
        /// the close fetch nor the current-price fetch is running.
        /// </summary>
        static bool Idle(pf_items item)
        {
            return !Ui.Get<bool>(item, "updateOwarineExecute") && !Ui.Get<bool>(item, "updateNowRateExecute");
        }

        [Fact]
        public void FetchFillsTheLastYearThenOnlyTheNewerDay()
        {
            // Date i lies 1 + 10i days back: i = 36 is 361 days back and i = 37 is 371, so only
            // rows 0 to 36 reach the grid, with closes 1000 to 1036.
            DateTime today = DateTime.Today;
            // Every tenth day from yesterday back: 37 inside the last year, 4 older.
            var dates = Enumerable.Range(0, 41).Select(i => today.AddDays(-1 - 10 * i)).ToList();
            var closes = Enumerable.Range(0, 41).Select(i => 1000.0 + i).ToList();
            Quotes.Write("7203.T", dates, closes);
            string dir = Ui.NewFolder();
            Ui.SaveTabs(dir, "トヨタ,7203,東証,10", "謎,1111,東証,10");
            // The second tab's code has no quote file, so its saved row of 500 is what the failed
            // fetch must leave in place.
            System.IO.File.WriteAllLines(dir + "/謎.csv", new[] { "2026/12/01,500" });

            using (PfForm form = Ui.Open())
            {
                var items = Ui.Items(form);
                Ui.Click(items[0].button_UpdateData);
                Ui.Click(items[1].button_UpdateData);
                Ui.WaitFor(() => Ui.Column(items[0], 0).Length > 0 && Idle(items[0]) && Idle(items[1]));
                Application.DoEvents();
                Assert.Equal(dates.Take(37).Select(d => d.ToShortDateString()), Ui.Column(items[0], 0));
                Assert.Equal(closes.Take(37).Select(c => c.ToString("F2")), Ui.Column(items[0], 1));
                // The stand-in has no file for code 1111: the grid stays as it was.
                Assert.Equal(new[] { "500.00" }, Ui.Column(items[1], 1));

                // Today's close of 999 goes in front; the second fetch adds only that day, giving
                // 38 rows with 999.00 on top.
                dates.Insert(0, today);
                closes.Insert(0, 999);
                Quotes.Write("7203.T", dates, closes);
                Ui.Click(items[0].button_UpdateData);
                Ui.WaitFor(() => Ui.Column(items[0], 0).Length > 37 && Idle(items[0]));
                Application.DoEvents();
                Assert.Equal(dates.Take(38).Select(d => d.ToShortDateString()), Ui.Column(items[0], 0));
                Assert.Equal("999.00", Ui.Column(items[0], 1)[0]);
            }
        }

        /// <summary>
        /// One click fetches both tabs, the stock code with .T and the index with .O. Each grid
        /// then gets all six days and at least one chart column.
        /// </summary>
        [Fact]
        public void AllExecFetchesAndDrawsEveryTab()
        {
            var dates = Enumerable.Range(1, 6).Select(i => DateTime.Today.AddDays(-i)).ToList();
            Quotes.Write("7203.T", dates, new double[] { 1000, 960, 1000, 960, 1000, 960 });
            Quotes.Write("998407.O", dates, new double[] { 38000, 38100, 38200, 38300, 38400, 38500 });
            string dir = Ui.NewFolder();
            Ui.SaveTabs(dir, "トヨタ,7203,東証,10", "日経,998407,日経平均,100");

            using (PfForm form = Ui.Open())
            {
                var items = Ui.Items(form);
                Ui.Click(form, "button_ALL_EXEC");
                Ui.WaitFor(() => items.All(i => i.gridview_PF.ColumnCount > 3));
                Assert.All(items, i => Assert.Equal(6, Ui.Column(i, 0).Count(d => d != null)));
            }
        }

        /// <summary>
        /// The label shows price, change and percent against the previous close, then the time: 20
        /// / 2500 is +0.80%, and -100 / 38100 is -0.2625%, shown as -0.26%.
        /// </summary>
        [Fact]
        public void NowRateShowsPriceChangeAndTime()
        {
            var dates = new[] { DateTime.Today, DateTime.Today.AddDays(-1) };
            Quotes.Write("7203.T", dates, new double[] { 2520, 2500 });
            Quotes.Write("998407.O", dates, new double[] { 38000, 38100 });
            string dir = Ui.NewFolder();
            Ui.SaveTabs(dir, "トヨタ,7203,東証,10", "日経,998407,日経平均,100");

            using (PfForm form = Ui.Open())
            {
                var items = Ui.Items(form);
                Ui.Click(form, "button_GET_NOW_RATE");
                Ui.WaitFor(() => items.All(i => i.label_now_rate.Text != "現在株価未取得"));
                Assert.Matches(@"^2,520 \+20（\+0\.80%） \d\d:\d\d:\d\d$", items[0].label_now_rate.Text);
                Assert.Matches(@"^38,000 -100（-0\.26%） \d\d:\d\d:\d\d$", items[1].label_now_rate.Text);
            }
        }

        /// <summary>
        /// The server process is paused before the fetch and resumed a second later by a
        /// thread-pool timer, which can fire while the UI thread is inside the exit. Idle is true
        /// right after Exit returns, so exiting with Yes waited for the held fetch.
        /// </summary>
        [Fact]
        public void ExitWithSaveWaitsForAFetchInProgress()
        {
            Quotes.Write("7203.T", new[] { DateTime.Today.AddDays(-1) }, new double[] { 2500 });
            Ui.NewFolder();
            PfForm form = Ui.Open();
            Ui.Answer(Ui.AddStep("トヨタ", "東証", "7203", "10"));
            Ui.Click(form, "button_ADD");
            pf_items item = Ui.Items(form)[0];
            Quotes.Signal("STOP");
            Ui.Click(item.button_UpdateData);
            // The stand-in answers again a second after the fetch starts.
            var resume = new System.Threading.Timer(s => Quotes.Signal("CONT"), null, 1000, System.Threading.Timeout.Infinite);
            Ui.Answer(Ui.Press("Yes"));
            Ui.Click(form, "Exit_EToolStripMenuItem");
            Assert.True(Idle(item));
            // Keeps the threading timer reachable until here, so it is not collected before it
            // fires.
            GC.KeepAlive(resume);
        }

        [Fact]
        public void RequestThatCannotConnectReturnsFalse()
        {
            // When the request fails, the out value is the empty string rather than null.
            string source;
            Assert.False(new htmlRequest().getHtmlSource("http://127.0.0.1:1/", System.Text.Encoding.UTF8, out source));
            Assert.Equal("", source);
        }
    }
}
