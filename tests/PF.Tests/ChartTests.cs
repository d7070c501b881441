/*
 * Checks the chart drawn on each tab's grid, where the fixed columns hold date, close and box
 * level and each later column holds one run of marks. It also checks the update-interval timer and
 * the version dialog. Ui.Answer is armed before every click that opens a modal window, because
 * that click returns only once the window closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace PF.Tests
{
    /// <summary>Jobs 7, 10 and 12: the chart, the update interval and the version dialog.</summary>
    [Collection("quotes")]
    public class ChartTests
    {
        /// <summary>Each chart column as its marks: mark, box level of its row, colour.</summary>
        static string[] Chart(pf_items item)
        {
            // Tags each mark with its row's level from column 2, e.g. a red × in the 1030 row
            // reads ×1030.00Red. Null cells are skipped, and a grid with only the three fixed
            // columns gives an empty array.
            DataGridView g = item.gridview_PF;
            return Enumerable.Range(3, g.ColumnCount - 3).Select(c => string.Join(" ",
                g.Rows.Cast<DataGridViewRow>().Where(r => r.Cells[c].Value != null)
                    .Select(r => r.Cells[c].Value + "" + r.Cells[2].Value + r.Cells[c].Style.ForeColor.Name))).ToArray();
        }

        /// <summary>
        /// A reversal column starts one box past the last mark: the ○ column starts at 1020, under
        /// the × top of 1030, and the next × column starts at 1010, above the ○ bottom of 1000.
        /// </summary>
        [Fact]
        public void DrawsLevelsAndThreeBoxReversals()
        {
            string dir = Ui.NewFolder();
            Ui.SaveTabs(dir, "トヨタ,7203,東証,10");
            // Oldest first: 1000, up three boxes to 1030, down one (too small), down to 1000,
            // up one (too small), up to 1040. Written newest first.
            File.WriteAllLines(Path.Combine(dir, "トヨタ.csv"), new[] { 1040, 1010, 1000, 1020, 1030, 1000 }
                .Select((c, i) => new DateTime(2026, 12, 10).AddDays(-i).ToString("yyyy/MM/dd") + "," + c));
            string[] chart = {
                "×1030.00Red ×1020.00Red ×1010.00Red ×1000.00Red",
                "○1020.00Blue ○1010.00Blue ○1000.00Blue",
                "×1040.00Red ×1030.00Red ×1020.00Red ×1010.00Red" };

            using (PfForm form = Ui.Open())
            {
                pf_items item = Ui.Items(form)[0];
                Ui.Click(item.button_Exec);
                // min 1000 * 0.99 floors to 990; max 1040 * 1.01 + 0.9 = 1051 ceils to 1060.
                Assert.Equal(new[] { "1060.00", "1050.00", "1040.00", "1030.00", "1020.00", "1010.00", "1000.00", "990.00" },
                    Ui.Column(item, 2));
                Assert.Equal(chart, Chart(item));

                // A data count of 1000 comes back as 90, and the chart drawn from the same closes
                // must not change.
                item.text_DATA_NUM.Text = "1000";
                Ui.Click(item.button_Exec);
                Assert.Equal("90", item.text_DATA_NUM.Text);
                Assert.Equal(chart, Chart(item));

                // Each bad step opens a message box answered OK, and the grid drops back to its
                // three fixed columns, so no chart remains.
                foreach (string step in new[] { "0", "-5", "abc" })
                {
                    item.text_STEP.Text = step;
                    Ui.Answer(Ui.Press("OK"));
                    Ui.Click(item.button_Exec);
                    Assert.Equal(3, item.gridview_PF.ColumnCount);
                }
                Assert.Equal(Enumerable.Repeat("トヨタ:値幅の入力値が正しくありません", 3), Ui.Messages);
            }
        }

        /// <summary>
        /// Text that is not a number becomes 180 seconds and 2 is raised to 3. The timer's ticks
        /// fetch the current price, 2520 against the previous close 2500, within WaitFor's ten
        /// seconds.
        /// </summary>
        [Fact]
        public void IntervalSetsTheTimerThatFetchesTheCurrentPrice()
        {
            Quotes.Write("7203.T", new[] { DateTime.Today, DateTime.Today.AddDays(-1) }, new double[] { 2520, 2500 });
            Ui.SaveTabs(Ui.NewFolder(), "トヨタ,7203,東証,10");
            using (PfForm form = Ui.Open())
            {
                TextBox seconds = Ui.Get<TextBox>(form, "textBox_UPDATE_INTERVAL");
                CheckBox box = Ui.Get<CheckBox>(form, "checkBox_UPDATE_NOW_RATE");
                Timer timer = Ui.Get<Timer>(form, "timer_UPDATE_NOW_RATE");
                seconds.Text = "abc";
                box.Checked = true;
                Assert.Equal(new object[] { "180", 180000, true }, new object[] { seconds.Text, timer.Interval, timer.Enabled });
                box.Checked = false;
                Assert.False(timer.Enabled);

                seconds.Text = "2";
                box.Checked = true;
                Assert.Equal(new object[] { "3", 3000, true }, new object[] { seconds.Text, timer.Interval, timer.Enabled });
                Ui.WaitFor(() => Ui.Items(form)[0].label_now_rate.Text.StartsWith("2,520 +20"));
            }
        }

        /// <summary>
        /// The step keeps the dialog before pressing OK, so its type, its 16-pixel icon and its
        /// hidden state can still be checked after the click.
        /// </summary>
        [Fact]
        public void VersionDialogOpensWithItsIconAndOkClosesIt()
        {
            Ui.NewFolder();
            using (PfForm form = Ui.Open())
            {
                Form shown = null;
                Ui.Answer(f => { shown = f; Ui.Press("OK")(f); });
                Ui.Click(form, "AboutVersion_AToolStripMenuItem");
                Assert.IsType<VersionForm>(shown);
                Assert.Equal(16, shown.Icon.Width);
                Assert.False(shown.Visible);
            }
        }
    }
}
