/*
 * Covers the tab jobs through the main window: adding tabs from AddForm, its refusals, the key
 * needed for a fourth tab, saving to pf.ini and CSVs, closing a tab, exporting all tabs to one
 * Shift_JIS file, and what exit writes. Each test chains the expected modal windows with Ui.Answer
 * before the click that opens them. It then checks the tab names, the pf_items list or the files
 * the form wrote.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace PF.Tests
{
    /// <summary>Jobs 2, 3, 4, 5, 11 and 13: adding, refusing, saving, closing and exporting tabs.</summary>
    public class TabTests
    {
        static string[] Ini(string dir)
        {
            return File.ReadAllLines(Path.Combine(dir, "pf.ini"));
        }

        /// <summary>
        /// The index is added with an empty code and gets code 998407; both tabs start with a data
        /// count of 90.
        /// </summary>
        [Fact]
        public void AddMakesTabsForAStockAndTheIndex()
        {
            Ui.NewFolder();
            using (PfForm form = Ui.Open())
            {
                Ui.Answer(Ui.AddStep("トヨタ", "東証", "7203", "10"));
                Ui.Click(form, "button_ADD");
                Ui.Answer(Ui.AddStep("日経", "日経平均", "", "100"));
                Ui.Click(form, "Add_ToolStripMenuItem");

                Assert.Equal(new[] { "トヨタ", "日経" }, Ui.TabNames(form));
                var items = Ui.Items(form);
                Assert.Equal(new[] { "7203", "10", "90", "東証" },
                    new[] { items[0].text_CODE.Text, items[0].text_STEP.Text, items[0].text_DATA_NUM.Text, items[0].market_name });
                Assert.Equal(new[] { "998407", "100", "90", "日経平均" },
                    new[] { items[1].text_CODE.Text, items[1].text_STEP.Text, items[1].text_DATA_NUM.Text, items[1].market_name });
                Ui.Get<TabControl>(form, "myTabControl").SelectedIndex = 1;
                Application.DoEvents();
                Assert.False(items[1].text_CODE.Visible);
            }
        }

        /// <summary>
        /// One Answer covers the whole run. Each refused entry opens a message box, and after OK
        /// the AddForm comes back on top and counts as a new window for the next step, until
        /// Cancel. AddForm adds nothing to Messages, since it has no msgbox_text field, and codes
        /// 10000 and abc give the same range message.
        /// </summary>
        [Fact]
        public void AddRefusesAnEmptyNameABadCodeAndABadStep()
        {
            Ui.NewFolder();
            using (PfForm form = Ui.Open())
            {
                Ui.Answer(Ui.AddStep("", "東証", "7203", "10"), Ui.Press("OK"),
                    Ui.AddStep("トヨタ", "東証", "10000", "10"), Ui.Press("OK"),
                    Ui.AddStep("トヨタ", "東証", "abc", "10"), Ui.Press("OK"),
                    Ui.AddStep("トヨタ", "東証", "7203", "abc"), Ui.Press("OK"),
                    Ui.Press("Cancel"));
                Ui.Click(form, "button_ADD");

                Assert.Equal(new[] { "名称を入力してください", "証券コード番号を 0 - 9999の範囲で入力してください",
                    "証券コード番号を 0 - 9999の範囲で入力してください", "値幅を入力してください" }, Ui.Messages);
                // With no tab ever added, the form has not created its tab control.
                Assert.Null(Ui.Get<TabControl>(form, "myTabControl"));
            }
        }

        /// <summary>
        /// With three saved tabs, adding a fourth opens a key window after AddForm. A wrong key or
        /// Cancel adds nothing, and a wrong key from the licence menu leaves the label at NG.
        /// </summary>
        [Fact]
        public void FourthTabNeedsAMatchingKey()
        {
            Ui.SaveTabs(Ui.NewFolder(), "A,1001,東証,10", "B,1002,東証,10", "C,1003,東証,10");
            using (PfForm form = Ui.Open())
            {
                Ui.Answer(Ui.AddStep("D", "東証", "1004", "10"), Ui.Fill("OK", "textBox_LICENSE_KEY", "WRONG-KEY"));
                Ui.Click(form, "button_ADD");
                Ui.Answer(Ui.AddStep("D", "東証", "1004", "10"), Ui.Press("Cancel"));
                Ui.Click(form, "button_ADD");
                Ui.Answer(Ui.Fill("OK", "textBox_LICENSE_KEY", "ANOTHER-WRONG-KEY"));
                Ui.Click(form, "LicenseInput_ToolStripMenuItem");

                Assert.Equal(new[] { "A", "B", "C" }, Ui.TabNames(form));
                Assert.Equal(3, Ui.Items(form).Count);
                Assert.Equal("License認証：NG", Ui.Get<Label>(form, "label_LICENSE").Text);
            }
        }

        [Fact]
        public void SaveWritesTabsAndClosesThatAnotherStartRestores()
        {
            string dir = Ui.NewFolder();
            using (PfForm form = Ui.Open())
            {
                Ui.Answer(Ui.AddStep("トヨタ", "東証", "7203", "10"));
                Ui.Click(form, "button_ADD");
                Ui.Answer(Ui.AddStep("日経", "日経平均", "", "100"));
                Ui.Click(form, "button_ADD");
                // Rows are added straight through pf_items, newest first, so the save has closes
                // to write.
                Ui.Items(form)[0].addDateOwarine2gridView(new System.DateTime(2026, 12, 11), 2500);
                Ui.Items(form)[0].addDateOwarine2gridView(new System.DateTime(2026, 12, 10), 2480.5);
                Ui.Click(form, "button_SAVE");
            }

            // tab_index holds the number of tabs. A CSV stores the close as entered, 2480.5, while
            // the grid shows 2480.50, and a tab with no rows still gets an empty CSV.
            string[] ini = Ini(dir);
            Assert.Contains("tab_index=2", ini);
            int section = System.Array.IndexOf(ini, "[rate_data0]");
            // New keys go right under the section header, so the last written comes first.
            Assert.Equal(new[] { "market=東証", "name=トヨタ", "steps=10", "data_num=90", "code=7203" }, ini.Skip(section + 1).Take(5));
            Assert.Contains("[rate_data1]", ini);
            Assert.Equal(new[] { Ui.Day(2026, 12, 11) + ",2500", Ui.Day(2026, 12, 10) + ",2480.5" },
                File.ReadAllLines(Path.Combine(dir, "トヨタ.csv")));
            Assert.Empty(File.ReadAllLines(Path.Combine(dir, "日経.csv")));

            using (PfForm form = Ui.Open())
            {
                Assert.Equal(new[] { "トヨタ", "日経" }, Ui.TabNames(form));
                Assert.Equal(new[] { "2500.00", "2480.50" }, Ui.Column(Ui.Items(form)[0], 1));
                Assert.Equal("998407", Ui.Items(form)[1].text_CODE.Text);
            }
        }

        /// <summary>
        /// Cancel keeps the tab, and OK removes it from both the tab control and pf_items. The save
        /// then lowers tab_index to 2, deletes the removed tab's CSV and writes one for C, which
        /// had none.
        /// </summary>
        [Fact]
        public void CloseAsksThenTheNextSaveDropsTheTab()
        {
            string dir = Ui.NewFolder();
            Ui.SaveTabs(dir, "A,1001,東証,10", "B,1002,東証,10", "C,1003,東証,10");
            File.WriteAllText(Path.Combine(dir, "B.csv"), "2026/12/11,100\n");
            using (PfForm form = Ui.Open())
            {
                Ui.Get<TabControl>(form, "myTabControl").SelectedIndex = 1;
                Ui.Answer(Ui.Press("Cancel"));
                Ui.Click(Ui.Items(form)[1].button_Close);
                Assert.Equal(new[] { "A", "B", "C" }, Ui.TabNames(form));

                Ui.Answer(Ui.Press("OK"));
                Ui.Click(Ui.Items(form)[1].button_Close);
                Assert.Equal(new[] { "A", "C" }, Ui.TabNames(form));
                Assert.Equal(new[] { "A", "C" }, Ui.Items(form).Select(i => i.name));
                Ui.Click(form, "button_SAVE");
            }
            Assert.Contains("tab_index=2", Ini(dir));
            Assert.False(File.Exists(Path.Combine(dir, "B.csv")));
            Assert.True(File.Exists(Path.Combine(dir, "C.csv")));
        }

        [Fact]
        public void ExportWritesTheTabsSideBySideInShiftJis()
        {
            string dir = Ui.NewFolder();
            Ui.SaveTabs(dir, "トヨタ,7203,東証,10", "日経,998407,日経平均,100");
            File.WriteAllLines(Path.Combine(dir, "トヨタ.csv"), new[] { "2026/12/11,2500", "2026/12/10,2480" });
            File.WriteAllLines(Path.Combine(dir, "日経.csv"), new[] { "2026/12/11,38000" });
            string output = Path.Combine(dir, "out.csv");
            using (PfForm form = Ui.Open())
            {
                // Types the output path into the dialog's empty combo box and presses Open.
                Ui.Answer(f =>
                {
                    f.Controls.OfType<ComboBox>().First(c => c.Text == "").Text = output;
                    Ui.Press("Open")(f);
                });
                Ui.Click(form, "CSVOutput_ToolStripMenuItem");
            }
            // Each tab takes two columns, and every line ends with one empty cell. The name row
            // and caption row come first, then rows by position, so the shorter tab leaves empty
            // cells, and a last row of empty cells ends the file.
            string d11 = Ui.Day(2026, 12, 11);
            Assert.Equal(new[] { ",トヨタ,,日経,", "日付,終値,日付,終値,",
                d11 + ",2500.00," + d11 + ",38000.00,", Ui.Day(2026, 12, 10) + ",2480.00,,,", ",,,," },
                File.ReadAllLines(output, Encoding.GetEncoding("shift_jis")));
        }

        /// <summary>
        /// Yes saves the tabs on exit. On the second run No skips the tabs, yet the interval and
        /// width are still written; tab_index=1 is left from the first save though two tabs were
        /// open, and the new tab's name is absent.
        /// </summary>
        [Fact]
        public void ExitAsksToSaveAndAlwaysKeepsTheSettings()
        {
            string dir = Ui.NewFolder();
            PfForm form = Ui.Open();
            Ui.Answer(Ui.AddStep("トヨタ", "東証", "7203", "10"));
            Ui.Click(form, "button_ADD");
            Ui.Answer(Ui.Press("Yes"));
            Ui.Click(form, "Exit_EToolStripMenuItem");
            Assert.Contains("name=トヨタ", Ini(dir));

            form = Ui.Open();
            Ui.Answer(Ui.AddStep("日経", "日経平均", "", "100"));
            Ui.Click(form, "button_ADD");
            Ui.Get<TextBox>(form, "textBox_UPDATE_INTERVAL").Text = "60";
            form.Width = 900;
            Ui.Answer(Ui.Press("No"));
            form.Close();
            string[] ini = Ini(dir);
            Assert.Contains("interval_time=60", ini);
            Assert.Contains("fwidth=900", ini);
            Assert.Contains("tab_index=1", ini);
            Assert.DoesNotContain("name=日経", ini);
        }
    }
}
