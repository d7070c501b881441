/*
 * Keeps a main window of tabs, each showing one pf_items chart and data panel for a stock, and
 * stores them between runs. On start it refuses to run beside another process of the same name. It
 * then reads the window size, update interval, license key and per-tab sections from an ini file
 * in the user's application-data folder, and rebuilds each tab from a CSV of date and
 * closing-price rows. pf_items_list and the tab pages are kept in step: addTabPage appends to
 * both, and button_CloseClick removes from both and queues the tab name so Save deletes its CSV. A
 * timer and a button ask every item to refresh its current price, Save rewrites the ini and every
 * CSV, and closing stops the timer, offers to save, stores settings and waits for each item's
 * worker thread.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace PF
{
	public class PfForm : System.Windows.Forms.Form
	{
        /// <summary>
        /// Ini file name; it is joined to gPfDataFolder.
        /// </summary>
        private const string INI_FILE = "pf.ini";
        /// <summary>
        /// Compared against by licenseChk and the license dialog handler; a match lifts the
        /// three-tab limit.
        /// </summary>
        private const string LICENSE_KEY = "YOUR-LICENSE-KEY";

        /// <summary>
        /// One entry per open tab, in the order added. Save numbers sections by this order, and the
        /// timer tick indexes it by tab position, so it must stay parallel to the tab pages.
        /// </summary>
        private List<pf_items> pf_items_list;
        /// <summary>
        /// Created by the first addTabPage call and null until then, which Save and the timer tick
        /// check for.
        /// </summary>
        private TabControl myTabControl;
        /// <summary>
        /// Ends in a backslash so file names can be appended directly.
        /// </summary>
        private string gPfDataFolder;
        private iniFile ini_file;
        /// <summary>
        /// Set when a tab is added or closed. Closing also folds in each item's own flag to decide
        /// whether to ask about saving.
        /// </summary>
        private bool update_flg;
        /// <summary>
        /// Once true it stays true for the session; it gates the tab limit and whether the key is
        /// written back.
        /// </summary>
        private bool license_flg;
        private string licenseStr;
        /// <summary>
        /// Names of tabs closed since the last Save; their CSV files are deleted on the next Save.
        /// </summary>
        private List<string> closeTabName;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button button_ADD;
        private System.Windows.Forms.Button button_SAVE;
        private System.Windows.Forms.Button button_ALL_EXEC;
        private System.Windows.Forms.Timer timer_UPDATE_NOW_RATE;
        private System.Windows.Forms.CheckBox checkBox_UPDATE_NOW_RATE;
        private System.Windows.Forms.TextBox textBox_UPDATE_INTERVAL;
        private System.Windows.Forms.Label label_UPDATE_TIME_SEC;
        private System.Windows.Forms.Button button_GET_NOW_RATE;
        private System.Windows.Forms.Label label_LICENSE;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem fileFToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem CSVOutput_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Exit_EToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem LicenseInput_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem SupportHomePage_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem AboutVersion_AToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem 編集EToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem Add_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem PandFMake_ToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem GetKabuka_ToolStripMenuItem;
        private System.Windows.Forms.OpenFileDialog openFileDialog_CSV_OUTPUT;

        /// <summary>
        /// Defaults only; readIniFile recomputes both from the stored window size.
        /// </summary>
        private int TAB_HEIGHT = 339;
        private int TAB_WIDTH = 617;

        public PfForm()
        {
            gPfDataFolder = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\PF_Chart\\";

            // 多重起動の禁止
            if (Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
            {
                // Any other process with the same executable name counts; Environment.Exit ends
                // the program before any window is built.
                MessageBox.Show("多重起動はできません。");
                Environment.Exit(0);
            }

            closeTabName = new List<string>();
            license_flg = false;

            // Must run before readIniFile, which sets Width and Height and writes into
            // textBox_UPDATE_INTERVAL and label_LICENSE.
            InitializeComponent();

            pf_items_list = new List<pf_items>();
            ini_file = new iniFile(gPfDataFolder + INI_FILE);
            readIniFile();
            // Loading stored tabs must not count as an unsaved change, so the flag is reset after
            // readIniFile.
            update_flg = false;
        }

        private void PfForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the timer first so no tick starts a price update while the worker threads are
            // being waited on.
            timer_UPDATE_NOW_RATE.Enabled = false;

            // Clears each item's change flag and carries it into the form flag, so an edit inside
            // any tab also triggers the save prompt.
            foreach (pf_items item in pf_items_list)
            {
                if (item.update_flg)
                {
                    item.update_flg = false;
                    update_flg = true;
                }
            }

            if (update_flg)
            {
                DialogResult result = MessageBox.Show("変更を保存しますか？", "確認", MessageBoxButtons.YesNo);
                if (result == DialogResult.Yes)
                {
                    button_SAVE_Click(sender, e);
                    // button_SAVE_Click already writes the settings; save_pfSetting below writes the
                    // same values again, and the worker threads are waited for as on every exit.
                }
            }

            // Runs whether or not the user chose to save, so the interval, license and window size
            // are always kept. It writes only setting keys and leaves the rate_data sections
            // untouched.
            save_pfSetting();

            foreach (pf_items item in pf_items_list)
            {
                // Blocks until each item's background work has ended before the form goes away.
                item.wait_thread_finish();
            }
        }

        /// <summary>
        /// Writes the setting keys and saves the file. The key is written only once validated, so
        /// an unmatched entry is never stored.
        /// </summary>
        private void save_pfSetting()
        {
            ini_file.setIniFileValue("setting", "interval_time", textBox_UPDATE_INTERVAL.Text);
            if (license_flg)
            {
                ini_file.setIniFileValue("setting", "license_key_pandf", licenseStr);
            }
            ini_file.setIniFileValue("setting", "fwidth", this.Width.ToString());
            ini_file.setIniFileValue("setting", "fheight", this.Height.ToString());
            ini_file.saveFile();
        }

        /// <summary>
        /// Reads the stored key only while not yet validated, and returns the flag as it stands
        /// afterwards.
        /// </summary>
        private bool licenseChk()
        {
            if (!license_flg)
            {
                licenseStr = string.Copy(ini_file.getIniFileValue("setting", "license_key_pandf", ""));
                if (string.Compare(licenseStr, LICENSE_KEY) == 0)
                {
                    label_LICENSE.Text = "License認証:OK";
                    license_flg = true;
                }
            }
            return license_flg;
        }

        private void readIniFile()
        {
            // Defaults are the current size. For example, a stored 1017 by 636 gives TAB_WIDTH
            // 1002 and TAB_HEIGHT 544.
            int width = ini_file.getIniFileValueInt("setting", "fwidth", this.Width.ToString());
            int height = ini_file.getIniFileValueInt("setting", "fheight", this.Height.ToString());
            this.Width = width;
            this.Height = height;
            TAB_HEIGHT = height - 92;
            TAB_WIDTH = width - 15;

            // Runs before any tab is built so a stored valid key lifts the three-tab limit during
            // loading.
            licenseChk();

            textBox_UPDATE_INTERVAL.Text = ini_file.getIniFileValue("setting", "interval_time", "180");

            // tab_index holds the saved tab count n, read as sections rate_data0 through
            // rate_data(n-1).
            int tabCount = ini_file.getIniFileValueInt("setting", "tab_index", "0");
            for (int index = 0; index < tabCount; index++)
            {
                string section = "rate_data" + index.ToString();
                pf_items item = new pf_items(TAB_WIDTH, TAB_HEIGHT);
                item.text_CODE.Text = ini_file.getIniFileValue(section, "code", "0000");
                item.text_DATA_NUM.Text = ini_file.getIniFileValue(section, "data_num", "30");
                item.text_STEP.Text = ini_file.getIniFileValue(section, "steps", "20");
                item.name = ini_file.getIniFileValue(section, "name", "no_name");
                item.market_name = ini_file.getIniFileValue(section, "market", "東証");

                // The Nikkei average entry has no security code, so its code box is hidden and the
                // label shows only the market name.
                if (item.market_name.CompareTo("日経平均") != 0)
                {
                    item.label_code.Text = item.market_name + " 証券コード";
                }
                else
                {
                    item.text_CODE.Visible = false;
                    item.label_code.Text = item.market_name;
                }

                // The CSV is named after the item. Each row gives a date in column 0 and a close
                // in column 1, parsed with current-culture formats, matching the ToShortDateString
                // and ToString used by Save.
                csvFile csv = new csvFile(gPfDataFolder + item.name + ".csv", FileMode.Open);
                for (int row = 0; row < csv.getCount(); row++)
                {
                    DateTime date = DateTime.Parse(csv.getCellData(row, 0));
                    double owarine = double.Parse(csv.getCellData(row, 1));
                    item.addDateOwarine2gridView(date, owarine);
                }

                if (!addTabPage(item))
                {
                    // When the limit is hit and no valid key is entered, loading stops, and the
                    // remaining saved tabs are not shown this session.
                    return;
                }
            }
        }

        /// <summary>
        /// Returns false only when the three-tab limit is reached without a license. Otherwise it
        /// creates the tab control below the toolbar at y 58 if needed, then adds the page and the
        /// list entry.
        /// </summary>
        private bool addTabPage(pf_items item)
        {
            item.button_Close.Click += new EventHandler(button_CloseClick);

            if (myTabControl == null)
            {
                myTabControl = new TabControl();
                myTabControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
                myTabControl.Location = new Point(0, 58);
                myTabControl.Size = new Size(TAB_WIDTH, TAB_HEIGHT);
                this.Controls.Add(myTabControl);
            }

            // ライセンスが無い場合は3タブまで
            if (myTabControl.TabPages.Count >= 3 && !license_flg)
            {
                // With three pages and no license, opens the license dialog. The sender argument
                // is not read by that handler.
                LicenseInput_ToolStripMenuItem_Click(0, new EventArgs());
                if (!license_flg)
                {
                    return false;
                }
            }

            TabPage page = new TabPage();
            page.UseVisualStyleBackColor = true;
            // button_CloseClick matches a tab to its item by this text, so the name is what links
            // them.
            page.Text = item.name;
            myTabControl.TabPages.Add(page);
            page.Controls.Add(item.gridview_PF);
            page.Controls.Add(item.item_panel);
            pf_items_list.Add(item);
            return true;
        }

        private void button_ADD_Click(object sender, EventArgs e)
        {
            pf_items item = new pf_items(TAB_WIDTH, TAB_HEIGHT);
            AddForm addForm = new AddForm(item);
            // AddForm fills in the new item, and only an OK result adds it.
            addForm.ShowDialog();
            if (addForm.DialogResult != DialogResult.OK)
            {
                return;
            }
            update_flg = true;
            // update_flg is already set even if addTabPage refuses the item.
            addTabPage(item);
        }

        /// <summary>
        /// Rebuilds the whole ini from scratch and renumbers sections from 0. For example, after
        /// closing the middle one of three tabs, the other two become rate_data0 and rate_data1,
        /// and tab_index becomes 2.
        /// </summary>
        private void button_SAVE_Click(object sender, EventArgs e)
        {
            update_flg = false;
            ini_file.clearIniFileData();
            save_pfSetting();

            // 閉じたタブのデータファイルを削除
            foreach (string name in closeTabName)
            {
                try
                {
                    // Deletion runs before the CSVs are rewritten, so a new tab reusing a closed
                    // tab's name keeps its fresh file. Failures are ignored and the name is still
                    // dropped from the list.
                    File.Delete(gPfDataFolder + name + ".csv");
                }
                catch
                {
                }
            }
            closeTabName.Clear();

            if (myTabControl != null)
            {
                int tabIndex = 0;
                foreach (pf_items item in pf_items_list)
                {
                    string section = "rate_data" + tabIndex.ToString();
                    item.update_flg = false;
                    ini_file.setIniFileValue(section, "code", item.text_CODE.Text);
                    ini_file.setIniFileValue(section, "data_num", item.text_DATA_NUM.Text);
                    ini_file.setIniFileValue(section, "steps", item.text_STEP.Text);
                    ini_file.setIniFileValue(section, "name", item.name);
                    ini_file.setIniFileValue(section, "market", item.market_name);

                    csvFile csv = new csvFile(gPfDataFolder + item.name + ".csv", FileMode.CreateNew);
                    List<DateTime> dates = new List<DateTime>();
                    List<double> owarines = new List<double>();
                    item.getDateOwarine(out dates, out owarines, 0);
                    for (int i = 0; i < dates.Count; i++)
                    {
                        string line = dates[i].ToShortDateString() + "," + owarines[i].ToString();
                        csv.insertLineData(line, 0);
                    }
                    csv.saveFile();
                    tabIndex++;
                }
                // The count readIniFile reads back to know how many sections to load.
                ini_file.setIniFileValue("setting", "tab_index", tabIndex.ToString());
            }
            ini_file.saveFile();
        }

        private void button_ALL_EXEC_Click(object sender, EventArgs e)
        {
            foreach (pf_items item in pf_items_list)
            {
                // Each item builds its chart in turn, in tab order.
                item.updateAndExec(sender, e);
            }
        }

        /// <summary>
        /// Acts on the selected tab rather than on the button that raised the event, then removes
        /// the first item whose name equals the tab text.
        /// </summary>
        public void button_CloseClick(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("タブを閉じますか？", "確認", MessageBoxButtons.OKCancel);
            TabPage page = myTabControl.SelectedTab;
            if (result == DialogResult.Cancel)
            {
                return;
            }

            update_flg = true;
            // Queued for deletion of its CSV at the next Save.
            closeTabName.Add(page.Text);

            for (int i = 0; i < pf_items_list.Count; i++)
            {
                if (page.Text == pf_items_list[i].name)
                {
                    pf_items_list.RemoveAt(i);
                    break;
                }
            }

            // Removes just this page, unless it is the last one, in which case all pages are
            // cleared.
            if (myTabControl.TabPages.Count != 1)
            {
                myTabControl.TabPages.Remove(page);
                return;
            }
            myTabControl.TabPages.Clear();
        }

        /// <summary>
        /// Falls back to 180 seconds when the text is not a number, and raises anything below 3 to
        /// 3, writing the value back. It then sets the interval in milliseconds, for example 180 to
        /// 180000, and runs the timer only while the box is checked.
        /// </summary>
        private void checkBox_UPDATE_NOW_RATE_CheckedChanged(object sender, EventArgs e)
        {
            int interval;
            if (!int.TryParse(textBox_UPDATE_INTERVAL.Text, out interval))
            {
                textBox_UPDATE_INTERVAL.Text = "180";
                interval = 180;
            }
            if (interval < 3)
            {
                textBox_UPDATE_INTERVAL.Text = "3";
                interval = 3;
            }
            timer_UPDATE_NOW_RATE.Interval = interval * 1000;
            timer_UPDATE_NOW_RATE.Enabled = checkBox_UPDATE_NOW_RATE.Checked;
        }

        /// <summary>
        /// Non-numeric text is reset to "180", which raises this event once more. Values at or
        /// below 10 give the timer 10 seconds but leave the text as typed.
        /// </summary>
        private void textBox_UPDATE_INTERVAL_TextChanged(object sender, EventArgs e)
        {
            int interval;
            if (!int.TryParse(textBox_UPDATE_INTERVAL.Text, out interval))
            {
                textBox_UPDATE_INTERVAL.Text = "180";
                interval = 180;
            }
            if (interval <= 10)
            {
                interval = 10;
            }
            timer_UPDATE_NOW_RATE.Interval = interval * 1000;
        }

        /// <summary>
        /// Shared by the timer and the manual button. Checking the sender lets a manual fetch run
        /// while the timer is off, and each tab position is looked up in pf_items_list.
        /// </summary>
        private void timer_UPDATE_NOW_RATE_Tick(object sender, EventArgs e)
        {
            if (myTabControl == null)
            {
                return;
            }
            for (int i = 0; i < myTabControl.TabCount; i++)
            {
                if (sender.Equals(button_GET_NOW_RATE) || timer_UPDATE_NOW_RATE.Enabled)
                {
                    pf_items item = pf_items_list[i];
                    item.updateNowRate();
                }
            }
        }

        private void button_GET_NOW_RATE_Click(object sender, EventArgs e)
        {
            // Passes the button along as sender, which is what the tick handler checks for.
            timer_UPDATE_NOW_RATE_Tick(sender, e);
        }

        /// <summary>
        /// Writes a Shift_JIS CSV with item names on the first line and "date,close" pairs on the
        /// second, then data rows from row 1 up. The last row written is the first one where every
        /// item's getter returned false.
        /// </summary>
        private void CSVOutput_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (openFileDialog_CSV_OUTPUT.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            string fileName = openFileDialog_CSV_OUTPUT.FileName;
            // The second argument false makes the writer overwrite any existing file.
            StreamWriter writer = new StreamWriter(fileName, false, Encoding.GetEncoding("shift_jis"));

            string line = "";
            string header = "";
            foreach (pf_items item in pf_items_list)
            {
                // Places each name in the close column of its pair; two items A and B give
                // ",A,,B,".
                line = line + "," + item.name + ",";
                header += "日付,終値,";
            }
            writer.WriteLine(line);
            writer.WriteLine(header);

            string cell = "";
            bool hasData = true;
            int row = 1;
            while (hasData)
            {
                hasData = false;
                line = "";
                foreach (pf_items item in pf_items_list)
                {
                    bool found = item.get_date_owarine_str(row, out cell);
                    if (!hasData)
                    {
                        // Stays true once any item has reported data for this row.
                        hasData = found;
                    }
                    line = line + cell + ",";
                }
                writer.WriteLine(line);
                row++;
            }
            writer.Close();
        }

        private void Exit_EToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Add_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            button_ADD_Click(sender, e);
        }

        private void PandFMake_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            button_ALL_EXEC_Click(sender, e);
        }

        private void GetKabuka_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Sends the button itself as sender so the tick handler's sender check passes.
            button_GET_NOW_RATE_Click(button_GET_NOW_RATE, e);
        }

        private void LicenseInput_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LicenseForm licenseForm = new LicenseForm();
            licenseForm.ShowDialog();
            if (licenseForm.DialogResult != DialogResult.OK)
            {
                return;
            }

            // A mismatched key still replaces licenseStr, but it leaves the flag false so it is
            // never saved.
            licenseStr = string.Copy(licenseForm.license_key);
            if (string.Compare(licenseStr, LICENSE_KEY) == 0)
            {
                label_LICENSE.Text = "License認証:OK";
                license_flg = true;
                // Stored and saved at once, so the key survives even if the user later declines to
                // save on exit.
                ini_file.setIniFileValue("setting", "license_key_pandf", licenseStr);
                ini_file.saveFile();
            }
        }

        private void SupportHomePage_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Hands the address to the shell, which opens it with the default handler.
            Process.Start("http://support.example/2013/12/blog-post.html");
        }

        private void AboutVersion_AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            VersionForm versionForm = new VersionForm();
            // Shown modally, and nothing is read back from it.
            versionForm.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // The designer container owns the timer, so disposing it also releases the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar buttons, interval controls, license label, menus and CSV dialog, and
        /// wires each event. The timer interval set here is replaced whenever the interval text
        /// changes or the checkbox is toggled.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PfForm));
            this.button_ADD = new System.Windows.Forms.Button();
            this.button_SAVE = new System.Windows.Forms.Button();
            this.button_ALL_EXEC = new System.Windows.Forms.Button();
            this.timer_UPDATE_NOW_RATE = new System.Windows.Forms.Timer(this.components);
            this.checkBox_UPDATE_NOW_RATE = new System.Windows.Forms.CheckBox();
            this.textBox_UPDATE_INTERVAL = new System.Windows.Forms.TextBox();
            this.label_UPDATE_TIME_SEC = new System.Windows.Forms.Label();
            this.button_GET_NOW_RATE = new System.Windows.Forms.Button();
            this.label_LICENSE = new System.Windows.Forms.Label();
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileFToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CSVOutput_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Exit_EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.編集EToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.Add_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.PandFMake_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.GetKabuka_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.LicenseInput_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.SupportHomePage_ToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.AboutVersion_AToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openFileDialog_CSV_OUTPUT = new System.Windows.Forms.OpenFileDialog();
            this.menuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // button_ADD
            // 
            this.button_ADD.Location = new System.Drawing.Point(12, 29);
            this.button_ADD.Name = "button_ADD";
            this.button_ADD.Size = new System.Drawing.Size(75, 23);
            this.button_ADD.TabIndex = 1;
            this.button_ADD.Text = "Add";
            this.button_ADD.UseVisualStyleBackColor = true;
            this.button_ADD.Click += new System.EventHandler(this.button_ADD_Click);
            // 
            // button_SAVE
            // 
            this.button_SAVE.Location = new System.Drawing.Point(94, 28);
            this.button_SAVE.Name = "button_SAVE";
            this.button_SAVE.Size = new System.Drawing.Size(75, 23);
            this.button_SAVE.TabIndex = 2;
            this.button_SAVE.Text = "Save";
            this.button_SAVE.UseVisualStyleBackColor = true;
            this.button_SAVE.Click += new System.EventHandler(this.button_SAVE_Click);
            // 
            // button_ALL_EXEC
            // 
            this.button_ALL_EXEC.Location = new System.Drawing.Point(175, 28);
            this.button_ALL_EXEC.Name = "button_ALL_EXEC";
            this.button_ALL_EXEC.Size = new System.Drawing.Size(109, 23);
            this.button_ALL_EXEC.TabIndex = 3;
            this.button_ALL_EXEC.Text = "PandF全て作成";
            this.button_ALL_EXEC.UseVisualStyleBackColor = true;
            this.button_ALL_EXEC.Click += new System.EventHandler(this.button_ALL_EXEC_Click);
            // 
            // timer_UPDATE_NOW_RATE
            // 
            this.timer_UPDATE_NOW_RATE.Interval = 18000;
            this.timer_UPDATE_NOW_RATE.Tick += new System.EventHandler(this.timer_UPDATE_NOW_RATE_Tick);
            // 
            // checkBox_UPDATE_NOW_RATE
            // 
            this.checkBox_UPDATE_NOW_RATE.AutoSize = true;
            this.checkBox_UPDATE_NOW_RATE.Location = new System.Drawing.Point(302, 32);
            this.checkBox_UPDATE_NOW_RATE.Name = "checkBox_UPDATE_NOW_RATE";
            this.checkBox_UPDATE_NOW_RATE.Size = new System.Drawing.Size(120, 16);
            this.checkBox_UPDATE_NOW_RATE.TabIndex = 4;
            this.checkBox_UPDATE_NOW_RATE.Text = "現在株価定期更新";
            this.checkBox_UPDATE_NOW_RATE.UseVisualStyleBackColor = true;
            this.checkBox_UPDATE_NOW_RATE.CheckedChanged += new System.EventHandler(this.checkBox_UPDATE_NOW_RATE_CheckedChanged);
            // 
            // textBox_UPDATE_INTERVAL
            // 
            this.textBox_UPDATE_INTERVAL.Location = new System.Drawing.Point(428, 29);
            this.textBox_UPDATE_INTERVAL.Name = "textBox_UPDATE_INTERVAL";
            this.textBox_UPDATE_INTERVAL.Size = new System.Drawing.Size(56, 19);
            this.textBox_UPDATE_INTERVAL.TabIndex = 5;
            this.textBox_UPDATE_INTERVAL.Text = "180";
            this.textBox_UPDATE_INTERVAL.TextChanged += new System.EventHandler(this.textBox_UPDATE_INTERVAL_TextChanged);
            // 
            // label_UPDATE_TIME_SEC
            // 
            this.label_UPDATE_TIME_SEC.AutoSize = true;
            this.label_UPDATE_TIME_SEC.Location = new System.Drawing.Point(491, 36);
            this.label_UPDATE_TIME_SEC.Name = "label_UPDATE_TIME_SEC";
            this.label_UPDATE_TIME_SEC.Size = new System.Drawing.Size(45, 12);
            this.label_UPDATE_TIME_SEC.TabIndex = 6;
            this.label_UPDATE_TIME_SEC.Text = "秒 間隔";
            // 
            // button_GET_NOW_RATE
            // 
            this.button_GET_NOW_RATE.Location = new System.Drawing.Point(542, 29);
            this.button_GET_NOW_RATE.Name = "button_GET_NOW_RATE";
            this.button_GET_NOW_RATE.Size = new System.Drawing.Size(149, 23);
            this.button_GET_NOW_RATE.TabIndex = 7;
            this.button_GET_NOW_RATE.Text = "現在株価を今すぐ取得";
            this.button_GET_NOW_RATE.UseVisualStyleBackColor = true;
            this.button_GET_NOW_RATE.Click += new System.EventHandler(this.button_GET_NOW_RATE_Click);
            // 
            // label_LICENSE
            // 
            this.label_LICENSE.AutoSize = true;
            this.label_LICENSE.Font = new System.Drawing.Font("MS UI Gothic", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.label_LICENSE.Location = new System.Drawing.Point(697, 34);
            this.label_LICENSE.Name = "label_LICENSE";
            this.label_LICENSE.Size = new System.Drawing.Size(101, 13);
            this.label_LICENSE.TabIndex = 8;
            this.label_LICENSE.Text = "License認証：NG";
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileFToolStripMenuItem,
            this.編集EToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(1001, 24);
            this.menuStrip1.TabIndex = 10;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileFToolStripMenuItem
            // 
            this.fileFToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CSVOutput_ToolStripMenuItem,
            this.Exit_EToolStripMenuItem});
            this.fileFToolStripMenuItem.Name = "fileFToolStripMenuItem";
            this.fileFToolStripMenuItem.Size = new System.Drawing.Size(66, 20);
            this.fileFToolStripMenuItem.Text = "ファイル(&F)";
            // 
            // CSVOutput_ToolStripMenuItem
            // 
            this.CSVOutput_ToolStripMenuItem.Name = "CSVOutput_ToolStripMenuItem";
            this.CSVOutput_ToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.CSVOutput_ToolStripMenuItem.Text = "株価CSV出力";
            this.CSVOutput_ToolStripMenuItem.Click += new System.EventHandler(this.CSVOutput_ToolStripMenuItem_Click);
            // 
            // Exit_EToolStripMenuItem
            // 
            this.Exit_EToolStripMenuItem.Name = "Exit_EToolStripMenuItem";
            this.Exit_EToolStripMenuItem.Size = new System.Drawing.Size(142, 22);
            this.Exit_EToolStripMenuItem.Text = "終了(&X)";
            this.Exit_EToolStripMenuItem.Click += new System.EventHandler(this.Exit_EToolStripMenuItem_Click);
            // 
            // 編集EToolStripMenuItem
            // 
            this.編集EToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.Add_ToolStripMenuItem,
            this.PandFMake_ToolStripMenuItem,
            this.GetKabuka_ToolStripMenuItem});
            this.編集EToolStripMenuItem.Name = "編集EToolStripMenuItem";
            this.編集EToolStripMenuItem.Size = new System.Drawing.Size(57, 20);
            this.編集EToolStripMenuItem.Text = "編集(&E)";
            // 
            // Add_ToolStripMenuItem
            // 
            this.Add_ToolStripMenuItem.Name = "Add_ToolStripMenuItem";
            this.Add_ToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.Add_ToolStripMenuItem.Text = "追加";
            this.Add_ToolStripMenuItem.Click += new System.EventHandler(this.Add_ToolStripMenuItem_Click);
            // 
            // PandFMake_ToolStripMenuItem
            // 
            this.PandFMake_ToolStripMenuItem.Name = "PandFMake_ToolStripMenuItem";
            this.PandFMake_ToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.PandFMake_ToolStripMenuItem.Text = "PandF全て作成";
            this.PandFMake_ToolStripMenuItem.Click += new System.EventHandler(this.PandFMake_ToolStripMenuItem_Click);
            // 
            // GetKabuka_ToolStripMenuItem
            // 
            this.GetKabuka_ToolStripMenuItem.Name = "GetKabuka_ToolStripMenuItem";
            this.GetKabuka_ToolStripMenuItem.Size = new System.Drawing.Size(155, 22);
            this.GetKabuka_ToolStripMenuItem.Text = "現在株価を取得";
            this.GetKabuka_ToolStripMenuItem.Click += new System.EventHandler(this.GetKabuka_ToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.LicenseInput_ToolStripMenuItem,
            this.SupportHomePage_ToolStripMenuItem,
            this.AboutVersion_AToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(65, 20);
            this.helpToolStripMenuItem.Text = "ヘルプ(&H)";
            // 
            // LicenseInput_ToolStripMenuItem
            // 
            this.LicenseInput_ToolStripMenuItem.Name = "LicenseInput_ToolStripMenuItem";
            this.LicenseInput_ToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.LicenseInput_ToolStripMenuItem.Text = "ライセンスキー入力";
            this.LicenseInput_ToolStripMenuItem.Click += new System.EventHandler(this.LicenseInput_ToolStripMenuItem_Click);
            // 
            // SupportHomePage_ToolStripMenuItem
            // 
            this.SupportHomePage_ToolStripMenuItem.Name = "SupportHomePage_ToolStripMenuItem";
            this.SupportHomePage_ToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.SupportHomePage_ToolStripMenuItem.Text = "サポートホームページ";
            this.SupportHomePage_ToolStripMenuItem.Click += new System.EventHandler(this.SupportHomePage_ToolStripMenuItem_Click);
            // 
            // AboutVersion_AToolStripMenuItem
            // 
            this.AboutVersion_AToolStripMenuItem.Name = "AboutVersion_AToolStripMenuItem";
            this.AboutVersion_AToolStripMenuItem.Size = new System.Drawing.Size(164, 22);
            this.AboutVersion_AToolStripMenuItem.Text = "バージョン情報(&A)";
            this.AboutVersion_AToolStripMenuItem.Click += new System.EventHandler(this.AboutVersion_AToolStripMenuItem_Click);
            // 
            // openFileDialog_CSV_OUTPUT
            // 
            this.openFileDialog_CSV_OUTPUT.CheckFileExists = false;
            this.openFileDialog_CSV_OUTPUT.Filter = "csvファイル(*.csv)|*.csv|すべてのファイル(*.*)|*.*";
            // 
            // PfForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1001, 544);
            this.Controls.Add(this.label_LICENSE);
            this.Controls.Add(this.button_GET_NOW_RATE);
            this.Controls.Add(this.label_UPDATE_TIME_SEC);
            this.Controls.Add(this.textBox_UPDATE_INTERVAL);
            this.Controls.Add(this.checkBox_UPDATE_NOW_RATE);
            this.Controls.Add(this.button_ALL_EXEC);
            this.Controls.Add(this.button_SAVE);
            this.Controls.Add(this.button_ADD);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "PfForm";
            this.Text = "P&F株価チャート V2.11";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PfForm_FormClosing);
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
