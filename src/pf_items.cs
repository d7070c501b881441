/*
 * Builds one stock tab: a panel of controls above a grid whose first three columns hold date,
 * close and a price ladder, with row 0 as the header and later rows holding closes newest first.
 * Closing prices are fetched page by page on a worker thread and handed to the UI thread by
 * BeginInvoke, which inserts only dates newer than the grid's top date. The current price is
 * fetched the same way into a label. Drawing reads the closes oldest first, writes a descending
 * ladder into the Rate column, maps each close to a ladder row and marks rising and falling runs
 * in added columns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.Linq;

namespace PF
{
    public class pf_items
    {
        public Button button_Exec, button_UpdateData;
        public Button button_Close;
        public TextBox text_MIN_RATE, text_MAX_RATE, text_STEP;
        public DataGridView gridview_PF;
        public string name;
        /// <summary>
        /// Set to true each time fetched rows are merged into the grid; nothing in this class sets
        /// it back to false.
        /// </summary>
        public bool update_flg;

        public Label label_code, label_data_num;
        public Label label_step;
        public Panel item_panel;
        public Label label_now_rate;
        public LinkLabel yahoo_pg;
        public TextBox text_CODE, text_DATA_NUM;
        /// <summary>
        /// Chooses the one-letter suffix appended to the code in every request URL.
        /// </summary>
        public string market_name;
        /// <summary>
        /// Asks the UI-thread merge to draw the chart right after inserting fetched rows; the merge
        /// clears it after drawing.
        /// </summary>
        private bool flg_update_and_exec;
        /// <summary>
        /// True from just before the close-price thread starts until it ends; each exit path of
        /// updateOwarineThread clears it, and while it is set no second fetch starts.
        /// </summary>
        private bool updateOwarineExecute;
        private bool updateNowRateExecute;

        public pf_items(int tab_width, int tab_height)
        {
            update_flg = false;
            DataGridViewCellStyle style1 = new DataGridViewCellStyle();

            item_panel = new Panel();

            button_Exec = new Button();
            button_UpdateData = new Button();
            button_Close = new Button();

            text_CODE = new TextBox();
            text_DATA_NUM = new TextBox();
            text_MIN_RATE = new TextBox();
            text_MAX_RATE = new TextBox();
            text_STEP = new TextBox();

            gridview_PF = new DataGridView();

            button_Exec.Text = "PandF作成";
            button_UpdateData.Text = "終値データ取得";
            button_Close.Text = "このタブを閉じる";


            label_code = new Label();
            label_data_num = new Label();
            label_step = new Label();
            label_now_rate = new Label();

            yahoo_pg = new LinkLabel();
            this.yahoo_pg.Width = 120;

            this.market_name = "";

            this.label_code.Width = 90;
            this.label_data_num.Width = 156;
            this.label_step.Width = 30;
            label_now_rate.Font = new Font("MS UI Gothic", 11.25f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(128)));
            label_now_rate.AutoSize = true;

            this.text_CODE.Width = 60;
            this.text_DATA_NUM.Width = 60;
            text_MAX_RATE.Width = 60;
            text_MIN_RATE.Width = 60;
            text_STEP.Width = 60;

            button_UpdateData.Width = 100;
            button_Close.Width = 100;

            this.item_panel.Dock = System.Windows.Forms.DockStyle.Top;
            this.item_panel.Location = new System.Drawing.Point(0, 0);
            this.item_panel.Controls.Add(this.label_code);
            this.item_panel.Controls.Add(this.label_data_num);
            this.item_panel.Controls.Add(this.label_step);
            this.item_panel.Controls.Add(this.button_Exec);
            this.item_panel.Controls.Add(this.button_UpdateData);
            this.item_panel.Controls.Add(this.button_Close);
            this.item_panel.Controls.Add(this.text_CODE);
            this.item_panel.Controls.Add(this.text_DATA_NUM);
            this.item_panel.Controls.Add(this.text_STEP);
            this.item_panel.Controls.Add(this.label_now_rate);
            this.item_panel.Controls.Add(this.yahoo_pg);
            
            // Controls go left to right, each x being the previous x plus that control's width and
            // a gap; with the default button width of 75, button_UpdateData lands at 12 + 8 + 75 =
            // 95 and label_code at 95 + 8 + 100 = 203.
            int x = 12;
            this.button_Exec.Location = new System.Drawing.Point(x, 6);
            x = x + 8 + this.button_Exec.Width;               //button_Exec
            this.button_UpdateData.Location = new System.Drawing.Point(x, 6);
            x = x + 8 + this.button_UpdateData.Width;         //button_UpdateData
            this.label_code.Location = new System.Drawing.Point(x, 12);
            x = x + this.label_code.Width;                    //label_CODE
            this.text_CODE.Location = new System.Drawing.Point(x, 8);
            x = x + 12 + this.text_CODE.Width;                //text_CODE
            this.label_data_num.Location = new System.Drawing.Point(x, 12);
            x = x + this.label_data_num.Width;                //label_DATA_NUM
            this.text_DATA_NUM.Location = new System.Drawing.Point(x, 8);
            x = x + 12 + this.text_DATA_NUM.Width;            //text_DATA_NUM;
            this.label_step.Location = new System.Drawing.Point(x, 12);
            x = x + 4 + this.label_step.Width;                //label_step
            this.text_STEP.Location = new System.Drawing.Point(x, 8);
            x = x + 8 + this.text_STEP.Width;                 //text_STEP
            this.button_Close.Location = new System.Drawing.Point(x, 6);
            x = x + 8 + this.button_Close.Width;              //button_Close
            this.yahoo_pg.Location = new System.Drawing.Point(x, 12);
            // A second row starts again at x 12 below the buttons; the panel height of 56 leaves
            // room for both rows.
            x = 12;
            this.label_now_rate.Location = new System.Drawing.Point(x, 34);

            this.item_panel.Height = 56;

            // 
            // label_CODE
            // 
            this.label_code.Text = "証券コード";
            // 
            // label_DATA_NUM
            // 
            this.label_data_num.Text = "PandF描画に使用するデータ数";
            // 
            // label_step
            // 
            this.label_step.Text = "値幅";
            // 
            // text_CODE
            // 
            this.text_CODE.ReadOnly = true;

            this.label_now_rate.Text = "現在株価未取得";
            this.yahoo_pg.Text = "Yahoo!ファイナンスを開く";

            this.gridview_PF.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gridview_PF.AllowUserToAddRows = false;
            this.gridview_PF.AllowUserToResizeRows = false;
            this.gridview_PF.AllowUserToResizeColumns = false;
            this.gridview_PF.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.gridview_PF.ColumnHeadersVisible = false;

            style1.Alignment = DataGridViewContentAlignment.MiddleLeft;
            style1.BackColor = SystemColors.Window;
            style1.Font = new Font("MS UI Gothic", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(128)));
            style1.ForeColor = SystemColors.ControlText;
            style1.WrapMode = DataGridViewTriState.False;
            this.gridview_PF.DefaultCellStyle = style1;
            this.gridview_PF.RowHeadersVisible = false;
            this.gridview_PF.RowTemplate.Height = 21;
            this.gridview_PF.ScrollBars = ScrollBars.Both;
            DataGridViewTextBoxColumn columnHeader0 = new DataGridViewTextBoxColumn();
            columnHeader0.Width = 70;
            DataGridViewTextBoxColumn columnHeader1 = new DataGridViewTextBoxColumn();
            columnHeader1.Width = 70;
            DataGridViewTextBoxColumn columnHeader2 = new DataGridViewTextBoxColumn();
            columnHeader2.Width = 70;
            this.gridview_PF.Columns.Add(columnHeader0);
            this.gridview_PF.Columns.Add(columnHeader1);
            this.gridview_PF.Columns.Add(columnHeader2);
            // Column headers are hidden, so row 0 carries the header text as ordinary cells; every
            // data loop in this class therefore starts at row 1.
            this.gridview_PF.Rows.Add();
            this.gridview_PF.Rows[0].Cells[0].Value = "Date";
            this.gridview_PF.Rows[0].Cells[1].Value = "終値";
            this.gridview_PF.Rows[0].Cells[2].Value = "Rate";

            button_Exec.Click += new EventHandler(this.button_ExecClick);
            button_UpdateData.Click += new EventHandler(this.button_UpdateDataClick);
            yahoo_pg.Click += this.linklabel_yahoo_pgClick;
        }
        /// <summary>
        /// Blocks the caller, polling every millisecond, until neither fetch thread is running. The
        /// flags clear after the results are posted, so a posted grid or label update may still be
        /// waiting on the UI thread when this returns.
        /// </summary>
        public void wait_thread_finish()
        {
            while (this.updateOwarineExecute || this.updateNowRateExecute)
            {
                Thread.Sleep(1);
            }
        }
        /// <summary>
        /// If a fetch is already running no new one starts, and the flag is then honoured by the
        /// next merge that runs.
        /// </summary>
        public void updateAndExec(object sender, EventArgs e)
        {
            this.flg_update_and_exec = true;
            this.button_UpdateDataClick(sender, e);
        }
        private void button_ExecClick(Object sender, EventArgs e)
        {
            drawPfChart();
        }
        private delegate void updateOwarineDelegate(List<DateTime> date_list, List<double> owarine_list);
        /// <summary>
        /// Runs on the UI thread with the lists from updateOwarineThread, which must be
        /// index-matched and of equal length.
        /// </summary>
        private void update_gridview_PF_dlg_func(List<DateTime> date_list, List<double> owarine_list)
        {
            update_flg = true;
            DateTime dt = new DateTime(2000,1, 1);
            // Takes the first row with a parseable date, normally row 1, the newest stored close;
            // if no data row has a date value, the fixed starting value is the cutoff.
            for (int row = 1; row < gridview_PF.Rows.Count; row++)
            {
                if (gridview_PF.Rows[row].Cells[0].Value != null && DateTime.TryParse(gridview_PF.Rows[row].Cells[0].Value.ToString(), out dt))
                {
                    break;
                }
            }
            // Only dates after the cutoff are added. Each is inserted at row 1, pushing earlier
            // inserts down, so walking the list from its end leaves date_list[0] on top: for [D0,
            // D1], D1 goes in first and D0 then lands above it.
            for (int i = date_list.Count - 1; i >= 0; i--)
            {
                if (dt.CompareTo(date_list[i]) < 0)
                {
                    gridview_PF.Rows.Insert(1, 1);
                    gridview_PF.Rows[1].Cells[0].Value = date_list[i].ToShortDateString();
                    gridview_PF.Rows[1].Cells[1].Value = owarine_list[i].ToString("F2");
                }
            }
            // Drawing waits until the new rows are in place, which is why updateAndExec routes
            // through here instead of drawing directly.
            if (this.flg_update_and_exec)
            {
                this.drawPfChart();
                this.flg_update_and_exec = false;
            }
        }
        private void updateOwarineThread()
        {
            List<DateTime> date_list = new List<DateTime>();
            List<double> owarine_list = new List<double>();
            DateTime today = DateTime.Today;

            
            MatchCollection mc;
            string market = this.get_market_extend(this.market_name);
            DateTime start_date = today.AddYears(-1);
            int row;
            // With no data rows the request starts one year back; otherwise it starts at the first
            // parsed grid date, so that date comes back too and the merge drops it as not newer.
            for (row = 1; row < gridview_PF.Rows.Count; row++)
            {
                if (gridview_PF.Rows[row].Cells[0].Value != null && DateTime.TryParse(gridview_PF.Rows[row].Cells[0].Value.ToString(), out start_date))
                {
                    break;
                }
            }
            // If the newest stored close is today's, no request is made.
            if (today == start_date)
            {
                this.updateOwarineExecute = false;
                return;
            }


            string HTMLSrctext;
            int page_num;
            string htmlRequestPrefix = "http://info.finance.yahoo.co.jp/history/?code=" + this.text_CODE.Text + "."+market+"&sy=" + start_date.Year + "&sm=" + start_date.Month + "&sd=" + start_date.Day + "&ey=" + today.Year + "&em=" + today.Month + "&ed=" + today.Day + "&tm=d&";
            // The first page is requested with a bare "=" appended; later pages add "p=" with a
            // 1-based page number, so num 1 requests p=2.
            string htmlRequestStr = htmlRequestPrefix + "=";
            htmlRequest req = new htmlRequest();

            if (!req.getHtmlSource(htmlRequestStr, Encoding.GetEncoding("utf-8"), out HTMLSrctext))
            {
                this.updateOwarineExecute = false;
                return;
            }
            // The total entry count comes from the first page; if the pattern matches more than
            // once, the last match sets page_num.
            string pat = "/([0-9]+)件中";
            req.getMatchSrc(HTMLSrctext, pat, out mc);
            if (mc.Count == 0)
            {
                this.updateOwarineExecute = false;
                return;
            }
            page_num = 0;
            foreach (Match m in mc)
            {
                int day_num;
                if (!int.TryParse(m.Groups[1].Value, out day_num))
                {
                    this.updateOwarineExecute = false;
                    return;
                }
                // Pages hold 20 entries, and adding 0.99 before truncating rounds up: 45 entries
                // give 3.24, so 3 pages; 40 give 2.99, so 2 pages.
                page_num = (int)((double)day_num / 20 + 0.99);
            }
            for (int num = 0; num < page_num; num++)
            {
                if (num != 0)
                {
                    htmlRequestStr = htmlRequestPrefix + "p=" + (num + 1);
                    if (!req.getHtmlSource(htmlRequestStr, Encoding.GetEncoding("utf-8"), out HTMLSrctext))
                    {
                        this.updateOwarineExecute = false;
                        return;
                    }
                }
                string pat_date = "<td>(20[0-9][0-9])年([0-9]|[0-9][0-9])月([0-9]|[0-9][0-9])日</td>";

                req.getMatchSrc(HTMLSrctext, pat_date, out mc);
                // A page without any date cell ends the fetch with nothing posted, discarding
                // pages already read.
                if (mc.Count == 0)
                {
                    this.updateOwarineExecute = false;
                    return;
                }
                int n = 0;
                int col_num;
                int col_step;
                //日付抽出
                foreach (Match m in mc)
                {
                    DateTime date;
                    if (str2DateTime(m.Groups[1].Value, m.Groups[2].Value, m.Groups[3].Value, out date))
                    {
                        // A date equal to the last one kept is skipped; n counts only the dates
                        // kept from this page and is used to recognise the table layout.
                        if (date_list.Count == 0)
                        {
                            date_list.Add(date);
                            n++;
                        }
                        else if (date_list[date_list.Count - 1] != date)
                        {
                            date_list.Add(date);
                            n++;
                        }
                    }
                }
                string pat_rate = "<td>([0-9.,]+)</td>";
                req.getMatchSrc(HTMLSrctext, pat_rate, out mc);
                // The numeric cells must be exactly 4 or 6 per kept date, otherwise the fetch
                // stops. With 20 dates, 80 cells means groups of 4 and values taken at indexes 3,
                // 7, 11 and on; 120 cells means groups of 6 and indexes 5, 11, 17.
                if (mc.Count == n * 4)
                {//テーブルの列数に応じて終値の位置を決める
                    col_step = 4;
                    col_num = (4 - 1);
                }
                else if (mc.Count == n * 6)
                {
                    col_step = 6;
                    col_num = (6 - 1);
                }
                else
                {
                    this.updateOwarineExecute = false;
                    return;
                }
                for (int i = col_num; i < mc.Count; i = i + col_step)
                {
                    double owarine;
                    // Default double parsing accepts thousands separators, so a cell of 1,234.5
                    // reads as 1234.5.
                    if (!double.TryParse(mc[i].Groups[1].Value, out owarine))
                    {
                        continue;
                    }
                    owarine_list.Add(owarine);
                }
            }
            // The grid changes only on its UI thread through BeginInvoke; the flag is cleared
            // after posting, so the merge may still be queued when it drops.
            this.gridview_PF.BeginInvoke(new updateOwarineDelegate(this.update_gridview_PF_dlg_func), date_list, owarine_list);
            this.updateOwarineExecute = false;

        }
        private void button_UpdateDataClick(Object sender, EventArgs e)
        {
            if (!this.updateOwarineExecute)
            {
                // The flag is set before Start so the worker's own clearing always comes after it,
                // and clicks while it is set do nothing.
                ThreadStart ts = new ThreadStart(updateOwarineThread);
                Thread thread = new Thread(ts);
                this.updateOwarineExecute = true;
                thread.Start();
            }
        }
        /// <summary>
        /// Returns false with a default date when any part fails to parse; numeric parts that make
        /// no real date, such as month 13, make the DateTime constructor throw instead.
        /// </summary>
        private bool str2DateTime(String yearStr, String monthStr, String dayStr, out DateTime date)
        {
            int year;
            if (!int.TryParse(yearStr, out year))
            {
                date = new DateTime();
                return false;
            }
            int month;
            if (!int.TryParse(monthStr, out month))
            {
                date = new DateTime();
                return false;
            }
            int day;
            if (!int.TryParse(dayStr, out day))
            {
                date = new DateTime();
                return false;
            }
            date = new DateTime(year, month, day);
            return true;
        }
        private void linklabel_yahoo_pgClick(Object sender, EventArgs e)
        {
            string url = "http://stocks.finance.yahoo.co.jp/stocks/detail/?code=" + this.text_CODE.Text
                 + "." + this.get_market_extend(this.market_name);
            System.Diagnostics.Process.Start(url);
        }
        /// <summary>
        /// A step must parse and be above zero; a zero or negative step would never let drawRate's
        /// descending loop reach its lower bound.
        /// </summary>
        private bool inputTextCheck()
        {
            double step;
            if (!double.TryParse(text_STEP.Text, out step)){
                return false; 
            }
            if (step <= 0) { 
                return false; 
            }

            return true;
        }
        /// <summary>
        /// Appends at the bottom, so to keep the newest-first order the other methods read, rows
        /// must be added from newest to oldest.
        /// </summary>
        public void addDateOwarine2gridView(DateTime date, double rate)
        {
            this.gridview_PF.Rows.Add();
            this.gridview_PF.Rows[gridview_PF.Rows.Count - 1].Cells[0].Value = date.ToShortDateString();
            this.gridview_PF.Rows[gridview_PF.Rows.Count - 1].Cells[1].Value = rate.ToString("F2");
        }
        public void updateNowRate()
        {
            // Starts the current-price thread only if one is not already running, setting the flag
            // first as button_UpdateDataClick does.
            if (!this.updateNowRateExecute)
            {
                ThreadStart ts = new ThreadStart(updateNowRateThread);
                Thread thread = new Thread(ts);
                this.updateNowRateExecute = true;
                thread.Start();
            }
        }
        private void updateNowRateThread()
        {
            htmlRequest req = new htmlRequest();
            string HTMLSrctext;
            string url = "http://stocks.finance.yahoo.co.jp/stocks/detail/?code=" + this.text_CODE.Text
                + "." + this.get_market_extend(this.market_name);


            if (!req.getHtmlSource(url, Encoding.GetEncoding("utf-8"), out HTMLSrctext))
            {
                this.updateNowRateExecute = false;
                return;
            }

            MatchCollection mc;

            // Only the first price match is used; with no match the label keeps its last text.
            req.getMatchSrc(HTMLSrctext, "\"stoksPrice\">([0-9.,]+)</td>", out mc);
            if (mc.Count == 0)
            {
                this.updateNowRateExecute = false;
                return;
            }

            string nowRate = mc[0].Groups[1].Value;

            // The change text is looked for in the falling style first, then the rising one; a
            // page with neither leaves the label unchanged.
            req.getMatchSrc(HTMLSrctext, "<span class=\"icoDownRed yjMSt\">([-0-9,.+%]+（[-0-9.+%]+）)</span>", out mc);
            if (mc.Count == 0)
            {
                req.getMatchSrc(HTMLSrctext, "<span class=\"icoUpGreen yjMSt\">([-0-9,.+%]+（[-0-9.+%]+）)</span>", out mc);
                if (mc.Count == 0)
                {
                    this.updateNowRateExecute = false;
                    return;
                }
            }
            string updown_rate = mc[0].Groups[1].Value;

            DateTime now = DateTime.Now;
            // A price of 1,234, a change of +12（+0.98%） and a fetch at 9:05:07 give "1,234
            // +12（+0.98%） 09:05:07".
            string str = nowRate + " " + updown_rate + " " + now.Hour.ToString("D2") + ":" +
                         now.Minute.ToString("D2") + ":" + now.Second.ToString("D2");
            this.label_now_rate.BeginInvoke(new stringDelegate(this.update_label_now_rate_dlg_func), str);

            this.updateNowRateExecute = false;
            return;
        }
        private delegate void stringDelegate(string str);
        private void update_label_now_rate_dlg_func(string str)
        {
            this.label_now_rate.Text = str;
        }
        private bool drawRate(List<double> owarine_list)
        {
            // The ladder bounds pad the closes by 1% and round out to tens: closes from 512 to 598
            // give 506.88 floored to 500, and 603.98 + 0.9 truncated to 604, then raised to 610.
            double min_rate = owarine_list.Min() * 0.99;
            min_rate = Math.Floor(min_rate / 10.0) * 10;
            double max_rate = (int)(owarine_list.Max() * 1.01 + 0.9);
            max_rate = Math.Ceiling(max_rate / 10.0) * 10;
            double step;
            
            // The step is checked only after the bounds are computed, but an invalid step still
            // returns before any cell changes.
            if (!inputTextCheck())
            {
                MessageBox.Show(this.name + ":値幅の入力値が正しくありません");
                return false;
            }
            step = double.Parse(text_STEP.Text);
            int row = 1;
            // Old ladder values are wiped from every data row first, so a shorter ladder leaves no
            // stale prices below it.
            for (int i = 1; i < gridview_PF.Rows.Count; i++)
            {
                gridview_PF.Rows[i].Cells[2].Value = "";
            }
            // Rows are appended when the ladder outgrows the data; those rows have no date, which
            // stops getDateOwarine's scan.
            for (double rate = max_rate; rate > min_rate; rate -= step)
            {
                if (row >= gridview_PF.Rows.Count)
                {
                    gridview_PF.Rows.Add();
                }
                gridview_PF.Rows[row].Cells[2].Value = rate.ToString("F2");
                row++;
                // When the next step would reach the lower bound, one extra bottom value is
                // written, clamped at 0: with 610 to 500 and a step of 10, rows 1 to 11 get 610
                // down to 510, row 12 gets 500, and the loop ends.
                if (rate - step <= min_rate)
                {
                    if (rate - step < 0) {
                        rate = 0;
                    }
                    else {
                        rate -= step;
                    }
                    if (row >= gridview_PF.Rows.Count)
                    {
                        gridview_PF.Rows.Add();
                    }
                    gridview_PF.Rows[row].Cells[2].Value = rate.ToString("F2");
                }
            }
           
            return true;
        }
        /// <summary>
        /// Returns up to count - 1 data rows, oldest first, because row 0 is the header: count 90
        /// reads rows 1 to 89. Zero, or a count beyond the grid, means every row.
        /// </summary>
        public void getDateOwarine(out List<DateTime> date_list, out List<double> owarine_list, int count)
        {
            date_list = new List<DateTime>();
            owarine_list = new List<double>();
            if (count == 0)
            {
                count = gridview_PF.Rows.Count;
            }
            if (count > gridview_PF.Rows.Count)
            {
                count = gridview_PF.Rows.Count;
            }
            for (int row = 1; row < count; row++)
            {
                // A row with no date ends the scan, which keeps rows appended by drawRate out of
                // the result.
                if (gridview_PF.Rows[row].Cells[0].Value == null)
                {
                    return;
                }
                DateTime date;
                double owarine;
                if(DateTime.TryParse(gridview_PF.Rows[row].Cells[0].Value.ToString(), out date) &&
                    double.TryParse(gridview_PF.Rows[row].Cells[1].Value.ToString(), out owarine)  )
                {
                    // Inserting at the front reverses the grid's newest-first order.
                    date_list.Insert(0, date);
                    owarine_list.Insert(0, owarine);
                }
            }

        }

        private void drawPfChart() {
            double b;
            int row0, row1;
            string type = "";
            // type_MAX is the bottom row of the current ○ column and type_MIN the top row of the
            // current × column; because type starts empty, each is set before it is first
            // compared.
            int type_MAX = 2;
            int type_MIN = 9999;
            int col=3;

            List<DateTime> Date_List;
            List<double> Owarine_List;

            DataGridViewCellStyle CellStyle = new DataGridViewCellStyle();
            CellStyle.Alignment = DataGridViewContentAlignment.MiddleCenter;
            CellStyle.Font = new Font("ＭＳ Ｐゴシック", 9, FontStyle.Bold);

            
            int data_num;
            // A data count that does not parse or lies outside 0 to 999 becomes 90; 0 passes and
            // means all rows.
            if (!int.TryParse(this.text_DATA_NUM.Text, out data_num))
            {
                this.text_DATA_NUM.Text = "90";
                data_num = 90;
            }
            if (data_num < 0 || 999 < data_num)
            {
                this.text_DATA_NUM.Text = "90";
                data_num = 90;
            }
            // Removes every chart column from an earlier draw, keeping only Date, close and Rate.
            while (col < gridview_PF.Columns.Count)
            {
                this.gridview_PF.Columns.RemoveAt(col);
            }
            getDateOwarine(out Date_List, out Owarine_List, data_num);
            if(Owarine_List.Count == 0)
            {
                return;
            }
            if (!drawRate(Owarine_List))
            {
                return;
            }

            // Each step compares the previous reference close a with the next close b; ladder rows
            // grow downward as prices fall, so the smaller row index is the higher price.
            double a = Owarine_List[0];
            for (int i = 1; i < Owarine_List.Count; i++)
            {
                b = Owarine_List[i];
                ////テーブルのどの位置(マトリックス)のセルか検索
                row0 = searchPoint(a);
                row1 = searchPoint(b);
                ////最安値と最高値の区別をつける
                if (row0 > row1)
                {
                    int change = row1;
                    row1 = row0;
                    row0 = change;
                }

                // A rise is marked × in red; a fall, including an unchanged close, is marked ○ in
                // blue.
                if (a < b)//○のとき
                {

                    // Without a turn, b = a keeps the old close as reference, though the rows
                    // between the two prices are still marked in the current column.
                    if (type == "○")
                    {
                        // A rise after a ○ column turns only if it climbs at least three rows
                        // above that column's bottom: with type_MAX 12, reaching row 9 opens a ×
                        // column over rows 9 to 11, while row 10 does not turn.
                        if (row0 + 3 <= type_MAX)
                        {
                            col += 1;
                            row1 = type_MAX - 1;
                            type = "×";
                            type_MIN = row0;
                        }
                        else
                            b = a;//箱にまとめられない場合
                    }
                    else//○ではないとき
                    {
                        // The first move, or a rise continuing a × column, records the column's
                        // top box.
                        type_MIN = row0;
                        type = "×";
                    }
                }
                else//  X のとき
                {
                    if (type == "×")
                    {
                        // A fall after a × column turns when it drops at least three rows below
                        // that column's top, and the new ○ column starts one row under that top.
                        if (type_MIN + 3 <= row1)
                        {
                            col += 1;
                            row0 = type_MIN + 1;
                            type = "○";
                            type_MAX = row1;
                        }
                        else
                            b = a;//箱にまとめられない場合
                    }
                    else
                    {
                        type = "○";
                        type_MAX = row1;
                    }

                }
                
                // col rises by at most one per step, so at most one column is added here, 25
                // pixels wide and read-only.
                if (gridview_PF.ColumnCount <= col)
                {//新しい列の追加
                    DataGridViewTextBoxColumn textColumn = new DataGridViewTextBoxColumn();
                    textColumn.Width = 25;
                    textColumn.ReadOnly = true;
                    this.gridview_PF.Columns.Add(textColumn);
                    this.gridview_PF.Columns[col].DefaultCellStyle = CellStyle;
                }
                //GridView内の箱の中に表示
                for (int row = row0; row <= row1; row++)
                {
                    if (String.Compare(type, "×") == 0) 
                        this.gridview_PF.Rows[row].Cells[col].Style.ForeColor = Color.Red;
                    else 
                        this.gridview_PF.Rows[row].Cells[col].Style.ForeColor = Color.Blue;
                    this.gridview_PF.Rows[row].Cells[col].Value = type;
                }
                // b, possibly reset to a, becomes the reference for the next close.
                a = b;
            
            }
        }
        // 検索関数 - 値段を検索して行数を判定
        private int searchPoint(double owarine)
        {
            double result;

            // Returns the row above the first ladder value below the price, the box whose value is
            // at or above it: with 610, 600, 590 in rows 1 to 3, a close of 605 gives row 1 and
            // 600 gives row 2.
            for (int i = 1; i < this.gridview_PF.Rows.Count; i++)
            {
                result = Double.Parse(this.gridview_PF.Rows[i].Cells[2].Value.ToString());
                if (result < owarine) return i - 1;
            }
            // A price at or below every ladder value maps to the last row.
            return this.gridview_PF.Rows.Count - 1;
        }

        /// <summary>
        /// Row 0 gives the header pair; a row past the end or missing either cell gives "," with
        /// false.
        /// </summary>
        public bool get_date_owarine_str(int num, out string line)
        {
            line = ",";
            if (num < gridview_PF.Rows.Count && gridview_PF.Rows[num].Cells[0].Value != null && gridview_PF.Rows[num].Cells[1].Value != null)
            {
                line = gridview_PF.Rows[num].Cells[0].Value + "," + gridview_PF.Rows[num].Cells[1].Value;
                return true;
            }
            return false;
        }

        private string get_market_extend(string market_name)
        {
            //T 東証 O 日経平均 N 名証 S 札証 F 福証
            if (market_name.CompareTo("東証") == 0)
            {
                return "T";
            }
            else if (market_name.CompareTo("日経平均") == 0)
            {
                return "O";
            }
            else if (market_name.CompareTo("名証") == 0)
            {
                return "N";
            }
            else if (market_name.CompareTo("札証") == 0)
            {
                return "S";
            }
            else if (market_name.CompareTo("福証") == 0)
            {
                return "F";
            }
            // Any other name, including an empty one, falls back to T.
            return "T";
         }
    }
}
