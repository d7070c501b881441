/*
 * Checks that the main window rebuilds each tab saved in pf.ini, with its CSV rows shown in file
 * order and closes given two decimals.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PF.Tests
{
    /// <summary>Job 1: the main window restores the saved tabs from pf.ini and their CSVs.</summary>
    public class StartTests
    {
        [Fact]
        public void RestoresSavedTabsAndTheirCloses()
        {
            string dir = Ui.NewFolder();
            Ui.SaveTabs(dir, "トヨタ,7203,東証,10", "日経,998407,日経平均,100", "ソニー,6758,東証,10");
            // 2480.5 is shown as 2480.50. A stock's code label joins its market with a suffix,
            // while the index tab shows only its market and hides its code box once selected.
            File.WriteAllLines(Path.Combine(dir, "トヨタ.csv"), new[] { "2026/12/11,2500", "2026/12/10,2480.5" });
            File.WriteAllLines(Path.Combine(dir, "日経.csv"), new[] { "2026/12/11,38000" });
            // ソニー has no CSV: its tab opens with an empty grid.

            using (PfForm form = Ui.Open())
            {
                Assert.Equal(new[] { "トヨタ", "日経", "ソニー" }, Ui.TabNames(form));
                var items = Ui.Items(form);
                Assert.Equal(new[] { Ui.Day(2026, 12, 11), Ui.Day(2026, 12, 10) }, Ui.Column(items[0], 0));
                Assert.Equal(new[] { "2500.00", "2480.50" }, Ui.Column(items[0], 1));
                Assert.Equal(new[] { "38000.00" }, Ui.Column(items[1], 1));
                Assert.Empty(Ui.Column(items[2], 0));
                Assert.Equal("7203", items[0].text_CODE.Text);
                Assert.Equal("東証 証券コード", items[0].label_code.Text);
                Assert.Equal("日経平均", items[1].label_code.Text);
                Ui.Get<TabControl>(form, "myTabControl").SelectedIndex = 1;
                Application.DoEvents();
                Assert.False(items[1].text_CODE.Visible);
                // The wrong key stored by SaveTabs leaves the licence label at NG.
                Assert.Equal("License認証：NG", Ui.Get<Label>(form, "label_LICENSE").Text);
            }
        }
    }
}
