/*
 * Keeps a list of game accounts, built from the .stc files in the account folder, and starts one
 * copy of the helper executable per account. It then mirrors the status reports that each helper
 * sends back through WM_COPYDATA. At startup the constructor calls load() to restore window
 * geometry, settings and the saved row order from option.ini. fmAssistant_Load then runs
 * tbRefresh_Click, which rebuilds the rows from the account files and posts a report request to
 * every desktop window so that running helpers announce themselves. DefWndProc parses each report
 * and updates the row, the account struct in the row's Tag, and runList, which updateMenu turns
 * into tray-menu entries. Commands go back to the helpers as posted WM_USER-based messages,
 * addressed to the window handle each helper reported, and toolBar.Enabled doubles as the busy
 * flag that the menu handlers check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using assistant.Properties;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace assistant
{
    public class fmAssistant : Form
    {
        /// <summary>
        /// Compared in WndProc against the WParam of every message, so the form's location can be
        /// recorded before a minimize moves it.
        /// </summary>
        private const int SC_MINIMIZE = 0xF020; //Minimize form (61472)
        /// <summary>
        /// Message id the helpers use to push their pipe-separated status strings; only DefWndProc
        /// handles it.
        /// </summary>
        private const int WM_COPYDATA = 0x4A;
        /// <summary>
        /// Base for every command code posted to helpers: SendCmd adds 0x51 to 0x55, and the play,
        /// stop and browser-load handlers add 0x4E, 0x4F and 0x56. Each helper has to interpret the
        /// same offsets.
        /// </summary>
        private const int WM_USER = 0x4000 + 10;
        /// <summary>
        /// Hotkey id that OnHotkey reacts to; any other id passed to OnHotkey is ignored.
        /// </summary>
        public int BossKey = 0;
        private System.Windows.Forms.ColumnHeader colAbility;
        private System.Windows.Forms.ColumnHeader colAct;
        private System.Windows.Forms.ColumnHeader colDiamond;
        private System.Windows.Forms.ColumnHeader colGift;
        private System.Windows.Forms.ColumnHeader colGold;
        private System.Windows.Forms.ColumnHeader colLv;
        private System.Windows.Forms.ColumnHeader colMemo;
        private System.Windows.Forms.ColumnHeader colName;
        private System.Windows.Forms.ColumnHeader colServer;
        private System.Windows.Forms.ColumnHeader colStatus;
        /// <summary>
        /// Scratch value for MouseNowPosition; after the parent walk it holds the outermost window
        /// found under the cursor.
        /// </summary>
        private IntPtr CurrentHandle;
        /// <summary>
        /// Stays null until it is assigned outside this class; load and MenuItem_BossKey_Click
        /// attach OnHotkey only when it is non-null at that moment.
        /// </summary>
        public Hotkey hotkey = null;
        /// <summary>
        /// Fires every 200 ms while edge hiding is enabled and slides the form in or out at a
        /// screen edge.
        /// </summary>
        private System.Windows.Forms.Timer JudgeWinMouPosition;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStripStatusLabel lbCount;
        /// <summary>
        /// Last known visible position, restored by mnuNotifyShow_Click; it is updated when a
        /// docked form is revealed and when a minimize is requested.
        /// </summary>
        private Point location;
        /// <summary>
        /// Sub-item layout per row: 0 name, 1 status, 2-8 stats, 9 server, 10 memo, and 11 the
        /// account file name, which has no column and is the key DefWndProc uses to match reports
        /// to rows.
        /// </summary>
        private MyListView lvAccount;
        private System.Windows.Forms.MenuStrip mainMenu;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_BatchClose;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_BatchDel;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_BatchLogin;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_BossKey;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ColAbility;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ColAct;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ColDiamond;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ColGift;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ColGold;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ColLv;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ColMemo;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ColServer;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ColStatus;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_Exit;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_File;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_Hide;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_HideWin;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_Memory;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_New;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_Refresh;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_Save;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_SelectAll;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_SelectRev;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_Set;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ShowCol;
        private System.Windows.Forms.ToolStripSeparator MenuItem_SP1;
        private System.Windows.Forms.ToolStripSeparator MenuItem_SP2;
        private System.Windows.Forms.ToolStripSeparator MenuItem_SP3;
        private System.Windows.Forms.ToolStripSeparator MenuItem_SP4;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_Version;
        private System.Windows.Forms.ToolStripMenuItem menuItemAddMemo;
        private System.Windows.Forms.ToolStripMenuItem menuItemBottom;
        private System.Windows.Forms.ToolStripMenuItem menuItemClose;
        private System.Windows.Forms.ToolStripMenuItem menuItemCopyName;
        private System.Windows.Forms.ToolStripMenuItem menuItemDel;
        private System.Windows.Forms.ToolStripMenuItem menuItemDelMemo;
        private System.Windows.Forms.ToolStripMenuItem menuItemDown;
        private System.Windows.Forms.ToolStripMenuItem menuItemLogin;
        private System.Windows.Forms.ToolStripSeparator menuItemSP;
        private System.Windows.Forms.ToolStripSeparator menuItemSP1;
        private System.Windows.Forms.ToolStripSeparator menuItemSP2;
        private System.Windows.Forms.ToolStripMenuItem menuItemTop;
        private System.Windows.Forms.ToolStripMenuItem menuItemUp;
        private System.Windows.Forms.ContextMenuStrip menuPop;
        private System.Windows.Forms.ToolStripMenuItem mnuNotifyExit;
        private System.Windows.Forms.ToolStripMenuItem mnuNotifyShow;
        private System.Windows.Forms.NotifyIcon notifyIcon;
        private System.Windows.Forms.ToolStripSeparator popMenu_Notify_SP1;
        private System.Windows.Forms.ContextMenuStrip popMnuNotify;
        private System.Windows.Forms.StatusStrip SB;
        private System.Windows.Forms.ToolStripStatusLabel SBMessage;
        private System.Windows.Forms.ToolStripButton tbBatchClose;
        private System.Windows.Forms.ToolStripButton tbBatchDel;
        private System.Windows.Forms.ToolStripButton tbBatchLogin;
        private System.Windows.Forms.ToolStripComboBox tbBind;
        private System.Windows.Forms.ToolStripButton tbNew;
        private System.Windows.Forms.ToolStripButton tbRefresh;
        private System.Windows.Forms.ToolStripButton tbSelectAll;
        private System.Windows.Forms.ToolStripButton tbSelectRev;
        private System.Windows.Forms.ToolStripSeparator tbSP1;
        /// <summary>
        /// Interval is 600000 ms, so the memory-trim tool runs every ten minutes once
        /// fmAssistant_Load enables it.
        /// </summary>
        private System.Windows.Forms.Timer timerMemory;
        private System.Windows.Forms.ToolStrip toolBar;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ColumnHeader colVip;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_ColVIP;
        private System.Windows.Forms.ToolStripSeparator popMenu_Notify_SP2;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_Top;
        private System.Windows.Forms.ToolStripMenuItem mnuNotifyShow2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem menuItemZaiRu;
        private System.Windows.Forms.ToolStripMenuItem MenuItem_Pi;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tbBatchStop;
        private System.Windows.Forms.ToolStripButton tbBatchPlay;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.ToolStripMenuItem menuItemPlay;
        private System.Windows.Forms.ToolStripMenuItem menuItemStop;
        /// <summary>
        /// Second count taken when the current batch-login wait started; the wait gives up after 20
        /// seconds.
        /// </summary>
        private long jishi;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Helper executable in the start-up folder; the constructor exits when it is missing, and
        /// both RunMainExe overloads launch it.
        /// </summary>
        private string exeFile = Application.StartupPath + @"\ssqj.exe";
        /// <summary>
        /// Created once and reused, so its key combo selections survive between dialogs and can be
        /// written by save().
        /// </summary>
        private fmHotKey fmHotKey = new fmHotKey();
        /// <summary>
        /// Flag that tbBatchLogin_Click polls. DefWndProc sets it when the helper for dangqian
        /// reports run or zanting, and closing the form also sets it so a pending wait ends.
        /// </summary>
        private bool loginOK = false;
        /// <summary>
        /// True suppresses edge hiding in JudgeWinMouPosition_Tick until the cursor is next over
        /// the form; the constructor and both tray show commands set it.
        /// </summary>
        private bool pause = false;
        /// <summary>
        /// Accounts that have reported any state other than exit, in the order shown in the tray
        /// menu; tbRefresh_Click clears it and reports rebuild it.
        /// </summary>
        private List<account> runList = new List<account>();
        /// <summary>
        /// File name of the account whose launch tbBatchLogin_Click is currently waiting on.
        /// </summary>
        private string dangqian = "";

        public fmAssistant()
        {
            // Must run first, because every control used below is created there.
            InitializeComponent();
            // Default binding index; load() may replace it from option.ini.
            tbBind.SelectedIndex = 1;
            // Makes this form the dialog's owner.
            fmHotKey.Owner = this;
            // Settings and the saved row order are restored before the form is shown;
            // fmAssistant_Load applies the parts that depend on them.
            load();
            // Keeps the docking timer from hiding the window right after start until the user has
            // moused over it once.
            pause = true;
            // Checked after load(), so a missing helper still shows the message even when settings
            // exist; the message loop has not started yet, so the process itself ends.
            if (!File.Exists(exeFile))
            {
                MessageBox.Show("三十七计红袖主程序丢失，请重新下载完整版本。");
                this.notifyIcon.Visible = false;
                Environment.Exit(0);
            }
        }

        /// <summary>
        /// Ensures the trim tool exists in the system directory, then starts it without a window.
        /// It rewrites the file from the embedded resource whenever its MD5 differs from the
        /// expected hash.
        /// </summary>
        private void cleanMemory()
        {
            string redPath = System.Environment.SystemDirectory + @"\empty.exe";
            if (Util.md5_hash(redPath).ToLower() != "523d5c39f9d8d2375c3df68251fa2249")
            {
                byte[] redbites = Resources.empty;
                // Create mode truncates any existing copy, so a mismatching file is fully replaced
                // by the resource bytes.
                FileStream fs = new FileStream(redPath, FileMode.Create, FileAccess.Write);
                fs.Write(redbites, 0, redbites.Length);
                fs.Close();
            }
            // The tool is launched by bare name without the shell, so it is found through the
            // normal executable search, which includes the system directory. The Process object is
            // disposed right after Start without waiting, and its redirected output is never read.
            using (Process p = new Process())
            {
                p.StartInfo.FileName = "empty";
                p.StartInfo.Arguments = "sxdgame";
                p.StartInfo.UseShellExecute = false;
                p.StartInfo.CreateNoWindow = true;
                p.StartInfo.RedirectStandardOutput = true;
                p.Start();
            }
        }

        /// <summary>
        /// Counts rows whose status cell is not empty, so rows marked 启动中 count as running as well.
        /// For example, three started rows out of ten give "运行中/总数： 3/10".
        /// </summary>
        private void count()
        {
            int num = 0;
            foreach (ListViewItem item in this.lvAccount.Items)
            {
                if (item.SubItems[1].Text != "")
                {
                    num++;
                }
            }
            this.lbCount.Text = string.Format("运行中/总数： {0}/{1}", num, this.lvAccount.Items.Count);
        }

        /// <summary>
        /// Turns large counts into units of ten thousand with two decimals. For example, "123456"
        /// becomes 12.3456 and then "12.35万", while "10000" is not above the limit and is returned
        /// unchanged.
        /// </summary>
        private string huansuan(string str)
        {
            // Non-numeric input, such as an empty field, is returned unchanged, so the rest of the
            // update in DefWndProc still runs.
            long value;
            if (long.TryParse(str, out value) && value > 10000) return (value / 10000.0).ToString("0.00") + "万";
            else return str;
        }

        /// <summary>
        /// Handles status reports from helpers. The payload splits on '|' into exactly 16 fields:
        /// [0] account file name, [1] state keyword, [2] helper window handle, [3]-[5] shown raw in
        /// columns 2-4, and [8], [9], [13], [14] shown through huansuan in columns 5-8.
        /// </summary>
        protected override void DefWndProc(ref Message m)
        {
            if (m.Msg == WM_COPYDATA)
            {
                #region 处理红袖发来的消息
                try
                {
                    //m.LParam :COPYDATASTRUCT
                    // Reads the sender's COPYDATASTRUCT through LParam; the string is marshalled
                    // as ANSI text.
                    COPYDATASTRUCT MyCopyData = (COPYDATASTRUCT)m.GetLParam(typeof(COPYDATASTRUCT));
                    string[] strArray = MyCopyData.lpData.Split('|');
                    // Only payloads with exactly 16 fields are treated as reports; anything else
                    // goes to the default handling.
                    if (strArray.Length == 16) 
                    {
                        // Looks up the row by its hidden file-name sub-item. Rows created by
                        // load() have no sub-items, so reports need the rows rebuilt by
                        // tbRefresh_Click, which fmAssistant_Load runs before any report is
                        // requested.
                        ListViewItem item = lvAccount.Items.Cast<ListViewItem>().FirstOrDefault(x => x.SubItems[11].Text == strArray[0]);
                        if (item != null)
                        {
                            account acc = (account)item.Tag;
                            // Finds the account's current place in runList by player name and
                            // server so its tray position stays stable; an account not yet listed
                            // gets index 0 and is inserted at the front.
                            int index = runList.FindIndex(delegate(account a) { return a.playerName == acc.playerName && a.server == acc.server; });
                            if (index < 0) index = 0;
                            // A second check that the tagged account really owns the reported file
                            // name, comparing only the file-name part of savefn.
                            if (Path.GetFileName(acc.savefn) == strArray[0])
                            {
                                // account is a struct, so this changes a local copy; it only
                                // sticks because the copy is written back to item.Tag after the
                                // state branches.
                                acc.handle = Convert.ToInt64(strArray[2]);
                                #region 游戏状态
                                // A helper that has exited clears all status and stat cells,
                                // leaves runList, and re-enables the toolbar only while loginOK
                                // is set, so a batch login waiting on its helper stays busy.
                                if (strArray[1] == "exit")
                                {
                                    // List.Remove on a struct uses value equality, so it only
                                    // removes an entry whose fields all equal acc at this point,
                                    // including the handle just assigned.
                                    runList.Remove(acc);
                                    item.SubItems[1].Text = "";
                                    item.SubItems[2].Text = "";
                                    item.SubItems[3].Text = "";
                                    item.SubItems[4].Text = "";
                                    item.SubItems[5].Text = "";
                                    item.SubItems[6].Text = "";
                                    item.SubItems[7].Text = "";
                                    item.SubItems[8].Text = "";
                                    item.ForeColor = System.Drawing.Color.Black;
                                    item.BackColor = System.Drawing.SystemColors.Window;
                                    if (loginOK) toolBar.Enabled = true;
                                }
                                else if (strArray[1] == "down")
                                {
                                    // Repeated down reports are ignored once the account is
                                    // already marked 异常. The early return also skips the Tag
                                    // write-back, so the handle parsed above is not kept.
                                    if (acc.status == "异常")
                                    {
                                        return;
                                    }
                                    item.SubItems[1].Text = "异常";
                                    item.SubItems[2].Text = "";
                                    item.SubItems[3].Text = "";
                                    item.SubItems[4].Text = "";
                                    item.SubItems[5].Text = "";
                                    item.SubItems[6].Text = "";
                                    item.SubItems[7].Text = "";
                                    item.SubItems[8].Text = "";
                                    item.ForeColor = System.Drawing.Color.White;
                                    item.BackColor = System.Drawing.Color.Red;
                                    // The remove-then-insert pattern, used by every state below,
                                    // puts the updated copy back at the index found earlier.
                                    runList.Remove(acc);
                                    acc.status = "异常";
                                    runList.Insert(index, acc);
                                }
                                else if (strArray[1] == "zanting")
                                {
                                    // Releases the batch-login wait when the account being waited
                                    // on reaches the paused state; run does the same further down.
                                    if (strArray[0] == dangqian)
                                    {
                                        loginOK = true;
                                    }
                                    item.SubItems[1].Text = "暂停中";
                                    item.SubItems[2].Text = strArray[3];
                                    item.SubItems[3].Text = strArray[4];
                                    item.SubItems[4].Text = strArray[5];
                                    item.SubItems[5].Text = huansuan(strArray[8]);
                                    item.SubItems[6].Text = huansuan(strArray[9]);
                                    item.SubItems[7].Text = huansuan(strArray[13]); 
                                    item.SubItems[8].Text = huansuan(strArray[14]);
                                    item.ForeColor = System.Drawing.Color.White;
                                    item.BackColor = System.Drawing.Color.Red;
                                    runList.Remove(acc);
                                    acc.status = "暂停中";
                                    runList.Insert(index, acc);
                                }
                                else
                                {
                                    // exiting, login, run and unknow share the yellow row colour
                                    // set after this chain; an unrecognised keyword only recolours
                                    // the row and stores the handle.
                                    if (strArray[1] == "exiting")
                                    {
                                        item.SubItems[1].Text = "关闭中";
                                        item.SubItems[2].Text = strArray[3];
                                        item.SubItems[3].Text = strArray[4];
                                        item.SubItems[4].Text = strArray[5];
                                        item.SubItems[5].Text = huansuan(strArray[8]);
                                        item.SubItems[6].Text = huansuan(strArray[9]);
                                        item.SubItems[7].Text = huansuan(strArray[13]); 
                                        item.SubItems[8].Text = huansuan(strArray[14]);
                                        runList.Remove(acc);
                                        acc.status = "关闭中";
                                        runList.Insert(index, acc);
                                    }
                                    else if (strArray[1] == "login")
                                    {
                                        item.SubItems[1].Text = "登录中";
                                        item.SubItems[2].Text = "";
                                        item.SubItems[3].Text = "";
                                        item.SubItems[4].Text = "";
                                        item.SubItems[5].Text = "";
                                        item.SubItems[6].Text = "";
                                        item.SubItems[7].Text = "";
                                        item.SubItems[8].Text = "";
                                        runList.Remove(acc);
                                        acc.status = "登录中";
                                        runList.Insert(index, acc);
                                    }
                                    else if (strArray[1] == "run")
                                    {
                                        if (strArray[0] == dangqian)
                                        {
                                            loginOK = true;
                                        }
                                        item.SubItems[1].Text = "挂机中";
                                        item.SubItems[2].Text = strArray[3];
                                        item.SubItems[3].Text = strArray[4];
                                        item.SubItems[4].Text = strArray[5];
                                        item.SubItems[5].Text = huansuan(strArray[8]);
                                        item.SubItems[6].Text = huansuan(strArray[9]);
                                        item.SubItems[7].Text = huansuan(strArray[13]); 
                                        item.SubItems[8].Text = huansuan(strArray[14]);
                                        runList.Remove(acc);
                                        acc.status = "挂机中";
                                        runList.Insert(index, acc);
                                    }
                                    else if (strArray[1] == "unknow")
                                    {
                                        item.SubItems[1].Text = "状态未知";
                                        item.SubItems[2].Text = "";
                                        item.SubItems[3].Text = "";
                                        item.SubItems[4].Text = "";
                                        item.SubItems[5].Text = "";
                                        item.SubItems[6].Text = "";
                                        item.SubItems[7].Text = "";
                                        item.SubItems[8].Text = "";
                                        runList.Remove(acc);
                                        acc.status = "状态未知";
                                        runList.Insert(index, acc);
                                    }
                                    item.ForeColor = System.Drawing.Color.Black;
                                    item.BackColor = System.Drawing.Color.Yellow;
                                }
                                #endregion
                                // Writes the modified struct copy, with its new handle and status,
                                // back into the row.
                                item.Tag = acc;
                                // Tooltip counts runList entries, not rows with a status.
                                this.notifyIcon.Text = string.Format("多开助理 {0}个红袖辅助运行中", runList.Count);
                                count();
                                this.updateMenu();
                            }
                        }
                    }
                    else
                    {
                        // Reports that do not have 16 fields still reach the default handling.
                        base.DefWndProc(ref m);
                    }
                }
                catch 
                {
                }
                #endregion
            }
            else
            {
                base.DefWndProc(ref m);
            }
        }

        /// <summary>
        /// Releases the designer components container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Ends any running batch-login loop: loginOK stops the current wait and Util.exited stops
        /// the loop from moving to the next account. It then unregisters hotkeys, persists
        /// settings and takes the tray icon away, so the process can end.
        /// </summary>
        private void fmAssistant_FormClosed(object sender, FormClosedEventArgs e)
        {
            loginOK = true;
            Util.exited = true;
            if (hotkey != null)
            {
                hotkey.UnregisterHotkeys();
            }
            this.save();
            this.notifyIcon.Visible = false;
        }

        /// <summary>
        /// Applies settings that load() read in the constructor: TopMost from the menu check and
        /// the docking timer from the hide option. It then refreshes the account list and starts
        /// the ten-minute memory timer.
        /// </summary>
        private void fmAssistant_Load(object sender, EventArgs e)
        {
            this.TopMost = MenuItem_Top.Checked;
            this.JudgeWinMouPosition.Enabled = this.MenuItem_Hide.Checked;
            // Seeds the restore position with the location load() set.
            this.location = this.Location;
            this.tbRefresh_Click(this, null);
            this.timerMemory.Enabled = true;
        }

        /// <summary>
        /// Minimizing hides the form completely, leaving only the tray icon, since the form is also
        /// kept out of the taskbar.
        /// </summary>
        private void fmAssistant_SizeChanged(object sender, EventArgs e)
        {
            if (this.WindowState == FormWindowState.Minimized)
            {
                this.Hide();
            }
            else   if (this.WindowState == FormWindowState.Normal && this.Top < 0 && this.Left < 0)
            {
                this.Top = 0;
                this.Left = 0;
            }
        }

        /// <summary>
        /// Builds the menus, toolbar, tray icon and list view, and wires their handlers.
        /// MenuItem_Top and the column items use CheckOnClick, whereas MenuItem_Hide and
        /// MenuItem_HideWin flip their own check in their click handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(fmAssistant));
            this.mainMenu = new System.Windows.Forms.MenuStrip();
            this.MenuItem_File = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Refresh = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_New = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_SP1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItem_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_SelectRev = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_BatchLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_BatchClose = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_BatchDel = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_SP2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItem_Save = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Exit = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Set = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_HideWin = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Hide = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Top = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Pi = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_SP3 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItem_ShowCol = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ColStatus = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ColAct = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ColLv = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ColVIP = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ColDiamond = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ColGold = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ColGift = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ColAbility = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ColServer = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_ColMemo = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_SP4 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuItem_BossKey = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Version = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuItem_Memory = new System.Windows.Forms.ToolStripMenuItem();
            this.toolBar = new System.Windows.Forms.ToolStrip();
            this.tbRefresh = new System.Windows.Forms.ToolStripButton();
            this.tbNew = new System.Windows.Forms.ToolStripButton();
            this.tbSP1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbSelectAll = new System.Windows.Forms.ToolStripButton();
            this.tbSelectRev = new System.Windows.Forms.ToolStripButton();
            this.tbBatchLogin = new System.Windows.Forms.ToolStripButton();
            this.tbBatchClose = new System.Windows.Forms.ToolStripButton();
            this.tbBatchDel = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tbBatchStop = new System.Windows.Forms.ToolStripButton();
            this.tbBatchPlay = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbBind = new System.Windows.Forms.ToolStripComboBox();
            this.notifyIcon = new System.Windows.Forms.NotifyIcon(this.components);
            this.popMnuNotify = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.mnuNotifyShow = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuNotifyShow2 = new System.Windows.Forms.ToolStripMenuItem();
            this.popMenu_Notify_SP1 = new System.Windows.Forms.ToolStripSeparator();
            this.popMenu_Notify_SP2 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuNotifyExit = new System.Windows.Forms.ToolStripMenuItem();
            this.menuPop = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.menuItemLogin = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemClose = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemCopyName = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemZaiRu = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSP = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemTop = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemUp = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDown = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSP1 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemAddMemo = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemDelMemo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemPlay = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemStop = new System.Windows.Forms.ToolStripMenuItem();
            this.menuItemSP2 = new System.Windows.Forms.ToolStripSeparator();
            this.menuItemDel = new System.Windows.Forms.ToolStripMenuItem();
            this.SB = new System.Windows.Forms.StatusStrip();
            this.SBMessage = new System.Windows.Forms.ToolStripStatusLabel();
            this.lbCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.JudgeWinMouPosition = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.timerMemory = new System.Windows.Forms.Timer(this.components);
            this.lvAccount = new assistant.MyListView();
            this.colName = new System.Windows.Forms.ColumnHeader();
            this.colStatus = new System.Windows.Forms.ColumnHeader();
            this.colAct = new System.Windows.Forms.ColumnHeader();
            this.colLv = new System.Windows.Forms.ColumnHeader();
            this.colVip = new System.Windows.Forms.ColumnHeader();
            this.colDiamond = new System.Windows.Forms.ColumnHeader();
            this.colGift = new System.Windows.Forms.ColumnHeader();
            this.colGold = new System.Windows.Forms.ColumnHeader();
            this.colAbility = new System.Windows.Forms.ColumnHeader();
            this.colServer = new System.Windows.Forms.ColumnHeader();
            this.colMemo = new System.Windows.Forms.ColumnHeader();
            this.mainMenu.SuspendLayout();
            this.toolBar.SuspendLayout();
            this.popMnuNotify.SuspendLayout();
            this.menuPop.SuspendLayout();
            this.SB.SuspendLayout();
            this.SuspendLayout();
            // 
            // mainMenu
            // 
            this.mainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItem_File,
            this.MenuItem_Set,
            this.MenuItem_Version,
            this.MenuItem_Memory});
            this.mainMenu.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.mainMenu.Location = new System.Drawing.Point(0, 0);
            this.mainMenu.Name = "mainMenu";
            this.mainMenu.Size = new System.Drawing.Size(1186, 25);
            this.mainMenu.TabIndex = 4;
            this.mainMenu.Text = "mainMenu";
            // 
            // MenuItem_File
            // 
            this.MenuItem_File.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItem_Refresh,
            this.MenuItem_New,
            this.MenuItem_SP1,
            this.MenuItem_SelectAll,
            this.MenuItem_SelectRev,
            this.MenuItem_BatchLogin,
            this.MenuItem_BatchClose,
            this.MenuItem_BatchDel,
            this.MenuItem_SP2,
            this.MenuItem_Save,
            this.MenuItem_Exit});
            this.MenuItem_File.Name = "MenuItem_File";
            this.MenuItem_File.Size = new System.Drawing.Size(44, 21);
            this.MenuItem_File.Text = "操作";
            // 
            // MenuItem_Refresh
            // 
            this.MenuItem_Refresh.Name = "MenuItem_Refresh";
            this.MenuItem_Refresh.Size = new System.Drawing.Size(244, 22);
            this.MenuItem_Refresh.Text = "刷新所有帐号";
            this.MenuItem_Refresh.Click += new System.EventHandler(this.MenuItem_Refresh_Click);
            // 
            // MenuItem_New
            // 
            this.MenuItem_New.Name = "MenuItem_New";
            this.MenuItem_New.Size = new System.Drawing.Size(244, 22);
            this.MenuItem_New.Text = "新开一个不进行自动登录的红袖";
            this.MenuItem_New.Click += new System.EventHandler(this.MenuItem_New_Click);
            // 
            // MenuItem_SP1
            // 
            this.MenuItem_SP1.Name = "MenuItem_SP1";
            this.MenuItem_SP1.Size = new System.Drawing.Size(241, 6);
            // 
            // MenuItem_SelectAll
            // 
            this.MenuItem_SelectAll.Name = "MenuItem_SelectAll";
            this.MenuItem_SelectAll.Size = new System.Drawing.Size(244, 22);
            this.MenuItem_SelectAll.Text = "全选";
            this.MenuItem_SelectAll.Click += new System.EventHandler(this.MenuItem_SelectAll_Click);
            // 
            // MenuItem_SelectRev
            // 
            this.MenuItem_SelectRev.Name = "MenuItem_SelectRev";
            this.MenuItem_SelectRev.Size = new System.Drawing.Size(244, 22);
            this.MenuItem_SelectRev.Text = "反选";
            this.MenuItem_SelectRev.Click += new System.EventHandler(this.MenuItem_SelectRev_Click);
            // 
            // MenuItem_BatchLogin
            // 
            this.MenuItem_BatchLogin.Name = "MenuItem_BatchLogin";
            this.MenuItem_BatchLogin.Size = new System.Drawing.Size(244, 22);
            this.MenuItem_BatchLogin.Text = "批量登录勾选的帐号";
            this.MenuItem_BatchLogin.Click += new System.EventHandler(this.MenuItem_BatchLogin_Click);
            // 
            // MenuItem_BatchClose
            // 
            this.MenuItem_BatchClose.Name = "MenuItem_BatchClose";
            this.MenuItem_BatchClose.Size = new System.Drawing.Size(244, 22);
            this.MenuItem_BatchClose.Text = "批量关闭勾选的帐号";
            this.MenuItem_BatchClose.Click += new System.EventHandler(this.MenuItem_BatchClose_Click);
            // 
            // MenuItem_BatchDel
            // 
            this.MenuItem_BatchDel.Name = "MenuItem_BatchDel";
            this.MenuItem_BatchDel.Size = new System.Drawing.Size(244, 22);
            this.MenuItem_BatchDel.Text = "批量删除勾选的帐号";
            this.MenuItem_BatchDel.Click += new System.EventHandler(this.MenuItem_BatchDel_Click);
            // 
            // MenuItem_SP2
            // 
            this.MenuItem_SP2.Name = "MenuItem_SP2";
            this.MenuItem_SP2.Size = new System.Drawing.Size(241, 6);
            // 
            // MenuItem_Save
            // 
            this.MenuItem_Save.Name = "MenuItem_Save";
            this.MenuItem_Save.Size = new System.Drawing.Size(244, 22);
            this.MenuItem_Save.Text = "立即保存设置";
            this.MenuItem_Save.Click += new System.EventHandler(this.MenuItem_Save_Click);
            // 
            // MenuItem_Exit
            // 
            this.MenuItem_Exit.Name = "MenuItem_Exit";
            this.MenuItem_Exit.Size = new System.Drawing.Size(244, 22);
            this.MenuItem_Exit.Text = "退出";
            this.MenuItem_Exit.Click += new System.EventHandler(this.MenuItem_Exit_Click);
            // 
            // MenuItem_Set
            // 
            this.MenuItem_Set.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItem_HideWin,
            this.MenuItem_Hide,
            this.MenuItem_Top,
            this.MenuItem_Pi,
            this.MenuItem_SP3,
            this.MenuItem_ShowCol,
            this.MenuItem_SP4,
            this.MenuItem_BossKey});
            this.MenuItem_Set.Name = "MenuItem_Set";
            this.MenuItem_Set.Size = new System.Drawing.Size(44, 21);
            this.MenuItem_Set.Text = "设置";
            // 
            // MenuItem_HideWin
            // 
            this.MenuItem_HideWin.Checked = true;
            this.MenuItem_HideWin.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_HideWin.Name = "MenuItem_HideWin";
            this.MenuItem_HideWin.Size = new System.Drawing.Size(220, 22);
            this.MenuItem_HideWin.Text = "自动最小化挂机成功的窗口";
            this.MenuItem_HideWin.Click += new System.EventHandler(this.MenuItem_HideWin_Click);
            // 
            // MenuItem_Hide
            // 
            this.MenuItem_Hide.Checked = true;
            this.MenuItem_Hide.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_Hide.Name = "MenuItem_Hide";
            this.MenuItem_Hide.Size = new System.Drawing.Size(220, 22);
            this.MenuItem_Hide.Text = "停靠在桌面边缘时隐藏";
            this.MenuItem_Hide.Click += new System.EventHandler(this.MenuItem_Hide_Click);
            // 
            // MenuItem_Top
            // 
            this.MenuItem_Top.Checked = true;
            this.MenuItem_Top.CheckOnClick = true;
            this.MenuItem_Top.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_Top.Name = "MenuItem_Top";
            this.MenuItem_Top.Size = new System.Drawing.Size(220, 22);
            this.MenuItem_Top.Text = "置顶助理窗口";
            this.MenuItem_Top.Click += new System.EventHandler(this.MenuItem_Top_Click);
            // 
            // MenuItem_Pi
            // 
            this.MenuItem_Pi.CheckOnClick = true;
            this.MenuItem_Pi.Name = "MenuItem_Pi";
            this.MenuItem_Pi.Size = new System.Drawing.Size(220, 22);
            this.MenuItem_Pi.Text = "启动助理自动进行批量登录";
            // 
            // MenuItem_SP3
            // 
            this.MenuItem_SP3.Name = "MenuItem_SP3";
            this.MenuItem_SP3.Size = new System.Drawing.Size(217, 6);
            // 
            // MenuItem_ShowCol
            // 
            this.MenuItem_ShowCol.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuItem_ColStatus,
            this.MenuItem_ColAct,
            this.MenuItem_ColLv,
            this.MenuItem_ColVIP,
            this.MenuItem_ColDiamond,
            this.MenuItem_ColGold,
            this.MenuItem_ColGift,
            this.MenuItem_ColAbility,
            this.MenuItem_ColServer,
            this.MenuItem_ColMemo});
            this.MenuItem_ShowCol.Name = "MenuItem_ShowCol";
            this.MenuItem_ShowCol.Size = new System.Drawing.Size(220, 22);
            this.MenuItem_ShowCol.Text = "显示列";
            // 
            // MenuItem_ColStatus
            // 
            this.MenuItem_ColStatus.Checked = true;
            this.MenuItem_ColStatus.CheckOnClick = true;
            this.MenuItem_ColStatus.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_ColStatus.Name = "MenuItem_ColStatus";
            this.MenuItem_ColStatus.Size = new System.Drawing.Size(112, 22);
            this.MenuItem_ColStatus.Text = "状态";
            this.MenuItem_ColStatus.CheckedChanged += new System.EventHandler(this.MenuItem_ColStatus_CheckedChanged);
            // 
            // MenuItem_ColAct
            // 
            this.MenuItem_ColAct.Checked = true;
            this.MenuItem_ColAct.CheckOnClick = true;
            this.MenuItem_ColAct.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_ColAct.Name = "MenuItem_ColAct";
            this.MenuItem_ColAct.Size = new System.Drawing.Size(112, 22);
            this.MenuItem_ColAct.Text = "活跃度";
            this.MenuItem_ColAct.CheckedChanged += new System.EventHandler(this.MenuItem_ColAct_CheckedChanged);
            // 
            // MenuItem_ColLv
            // 
            this.MenuItem_ColLv.Checked = true;
            this.MenuItem_ColLv.CheckOnClick = true;
            this.MenuItem_ColLv.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_ColLv.Name = "MenuItem_ColLv";
            this.MenuItem_ColLv.Size = new System.Drawing.Size(112, 22);
            this.MenuItem_ColLv.Text = "等级";
            this.MenuItem_ColLv.CheckedChanged += new System.EventHandler(this.MenuItem_ColLv_CheckedChanged);
            // 
            // MenuItem_ColVIP
            // 
            this.MenuItem_ColVIP.Checked = true;
            this.MenuItem_ColVIP.CheckOnClick = true;
            this.MenuItem_ColVIP.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_ColVIP.Name = "MenuItem_ColVIP";
            this.MenuItem_ColVIP.Size = new System.Drawing.Size(112, 22);
            this.MenuItem_ColVIP.Text = "VIP";
            this.MenuItem_ColVIP.CheckedChanged += new System.EventHandler(this.MenuItem_ColVIP_CheckedChanged);
            // 
            // MenuItem_ColDiamond
            // 
            this.MenuItem_ColDiamond.Checked = true;
            this.MenuItem_ColDiamond.CheckOnClick = true;
            this.MenuItem_ColDiamond.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_ColDiamond.Name = "MenuItem_ColDiamond";
            this.MenuItem_ColDiamond.Size = new System.Drawing.Size(112, 22);
            this.MenuItem_ColDiamond.Text = "元宝";
            this.MenuItem_ColDiamond.CheckedChanged += new System.EventHandler(this.MenuItem_ColDiamond_CheckedChanged);
            // 
            // MenuItem_ColGold
            // 
            this.MenuItem_ColGold.Checked = true;
            this.MenuItem_ColGold.CheckOnClick = true;
            this.MenuItem_ColGold.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_ColGold.Name = "MenuItem_ColGold";
            this.MenuItem_ColGold.Size = new System.Drawing.Size(112, 22);
            this.MenuItem_ColGold.Text = "铜钱";
            this.MenuItem_ColGold.CheckedChanged += new System.EventHandler(this.MenuItem_ColGold_CheckedChanged);
            // 
            // MenuItem_ColGift
            // 
            this.MenuItem_ColGift.Checked = true;
            this.MenuItem_ColGift.CheckOnClick = true;
            this.MenuItem_ColGift.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_ColGift.Name = "MenuItem_ColGift";
            this.MenuItem_ColGift.Size = new System.Drawing.Size(112, 22);
            this.MenuItem_ColGift.Text = "粮草";
            this.MenuItem_ColGift.CheckedChanged += new System.EventHandler(this.MenuItem_ColGift_CheckedChanged);
            this.MenuItem_ColGift.Click += new System.EventHandler(this.MenuItem_ColGift_Click);
            // 
            // MenuItem_ColAbility
            // 
            this.MenuItem_ColAbility.Checked = true;
            this.MenuItem_ColAbility.CheckOnClick = true;
            this.MenuItem_ColAbility.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_ColAbility.Name = "MenuItem_ColAbility";
            this.MenuItem_ColAbility.Size = new System.Drawing.Size(112, 22);
            this.MenuItem_ColAbility.Text = "总战力";
            this.MenuItem_ColAbility.CheckedChanged += new System.EventHandler(this.MenuItem_ColAbility_CheckedChanged);
            // 
            // MenuItem_ColServer
            // 
            this.MenuItem_ColServer.Checked = true;
            this.MenuItem_ColServer.CheckOnClick = true;
            this.MenuItem_ColServer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_ColServer.Name = "MenuItem_ColServer";
            this.MenuItem_ColServer.Size = new System.Drawing.Size(112, 22);
            this.MenuItem_ColServer.Text = "服务器";
            this.MenuItem_ColServer.CheckedChanged += new System.EventHandler(this.MenuItem_ColServer_CheckedChanged);
            // 
            // MenuItem_ColMemo
            // 
            this.MenuItem_ColMemo.Checked = true;
            this.MenuItem_ColMemo.CheckOnClick = true;
            this.MenuItem_ColMemo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.MenuItem_ColMemo.Name = "MenuItem_ColMemo";
            this.MenuItem_ColMemo.Size = new System.Drawing.Size(112, 22);
            this.MenuItem_ColMemo.Text = "备注";
            this.MenuItem_ColMemo.CheckedChanged += new System.EventHandler(this.MenuItem_ColMemo_CheckedChanged);
            // 
            // MenuItem_SP4
            // 
            this.MenuItem_SP4.Name = "MenuItem_SP4";
            this.MenuItem_SP4.Size = new System.Drawing.Size(217, 6);
            // 
            // MenuItem_BossKey
            // 
            this.MenuItem_BossKey.Name = "MenuItem_BossKey";
            this.MenuItem_BossKey.Size = new System.Drawing.Size(220, 22);
            this.MenuItem_BossKey.Text = "老板键设置";
            this.MenuItem_BossKey.Click += new System.EventHandler(this.MenuItem_BossKey_Click);
            // 
            // MenuItem_Version
            // 
            this.MenuItem_Version.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.MenuItem_Version.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.MenuItem_Version.Name = "MenuItem_Version";
            this.MenuItem_Version.Size = new System.Drawing.Size(74, 21);
            this.MenuItem_Version.Text = "版本:1.0.0";
            // 
            // MenuItem_Memory
            // 
            this.MenuItem_Memory.Name = "MenuItem_Memory";
            this.MenuItem_Memory.Size = new System.Drawing.Size(68, 21);
            this.MenuItem_Memory.Text = "清理内存";
            this.MenuItem_Memory.Click += new System.EventHandler(this.MenuItem_Memory_Click);
            // 
            // toolBar
            // 
            this.toolBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbRefresh,
            this.tbNew,
            this.tbSP1,
            this.tbSelectAll,
            this.tbSelectRev,
            this.tbBatchLogin,
            this.tbBatchClose,
            this.tbBatchDel,
            this.toolStripSeparator3,
            this.tbBatchStop,
            this.tbBatchPlay,
            this.toolStripSeparator1,
            this.tbBind});
            this.toolBar.Location = new System.Drawing.Point(0, 25);
            this.toolBar.Name = "toolBar";
            this.toolBar.Size = new System.Drawing.Size(1186, 25);
            this.toolBar.TabIndex = 5;
            this.toolBar.Text = "toolBar";
            this.toolBar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.toolBar_MouseMove);
            // 
            // tbRefresh
            // 
            this.tbRefresh.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbRefresh.Image = ((System.Drawing.Image)(resources.GetObject("tbRefresh.Image")));
            this.tbRefresh.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbRefresh.Name = "tbRefresh";
            this.tbRefresh.Size = new System.Drawing.Size(23, 22);
            this.tbRefresh.Text = "刷新所有帐号";
            this.tbRefresh.Click += new System.EventHandler(this.tbRefresh_Click);
            // 
            // tbNew
            // 
            this.tbNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbNew.Image = ((System.Drawing.Image)(resources.GetObject("tbNew.Image")));
            this.tbNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbNew.Name = "tbNew";
            this.tbNew.Size = new System.Drawing.Size(23, 22);
            this.tbNew.Text = "新开一个不进行自动登录的红袖";
            this.tbNew.Click += new System.EventHandler(this.tbNew_Click);
            // 
            // tbSP1
            // 
            this.tbSP1.Name = "tbSP1";
            this.tbSP1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbSelectAll
            // 
            this.tbSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSelectAll.Image = ((System.Drawing.Image)(resources.GetObject("tbSelectAll.Image")));
            this.tbSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbSelectAll.Name = "tbSelectAll";
            this.tbSelectAll.Size = new System.Drawing.Size(23, 22);
            this.tbSelectAll.Text = "全选";
            this.tbSelectAll.Click += new System.EventHandler(this.tbSelectAll_Click);
            // 
            // tbSelectRev
            // 
            this.tbSelectRev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbSelectRev.Image = ((System.Drawing.Image)(resources.GetObject("tbSelectRev.Image")));
            this.tbSelectRev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbSelectRev.Name = "tbSelectRev";
            this.tbSelectRev.Size = new System.Drawing.Size(23, 22);
            this.tbSelectRev.Text = "反选";
            this.tbSelectRev.Click += new System.EventHandler(this.tbSelectRev_Click);
            // 
            // tbBatchLogin
            // 
            this.tbBatchLogin.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbBatchLogin.Image = ((System.Drawing.Image)(resources.GetObject("tbBatchLogin.Image")));
            this.tbBatchLogin.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbBatchLogin.Name = "tbBatchLogin";
            this.tbBatchLogin.Size = new System.Drawing.Size(23, 22);
            this.tbBatchLogin.Text = "批量登录勾选的帐号";
            this.tbBatchLogin.Click += new System.EventHandler(this.tbBatchLogin_Click);
            // 
            // tbBatchClose
            // 
            this.tbBatchClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbBatchClose.Image = ((System.Drawing.Image)(resources.GetObject("tbBatchClose.Image")));
            this.tbBatchClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbBatchClose.Name = "tbBatchClose";
            this.tbBatchClose.Size = new System.Drawing.Size(23, 22);
            this.tbBatchClose.Text = "批量关闭勾选的帐号";
            this.tbBatchClose.Click += new System.EventHandler(this.tbBatchClose_Click);
            // 
            // tbBatchDel
            // 
            this.tbBatchDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbBatchDel.Image = ((System.Drawing.Image)(resources.GetObject("tbBatchDel.Image")));
            this.tbBatchDel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbBatchDel.Name = "tbBatchDel";
            this.tbBatchDel.Size = new System.Drawing.Size(23, 22);
            this.tbBatchDel.Text = "批量删除勾选的帐号";
            this.tbBatchDel.Click += new System.EventHandler(this.tbBatchDel_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tbBatchStop
            // 
            this.tbBatchStop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbBatchStop.Image = ((System.Drawing.Image)(resources.GetObject("tbBatchStop.Image")));
            this.tbBatchStop.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbBatchStop.Name = "tbBatchStop";
            this.tbBatchStop.Size = new System.Drawing.Size(23, 22);
            this.tbBatchStop.Text = "toolStripButton2";
            this.tbBatchStop.ToolTipText = "批量全部停止";
            this.tbBatchStop.Click += new System.EventHandler(this.tbBatchStop_Click);
            // 
            // tbBatchPlay
            // 
            this.tbBatchPlay.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbBatchPlay.Image = ((System.Drawing.Image)(resources.GetObject("tbBatchPlay.Image")));
            this.tbBatchPlay.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbBatchPlay.Name = "tbBatchPlay";
            this.tbBatchPlay.Size = new System.Drawing.Size(23, 22);
            this.tbBatchPlay.Text = "toolStripButton1";
            this.tbBatchPlay.ToolTipText = "批量一键挂机";
            this.tbBatchPlay.Click += new System.EventHandler(this.tbBatchPlay_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbBind
            // 
            this.tbBind.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.tbBind.Items.AddRange(new object[] {
            "多开绑定",
            "单开绑定"});
            this.tbBind.Name = "tbBind";
            this.tbBind.Size = new System.Drawing.Size(121, 25);
            this.tbBind.Visible = false;
            // 
            // notifyIcon
            // 
            this.notifyIcon.ContextMenuStrip = this.popMnuNotify;
            this.notifyIcon.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon.Icon")));
            this.notifyIcon.Text = "三十七计多开助理";
            this.notifyIcon.Visible = true;
            this.notifyIcon.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.notifyIcon_MouseDoubleClick);
            // 
            // popMnuNotify
            // 
            this.popMnuNotify.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuNotifyShow,
            this.mnuNotifyShow2,
            this.popMenu_Notify_SP1,
            this.popMenu_Notify_SP2,
            this.mnuNotifyExit});
            this.popMnuNotify.Name = "popMenu_Notify";
            this.popMnuNotify.Size = new System.Drawing.Size(221, 82);
            // 
            // mnuNotifyShow
            // 
            this.mnuNotifyShow.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mnuNotifyShow.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.mnuNotifyShow.Name = "mnuNotifyShow";
            this.mnuNotifyShow.Size = new System.Drawing.Size(220, 22);
            this.mnuNotifyShow.Text = "显示 多开助理";
            this.mnuNotifyShow.Click += new System.EventHandler(this.mnuNotifyShow_Click);
            // 
            // mnuNotifyShow2
            // 
            this.mnuNotifyShow2.Name = "mnuNotifyShow2";
            this.mnuNotifyShow2.Size = new System.Drawing.Size(220, 22);
            this.mnuNotifyShow2.Text = "无法正常显示助理点击这里";
            this.mnuNotifyShow2.Click += new System.EventHandler(this.mnuNotifyShow2_Click);
            // 
            // popMenu_Notify_SP1
            // 
            this.popMenu_Notify_SP1.Name = "popMenu_Notify_SP1";
            this.popMenu_Notify_SP1.Size = new System.Drawing.Size(217, 6);
            // 
            // popMenu_Notify_SP2
            // 
            this.popMenu_Notify_SP2.Name = "popMenu_Notify_SP2";
            this.popMenu_Notify_SP2.Size = new System.Drawing.Size(217, 6);
            // 
            // mnuNotifyExit
            // 
            this.mnuNotifyExit.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mnuNotifyExit.Name = "mnuNotifyExit";
            this.mnuNotifyExit.Size = new System.Drawing.Size(220, 22);
            this.mnuNotifyExit.Text = "退出";
            this.mnuNotifyExit.Click += new System.EventHandler(this.mnuNotifyExit_Click);
            // 
            // menuPop
            // 
            this.menuPop.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.menuItemLogin,
            this.menuItemClose,
            this.menuItemCopyName,
            this.toolStripSeparator2,
            this.menuItemZaiRu,
            this.menuItemSP,
            this.menuItemTop,
            this.menuItemUp,
            this.menuItemDown,
            this.menuItemBottom,
            this.menuItemSP1,
            this.menuItemAddMemo,
            this.menuItemDelMemo,
            this.toolStripSeparator4,
            this.menuItemPlay,
            this.menuItemStop,
            this.menuItemSP2,
            this.menuItemDel});
            this.menuPop.Name = "menuStar";
            this.menuPop.Size = new System.Drawing.Size(209, 320);
            // 
            // menuItemLogin
            // 
            this.menuItemLogin.Name = "menuItemLogin";
            this.menuItemLogin.Size = new System.Drawing.Size(208, 22);
            this.menuItemLogin.Text = "登录(切换显示/隐藏)";
            this.menuItemLogin.Click += new System.EventHandler(this.menuItemLogin_Click);
            // 
            // menuItemClose
            // 
            this.menuItemClose.Name = "menuItemClose";
            this.menuItemClose.Size = new System.Drawing.Size(208, 22);
            this.menuItemClose.Text = "关闭";
            this.menuItemClose.Click += new System.EventHandler(this.menuItemClose_Click);
            // 
            // menuItemCopyName
            // 
            this.menuItemCopyName.Name = "menuItemCopyName";
            this.menuItemCopyName.Size = new System.Drawing.Size(208, 22);
            this.menuItemCopyName.Text = "复制该角色名字到剪贴板";
            this.menuItemCopyName.Click += new System.EventHandler(this.menuItemCopyName_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(205, 6);
            // 
            // menuItemZaiRu
            // 
            this.menuItemZaiRu.Name = "menuItemZaiRu";
            this.menuItemZaiRu.Size = new System.Drawing.Size(208, 22);
            this.menuItemZaiRu.Text = "浏览器载入游戏";
            this.menuItemZaiRu.Click += new System.EventHandler(this.menuItemZaiRu_Click);
            // 
            // menuItemSP
            // 
            this.menuItemSP.Name = "menuItemSP";
            this.menuItemSP.Size = new System.Drawing.Size(205, 6);
            // 
            // menuItemTop
            // 
            this.menuItemTop.Name = "menuItemTop";
            this.menuItemTop.Size = new System.Drawing.Size(208, 22);
            this.menuItemTop.Text = "上移到顶部";
            this.menuItemTop.Click += new System.EventHandler(this.menuItemTop_Click);
            // 
            // menuItemUp
            // 
            this.menuItemUp.Name = "menuItemUp";
            this.menuItemUp.Size = new System.Drawing.Size(208, 22);
            this.menuItemUp.Text = "上移";
            this.menuItemUp.Click += new System.EventHandler(this.menuItemUp_Click);
            // 
            // menuItemDown
            // 
            this.menuItemDown.Name = "menuItemDown";
            this.menuItemDown.Size = new System.Drawing.Size(208, 22);
            this.menuItemDown.Text = "下移";
            this.menuItemDown.Click += new System.EventHandler(this.menuItemDown_Click);
            // 
            // menuItemBottom
            // 
            this.menuItemBottom.Name = "menuItemBottom";
            this.menuItemBottom.Size = new System.Drawing.Size(208, 22);
            this.menuItemBottom.Text = "下移到底部";
            this.menuItemBottom.Click += new System.EventHandler(this.menuItemBottom_Click);
            // 
            // menuItemSP1
            // 
            this.menuItemSP1.Name = "menuItemSP1";
            this.menuItemSP1.Size = new System.Drawing.Size(205, 6);
            // 
            // menuItemAddMemo
            // 
            this.menuItemAddMemo.Name = "menuItemAddMemo";
            this.menuItemAddMemo.Size = new System.Drawing.Size(208, 22);
            this.menuItemAddMemo.Text = "添加备注...";
            this.menuItemAddMemo.Click += new System.EventHandler(this.menuItemAddMemo_Click);
            // 
            // menuItemDelMemo
            // 
            this.menuItemDelMemo.Name = "menuItemDelMemo";
            this.menuItemDelMemo.Size = new System.Drawing.Size(208, 22);
            this.menuItemDelMemo.Text = "删除备注";
            this.menuItemDelMemo.Click += new System.EventHandler(this.menuItemDelMemo_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(205, 6);
            // 
            // menuItemPlay
            // 
            this.menuItemPlay.Name = "menuItemPlay";
            this.menuItemPlay.Size = new System.Drawing.Size(208, 22);
            this.menuItemPlay.Text = "一键挂机";
            this.menuItemPlay.Click += new System.EventHandler(this.menuItemPlay_Click);
            // 
            // menuItemStop
            // 
            this.menuItemStop.Name = "menuItemStop";
            this.menuItemStop.Size = new System.Drawing.Size(208, 22);
            this.menuItemStop.Text = "全部停止";
            this.menuItemStop.Click += new System.EventHandler(this.menuItemStop_Click);
            // 
            // menuItemSP2
            // 
            this.menuItemSP2.Name = "menuItemSP2";
            this.menuItemSP2.Size = new System.Drawing.Size(205, 6);
            // 
            // menuItemDel
            // 
            this.menuItemDel.Name = "menuItemDel";
            this.menuItemDel.Size = new System.Drawing.Size(208, 22);
            this.menuItemDel.Text = "删除";
            this.menuItemDel.Click += new System.EventHandler(this.menuItemDel_Click);
            // 
            // SB
            // 
            this.SB.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.SBMessage,
            this.lbCount});
            this.SB.Location = new System.Drawing.Point(0, 451);
            this.SB.Name = "SB";
            this.SB.Size = new System.Drawing.Size(1186, 22);
            this.SB.TabIndex = 10;
            this.SB.Text = "statusStrip1";
            // 
            // SBMessage
            // 
            this.SBMessage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.SBMessage.Name = "SBMessage";
            this.SBMessage.Size = new System.Drawing.Size(0, 17);
            this.SBMessage.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lbCount
            // 
            this.lbCount.Name = "lbCount";
            this.lbCount.Size = new System.Drawing.Size(0, 17);
            // 
            // JudgeWinMouPosition
            // 
            this.JudgeWinMouPosition.Interval = 200;
            this.JudgeWinMouPosition.Tick += new System.EventHandler(this.JudgeWinMouPosition_Tick);
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.label1.Dock = System.Windows.Forms.DockStyle.Top;
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.label1.ForeColor = System.Drawing.SystemColors.HighlightText;
            this.label1.Location = new System.Drawing.Point(0, 50);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(1186, 18);
            this.label1.TabIndex = 11;
            this.label1.Text = "双击或右键菜单操作以下角色";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // timerMemory
            // 
            this.timerMemory.Interval = 600000;
            this.timerMemory.Tick += new System.EventHandler(this.timerMemory_Tick);
            // 
            // lvAccount
            // 
            this.lvAccount.CheckBoxes = true;
            this.lvAccount.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colName,
            this.colStatus,
            this.colAct,
            this.colLv,
            this.colVip,
            this.colDiamond,
            this.colGold,
            this.colGift,
            this.colAbility,
            this.colServer,
            this.colMemo});
            this.lvAccount.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvAccount.FullRowSelect = true;
            this.lvAccount.GridLines = true;
            this.lvAccount.Location = new System.Drawing.Point(0, 68);
            this.lvAccount.Name = "lvAccount";
            this.lvAccount.Size = new System.Drawing.Size(1186, 383);
            this.lvAccount.TabIndex = 9;
            this.lvAccount.UseCompatibleStateImageBehavior = false;
            this.lvAccount.View = System.Windows.Forms.View.Details;
            this.lvAccount.KeyUp += new System.Windows.Forms.KeyEventHandler(this.lvAccount_KeyUp);
            this.lvAccount.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.lvAccount_MouseDoubleClick);
            this.lvAccount.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvAccount_MouseUp);
            // 
            // colName
            // 
            this.colName.Text = "角色名";
            this.colName.Width = 130;
            // 
            // colStatus
            // 
            this.colStatus.Text = "状态";
            // 
            // colAct
            // 
            this.colAct.Text = "活跃度";
            this.colAct.Width = 55;
            // 
            // colLv
            // 
            this.colLv.Text = "等级";
            this.colLv.Width = 80;
            // 
            // colVip
            // 
            this.colVip.Text = "VIP";
            // 
            // colDiamond
            // 
            this.colDiamond.Text = "元宝";
            this.colDiamond.Width = 80;
            // 
            // colGold
            // 
            this.colGold.Text = "铜钱";
            this.colGold.Width = 80;
            // 
            // colGift
            // 
            this.colGift.Text = "粮草";
            this.colGift.Width = 80;
            // 
            // colAbility
            // 
            this.colAbility.Text = "总战力";
            this.colAbility.Width = 80;
            // 
            // colServer
            // 
            this.colServer.Text = "服务器";
            this.colServer.Width = 120;
            // 
            // colMemo
            // 
            this.colMemo.Text = "备注";
            this.colMemo.Width = 100;
            // 
            // fmAssistant
            // 
            this.ClientSize = new System.Drawing.Size(1186, 473);
            this.Controls.Add(this.lvAccount);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.SB);
            this.Controls.Add(this.toolBar);
            this.Controls.Add(this.mainMenu);
            this.Font = new System.Drawing.Font("新宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "fmAssistant";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "三十七计多开助理";
            this.TopMost = true;
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.fmAssistant_FormClosed);
            this.Load += new System.EventHandler(this.fmAssistant_Load);
            this.Shown += new System.EventHandler(this.fmAssistant_Shown);
            this.SizeChanged += new System.EventHandler(this.fmAssistant_SizeChanged);
            this.mainMenu.ResumeLayout(false);
            this.mainMenu.PerformLayout();
            this.toolBar.ResumeLayout(false);
            this.toolBar.PerformLayout();
            this.popMnuNotify.ResumeLayout(false);
            this.menuPop.ResumeLayout(false);
            this.SB.ResumeLayout(false);
            this.SB.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Edge docking: when the form touches the top, left or right edge it slides out of view,
        /// leaving a 3-pixel strip, and slides back when the cursor is over it. The top edge is
        /// tested first, so a form docked at the top never takes the side branches.
        /// </summary>
        private void JudgeWinMouPosition_Tick(object sender, EventArgs e)
        {
            if (this.Top < 3)
            {
                // MouseNowPosition returns the outermost window under the cursor, so hovering over
                // any child control of this form counts as hovering over the form.
                if (this.Handle == MouseNowPosition(Cursor.Position.X, Cursor.Position.Y))
                {
                    pause = false;
                    this.Top = 0;
                    this.location = this.Location;
                }
                else  if(pause == false)
                {
                    // Leaves 3 pixels visible; for example, with Height 520 the form moves to Top
                    // -517.
                    this.Top = -(this.Height - 3);
                }

            }
            else if (this.Left < 3 || this.Left + this.Width > GetSystemMetrics(0) - 3)
            {
                if (this.Left < 3)
                {
                    if (this.Handle == MouseNowPosition(Cursor.Position.X, Cursor.Position.Y))
                    {
                        pause = false;
                        this.Left = 0;
                        this.location = this.Location;
                    }
                    else  if(pause == false)
                    {
                        this.Left = -(this.Width - 3);
                    }
                }
                if (this.Left + this.Width > GetSystemMetrics(0) - 3)
                {
                    if (this.Handle == MouseNowPosition(Cursor.Position.X, Cursor.Position.Y))
                    {
                        pause = false;
                        // Revealed flush with the right edge; for example, a form 230 wide on a
                        // 1920-pixel screen goes to Left 1690.
                        this.Left = GetSystemMetrics(0) - this.Width;
                        this.location = this.Location;
                    }
                    else  if(pause == false)
                    {
                        // Hidden with a 3-pixel strip showing; on the same 1920-pixel screen Left
                        // becomes 1917.
                        this.Left = GetSystemMetrics(0) - 3;
                    }
                }
            }
        }

        /// <summary>
        /// Restores window geometry, options, boss keys and the saved account order from
        /// option.ini. Without the file, the designer defaults stay, and any parse error silently
        /// stops the rest of the load, keeping whatever was applied before it.
        /// </summary>
        private void load()
        {
            try
            {
                string iniFile = Application.StartupPath + @"\option.ini";
                if (File.Exists(iniFile))
                {
                    IniFile ini = new IniFile(iniFile);
                    int screenW = Screen.PrimaryScreen.WorkingArea.Width;
                    int screenH = Screen.PrimaryScreen.WorkingArea.Height;
                    string leftStr = ini.Read("AssWin", "left");
                    // Left is set before Width is read back, so the default uses the designer
                    // width. For example, a 1920-pixel working area and width 1186 give Left 684.
                    if (leftStr == "") this.Left = screenW - this.Width - 50;
                    else this.Left = Convert.ToInt32(leftStr);
                    // Positions beyond the working area snap back on-screen; the top edge falls
                    // back to 50.
                    if (this.Left >= screenW) this.Left = screenW - this.Width - 50;
                    this.Top = Convert.ToInt32(ini.Read("AssWin", "top", "50"));
                    if (this.Top >= screenH) this.Top = 50;
                    this.Width = Convert.ToInt32(ini.Read("AssWin", "width", "230"));
                    this.Height = Convert.ToInt32(ini.Read("AssWin", "height", "520"));
                    MenuItem_HideWin.Checked = Convert.ToBoolean(ini.Read("AssSet", "hideWin", "true"));
                    MenuItem_Hide.Checked = Convert.ToBoolean(ini.Read("AssSet", "hide", "true"));
                    // Setting Checked on the column items raises their CheckedChanged handlers, so
                    // each column is resized and repositioned here in this order.
                    MenuItem_ColStatus.Checked = Convert.ToBoolean(ini.Read("AssSet", "showStatus", "true"));
                    MenuItem_ColAct.Checked = Convert.ToBoolean(ini.Read("AssSet", "showAct", "true"));
                    MenuItem_ColLv.Checked = Convert.ToBoolean(ini.Read("AssSet", "showLv", "true"));
                    MenuItem_ColGold.Checked = Convert.ToBoolean(ini.Read("AssSet", "showGold", "true"));
                    MenuItem_ColDiamond.Checked = Convert.ToBoolean(ini.Read("AssSet", "showDiamond", "true"));
                    MenuItem_ColGift.Checked = Convert.ToBoolean(ini.Read("AssSet", "showGift", "true"));
                    MenuItem_ColAbility.Checked = Convert.ToBoolean(ini.Read("AssSet", "showAbility", "true"));
                    MenuItem_ColServer.Checked = Convert.ToBoolean(ini.Read("AssSet", "showServer", "false"));
                    MenuItem_ColMemo.Checked = Convert.ToBoolean(ini.Read("AssSet", "showMemo", "false"));
                    MenuItem_Pi.Checked = Convert.ToBoolean(ini.Read("AssSet", "MenuItem_Pi", "false"));
                    MenuItem_ColVIP.Checked = Convert.ToBoolean(ini.Read("AssSet", "showVIP", "true"));
                    MenuItem_Top.Checked = Convert.ToBoolean(ini.Read("AssSet", "MenuItem_Top", "true"));
                    // Selects the two stored key indices and then calls the dialog's OK handler
                    // directly so the boss key is registered without showing the dialog.
                    fmHotKey.cbKey1.SelectedIndex = Convert.ToInt32(ini.Read("AssSet", "bossKey1", "0"));
                    fmHotKey.cbKey2.SelectedIndex = Convert.ToInt32(ini.Read("AssSet", "bossKey2", "0"));
                    fmHotKey.btnBossKeyOK_Click(this, null);
                    if (hotkey != null)
                    {
                        hotkey.OnHotkey += new HotkeyEventHandler(OnHotkey);
                    }
                    tbBind.SelectedIndex = Convert.ToInt32(ini.Read("AssSet", "bind", "1"));
                    int accCount = Convert.ToInt32(ini.Read("AssSet", "accCount", "0"));
                    for (int i = 0; i < accCount; i++)
                    {
                        // Each entry has the form "file|True" or "file|False"; entries without
                        // exactly two parts are skipped.
                        string[] accstr = ini.Read("AssAccount", Convert.ToString(i)).Split('|');
                        if (accstr.Length == 2)
                        {
                            account account = new account();
                            account.savefn = accstr[0];
                            account.check = Convert.ToBoolean(accstr[1]);
                            // These rows carry only the account in Tag, with no text or sub-items;
                            // tbRefresh_Click later uses their order and check state to rebuild
                            // the full rows.
                            ListViewItem item = new ListViewItem();
                            item.Tag = account;
                            item.Checked = account.check;
                            lvAccount.Items.Add(item);
                        }
                    }
                }
            }
            catch
            {
            }
        }

        private void lvAccount_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete)
            {
                menuItemDel_Click(this, null);
            }
        }

        /// <summary>
        /// A left double-click on a single row either starts that account's helper, when the row
        /// has no status, or toggles the helper's view; rows already marked 启动中 are left alone.
        /// </summary>
        private void lvAccount_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if ((this.lvAccount.SelectedItems.Count == 1) && (e.Button == MouseButtons.Left))
            {
                string runStatus = this.lvAccount.SelectedItems[0].SubItems[1].Text;
                if (runStatus == "")
                {
                    this.lvAccount.SelectedItems[0].SubItems[1].Text = "启动中";
                    // Lets the 启动中 text paint before Process.Start blocks the UI thread.
                    Application.DoEvents();
                    account tag = (account)this.lvAccount.SelectedItems[0].Tag;
                    this.RunMainExe(tag);
                }
                else  if (runStatus != "启动中")
                {
                    account tag = (account)this.lvAccount.SelectedItems[0].Tag;
                    if (tag.handle != 0L)
                    {
                        // Only possible once a report has supplied the helper's window handle; a
                        // zero handle means none has arrived yet.
                        this.SendCmd("switchView", tag.handle);
                    }
                }
            }
        }

        /// <summary>
        /// The row context menu opens only when at least one row is selected, since its handlers
        /// index the selection directly.
        /// </summary>
        private void lvAccount_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right && this.lvAccount.SelectedItems.Count > 0)
            {
                this.menuPop.Show((ListView)sender, e.X, e.Y);
            }
        }

        /// <summary>
        /// toolBar.Enabled is cleared while a batch action runs, so the menu copies of toolbar
        /// commands refuse to start another one in the meantime; the refresh and batch-login menu
        /// items use the same guard.
        /// </summary>
        private void MenuItem_BatchClose_Click(object sender, EventArgs e)
        {
            if (this.toolBar.Enabled)
            {
                tbBatchClose_Click(this, null);
            }
            else
            {
                MessageBox.Show("忙碌中，请稍候操作...");
            }
        }

        private void MenuItem_BatchDel_Click(object sender, EventArgs e)
        {
            if (this.toolBar.Enabled)
            {
                tbBatchDel_Click(this, null);
            }
            else
            {
                MessageBox.Show("忙碌中，请稍候操作...");
            }
        }

        private void MenuItem_BatchLogin_Click(object sender, EventArgs e)
        {
            if (this.toolBar.Enabled)
            {
                tbBatchLogin_Click(this, null);
            }
            else
            {
                MessageBox.Show("忙碌中，请稍候操作...");
            }
        }

        /// <summary>
        /// After the dialog is confirmed, OnHotkey is attached to whatever hotkey object exists at
        /// that point.
        /// </summary>
        private void MenuItem_BossKey_Click(object sender, EventArgs e)
        {
            if (fmHotKey.ShowDialog() == DialogResult.OK)
            {
                if (this.hotkey != null)
                {
                    hotkey.OnHotkey += new HotkeyEventHandler(OnHotkey);
                }
            }
        }

        /// <summary>
        /// Shown columns get their width back and are placed after colName plus one slot for each
        /// checked column in the fixed order Status, Act, Lv, VIP, Diamond, Gift, Gold. Hidden ones
        /// get width 0 and move to display index 0.
        /// </summary>
        private void MenuItem_ColAbility_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MenuItem_ColAbility.Checked)
            {
                this.colAbility.Width = 80;
                int displayIndex = this.colName.DisplayIndex;
                if (this.MenuItem_ColStatus.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColAct.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColLv.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColVIP.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColDiamond.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColGift.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColGold.Checked)
                {
                    displayIndex++;
                }
                this.colAbility.DisplayIndex = displayIndex;
            }
            else
            {
                this.colAbility.Width = 0;
                this.colAbility.DisplayIndex = 0;
            }
            this.lvAccount.Refresh();
        }

        /// <summary>
        /// Act sits right after Status; for example, with colName at display index 0 and Status
        /// checked, colAct goes to index 1.
        /// </summary>
        private void MenuItem_ColAct_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MenuItem_ColAct.Checked)
            {
                this.colAct.Width = 55;
                int displayIndex = this.colName.DisplayIndex;
                if (this.MenuItem_ColStatus.Checked)
                {
                    displayIndex++;
                }
                this.colAct.DisplayIndex = displayIndex;
            }
            else
            {
                this.colAct.Width = 0;
                this.colAct.DisplayIndex = 0;
            }
            this.lvAccount.Refresh();
        }

        /// <summary>
        /// Diamond follows Status, Act, Lv and VIP, one slot for each of them that is checked.
        /// </summary>
        private void MenuItem_ColDiamond_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MenuItem_ColDiamond.Checked)
            {
                this.colDiamond.Width = 80;
                int displayIndex = this.colName.DisplayIndex;
                if (this.MenuItem_ColStatus.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColAct.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColLv.Checked)
                {
                    displayIndex++;
                }
                if (MenuItem_ColVIP.Checked)
                {
                    displayIndex++;
                }
                this.colDiamond.DisplayIndex = displayIndex;
            }
            else
            {
                this.colDiamond.Width = 0;
                this.colDiamond.DisplayIndex = 0;
            }
            this.lvAccount.Refresh();
        }

        /// <summary>
        /// 粮草 goes after the checked Status, Act, Lv, VIP, Diamond and 铜钱 (MenuItem_ColGold)
        /// items.
        /// </summary>
        private void MenuItem_ColGift_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MenuItem_ColGift.Checked)
            {
                this.colGift.Width = 80;
                int displayIndex = this.colName.DisplayIndex;
                if (this.MenuItem_ColStatus.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColAct.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColLv.Checked)
                {
                    displayIndex++;
                }
                if (MenuItem_ColVIP.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColDiamond.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColGold.Checked)
                {
                    displayIndex++;
                }
                this.colGift.DisplayIndex = displayIndex;
            }
            else
            {
                this.colGift.Width = 0;
                this.colGift.DisplayIndex = 0;
            }
            this.lvAccount.Refresh();
        }

        /// <summary>
        /// 铜钱 goes after the checked Status, Act, Lv, VIP and Diamond items.
        /// </summary>
        private void MenuItem_ColGold_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MenuItem_ColGold.Checked)
            {
                this.colGold.Width = 80;
                int displayIndex = this.colName.DisplayIndex;
                if (this.MenuItem_ColStatus.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColAct.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColLv.Checked)
                {
                    displayIndex++;
                }
                if (MenuItem_ColVIP.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColDiamond.Checked)
                {
                    displayIndex++;
                }
                this.colGold.DisplayIndex = displayIndex;
            }
            else
            {
                this.colGold.Width = 0;
                this.colGold.DisplayIndex = 0;
            }
            this.lvAccount.Refresh();
        }

        /// <summary>
        /// Lv goes after Status and Act.
        /// </summary>
        private void MenuItem_ColLv_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MenuItem_ColLv.Checked)
            {
                this.colLv.Width = 80;
                int displayIndex = this.colName.DisplayIndex;
                if (this.MenuItem_ColStatus.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColAct.Checked)
                {
                    displayIndex++;
                }
                this.colLv.DisplayIndex = displayIndex;
            }
            else
            {
                this.colLv.Width = 0;
                this.colLv.DisplayIndex = 0;
            }
            this.lvAccount.Refresh();
        }

        /// <summary>
        /// Memo goes last, after every other checked column including Server.
        /// </summary>
        private void MenuItem_ColMemo_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MenuItem_ColMemo.Checked)
            {
                this.colMemo.Width = 100;
                int displayIndex = this.colName.DisplayIndex;
                if (this.MenuItem_ColStatus.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColAct.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColLv.Checked)
                {
                    displayIndex++;
                }
                if (MenuItem_ColVIP.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColDiamond.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColGift.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColGold.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColAbility.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColServer.Checked)
                {
                    displayIndex++;
                }
                this.colMemo.DisplayIndex = displayIndex;
            }
            else
            {
                this.colMemo.Width = 0;
                this.colMemo.DisplayIndex = 0;
            }
            this.lvAccount.Refresh();
        }

        /// <summary>
        /// Server goes after every checked stat column up to Ability.
        /// </summary>
        private void MenuItem_ColServer_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MenuItem_ColServer.Checked)
            {
                this.colServer.Width = 120;
                int displayIndex = this.colName.DisplayIndex;
                if (this.MenuItem_ColStatus.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColAct.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColLv.Checked)
                {
                    displayIndex++;
                }
                if (MenuItem_ColVIP.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColDiamond.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColGift.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColGold.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColAbility.Checked)
                {
                    displayIndex++;
                }
                this.colServer.DisplayIndex = displayIndex;
            }
            else
            {
                this.colServer.Width = 0;
                this.colServer.DisplayIndex = 0;
            }
            this.lvAccount.Refresh();
        }

        /// <summary>
        /// Status takes colName's current display index; hiding it parks it at index 0 with zero
        /// width.
        /// </summary>
        private void MenuItem_ColStatus_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MenuItem_ColStatus.Checked)
            {
                this.colStatus.Width = 60;
                this.colStatus.DisplayIndex = this.colName.DisplayIndex;
            }
            else
            {
                this.colStatus.Width = 0;
                this.colStatus.DisplayIndex = 0;
            }
            this.lvAccount.Refresh();
        }

        private void MenuItem_Exit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Flips the check by hand because this item has no CheckOnClick, then starts or stops the
        /// docking timer to match.
        /// </summary>
        private void MenuItem_Hide_Click(object sender, EventArgs e)
        {
            MenuItem_Hide.Checked = !this.MenuItem_Hide.Checked;
            JudgeWinMouPosition.Enabled = MenuItem_Hide.Checked;
        }

        /// <summary>
        /// Only the check state changes here; RunMainExe reads it when building a helper's argument
        /// list.
        /// </summary>
        private void MenuItem_HideWin_Click(object sender, EventArgs e)
        {
            this.MenuItem_HideWin.Checked = !this.MenuItem_HideWin.Checked;
        }

        /// <summary>
        /// The confirmation appears only if the trim tool was written and started without throwing;
        /// any failure is silently ignored.
        /// </summary>
        private void MenuItem_Memory_Click(object sender, EventArgs e)
        {
            try
            {
                cleanMemory();
                MessageBox.Show("所有运行中的三十七计红袖已完成内存清理。\r\n\r\n多开助理自动每10分钟进行一次红袖内存清理。", "多开助理", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            catch
            {
            }
        }

        private void MenuItem_New_Click(object sender, EventArgs e)
        {
            this.tbNew_Click(this, null);
        }

        /// <summary>
        /// Refused while a batch action has the toolbar disabled.
        /// </summary>
        private void MenuItem_Refresh_Click(object sender, EventArgs e)
        {
            if (this.toolBar.Enabled)
            {
                tbRefresh_Click(this, null);
            }
            else
            {
                MessageBox.Show("忙碌中，请稍候操作...");
            }
        }

        private void MenuItem_Save_Click(object sender, EventArgs e)
        {
            this.save();
        }

        private void MenuItem_SelectAll_Click(object sender, EventArgs e)
        {
            this.tbSelectAll_Click(this, null);
        }

        private void MenuItem_SelectRev_Click(object sender, EventArgs e)
        {
            this.tbSelectRev_Click(this, null);
        }

        /// <summary>
        /// Edits the memo of the first selected row, seeding the dialog with the role name and
        /// current memo. The new text goes to the visible cell and to the account's own .stc file,
        /// where tbRefresh_Click reads it back.
        /// </summary>
        private void menuItemAddMemo_Click(object sender, EventArgs e)
        {
            ListViewItem item = this.lvAccount.SelectedItems[0];
            fmMemo memo = new fmMemo(item.Text, item.SubItems[10].Text);
            if (memo.ShowDialog() == DialogResult.OK)
            {
                item.SubItems[10].Text = memo.memo;
                account tag = (account)item.Tag;
                IniFile ini = new IniFile(this.AccPath() + @"\" + tag.savefn);
                ini.Write("memo", "memo", memo.memo);
            }
        }

        /// <summary>
        /// Appends every selected row to the end in selection order, keeping their relative order.
        /// It does nothing when the last selected row is already the last row.
        /// </summary>
        private void menuItemBottom_Click(object sender, EventArgs e)
        {
            if (this.lvAccount.SelectedItems[this.lvAccount.SelectedItems.Count - 1].Index != (this.lvAccount.Items.Count - 1))
            {
                foreach (ListViewItem item in this.lvAccount.SelectedItems)
                {
                    this.lvAccount.Items.Remove(item);
                    this.lvAccount.Items.Add(item);
                }
            }
        }

        /// <summary>
        /// Only asks helpers to exit; the rows change when the helpers report exiting and then
        /// exit.
        /// </summary>
        private void menuItemClose_Click(object sender, EventArgs e)
        {
            this.toolBar.Enabled = false;
            foreach (ListViewItem item in this.lvAccount.SelectedItems)
            {
                account tag = (account)item.Tag;
                if (tag.handle != 0L)
                {
                    this.SendCmd("exit", tag.handle);
                }
            }
            this.toolBar.Enabled = true;
        }

        private void menuItemCopyName_Click(object sender, EventArgs e)
        {
            ListViewItem item = this.lvAccount.SelectedItems[0];
            Clipboard.SetText(item.SubItems[0].Text);
        }

        /// <summary>
        /// After confirmation, deletes each selected account's file and then its row. A row whose
        /// file no longer exists stays in the list, and errors on one row are skipped.
        /// </summary>
        private void menuItemDel_Click(object sender, EventArgs e)
        {
            if (DialogResult.OK == MessageBox.Show("你将删除选择的账号的所有红袖设置。\r\n\r\n确认继续吗？", "删除账号", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                toolBar.Enabled = false;
                foreach (ListViewItem item in lvAccount.SelectedItems)
                {
                    account tag = (account)item.Tag;
                    try
                    {
                        string filePath = AccPath() + @"\" + tag.savefn;
                        if (File.Exists(filePath))
                        {
                            File.Delete(filePath);
                            lvAccount.Items.Remove(item);
                        }
                    }
                    catch
                    {
                    }
                }
                toolBar.Enabled = true;
            }
        }

        /// <summary>
        /// Clears the memo cell of every selected row and calls IniFile.Write on the account file's
        /// memo section with a null key and value, the same call save() makes on AssAccount before
        /// rewriting its entries.
        /// </summary>
        private void menuItemDelMemo_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lvAccount.SelectedItems)
            {
                item.SubItems[10].Text = "";
                account tag = (account)item.Tag;
                IniFile ini = new IniFile(this.AccPath() + @"\" + tag.savefn);
                ini.Write("memo", null,null);
            }
        }

        /// <summary>
        /// Walks the selection from the bottom so a lower row moves first and does not land on a
        /// row still waiting to move. For example, rows 2 and 3 in a list of five become 3 and 4.
        /// Once the last selected row is already at the bottom, nothing moves.
        /// </summary>
        private void menuItemDown_Click(object sender, EventArgs e)
        {
            for (int i = this.lvAccount.SelectedItems.Count; i > 0; i--)
            {
                if (this.lvAccount.SelectedItems[i - 1].Index != (this.lvAccount.Items.Count - 1))
                {
                    ListViewItem item = this.lvAccount.SelectedItems[i - 1];
                    int index = item.Index;
                    this.lvAccount.Items.Remove(item);
                    this.lvAccount.Items.Insert(index + 1, item);
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// For each selected row, starts the helper if the row has no status, stops at a row still
        /// marked 启动中, and otherwise toggles the helper's view. Util.delay(10) sits between
        /// launches.
        /// </summary>
        private void menuItemLogin_Click(object sender, EventArgs e)
        {
            toolBar.Enabled = false;
            foreach (ListViewItem item in lvAccount.SelectedItems)
            {
                string runStatus = item.SubItems[1].Text;
                if (runStatus == "")
                {
                    item.SubItems[1].Text = "启动中";
                    account tag = (account)item.Tag;
                    RunMainExe(tag);
                    Util.delay(10);
                }
                else  if (runStatus == "启动中")
                {
                    break;
                }
                else
                {
                    account tag = (account)item.Tag;
                    if (tag.handle != 0L)
                    {
                        SendCmd("switchView", tag.handle);
                    }
                }
            }
            toolBar.Enabled = true;
        }

        /// <summary>
        /// Moves the i-th selected row to position i, so the selection collects at the top in its
        /// existing order. For example, rows 3 and 5 become rows 0 and 1. It returns as soon as it
        /// meets a selected row already at index 0.
        /// </summary>
        private void menuItemTop_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.lvAccount.SelectedItems.Count; i++)
            {
                if (this.lvAccount.SelectedItems[i].Index != 0)
                {
                    ListViewItem item = this.lvAccount.SelectedItems[i];
                    this.lvAccount.Items.Remove(item);
                    this.lvAccount.Items.Insert(i, item);
                }
                else
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Shifts each selected row up by one, top first, and stops once a selected row is already
        /// at index 0.
        /// </summary>
        private void menuItemUp_Click(object sender, EventArgs e)
        {
            for (int i = 0; i < this.lvAccount.SelectedItems.Count; i++)
            {
                if (this.lvAccount.SelectedItems[i].Index != 0)
                {
                    ListViewItem item = this.lvAccount.SelectedItems[i];
                    int index = item.Index;
                    this.lvAccount.Items.Remove(item);
                    this.lvAccount.Items.Insert(index - 1, item);
                }
                else
                {
                    return;
                }
            }
        }

        private void mnuNotifyExit_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Brings the form back at its remembered position and pauses edge hiding until the cursor
        /// visits the form. A position outside the working area falls back to 0 on that axis.
        /// </summary>
        private void mnuNotifyShow_Click(object sender, EventArgs e)
        {
            pause = true;
            this.Location = this.location;
            if (WindowState == FormWindowState.Minimized)
            {
                Show();
                WindowState = FormWindowState.Normal;
            }
            Activate();
            int screenW = Screen.PrimaryScreen.WorkingArea.Width;
            int screenH = Screen.PrimaryScreen.WorkingArea.Height;
            if (this.Left >= screenW) this.Left = 0;
            if (this.Top >= screenH) this.Top = 0;
        }

        /// <summary>
        /// Gets the window under the screen point and follows GetParent until it returns zero, so
        /// the result is the outermost ancestor. It returns IntPtr.Zero when no window is found at
        /// the point.
        /// </summary>
        public IntPtr MouseNowPosition(int x, int y)
        {
            IntPtr childHwnd = (IntPtr)WindowFromPoint(x, y);
            this.CurrentHandle = childHwnd;
            while (childHwnd != IntPtr.Zero)
            {
                this.CurrentHandle = childHwnd;
                childHwnd = GetParent(this.CurrentHandle);
            }
            return this.CurrentHandle;
        }

        private void notifyIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            mnuNotifyShow_Click(this, null);
        }

        /// <summary>
        /// The boss key hides or shows the tray icon, and the form follows the icon's new
        /// visibility unless the form is minimized.
        /// </summary>
        public void OnHotkey(int HotkeyID)
        {
            if (HotkeyID == this.BossKey)
            {
                this.notifyIcon.Visible = !this.notifyIcon.Visible;
                if (this.WindowState != FormWindowState.Minimized)
                {
                    this.Visible = this.notifyIcon.Visible;
                }
            }
        }

        /// <summary>
        /// Starts a helper with no arguments, which is the plain launch behind the toolbar's "new"
        /// command.
        /// </summary>
        private void RunMainExe()
        {
            using (Process process = new Process())
            {
                process.StartInfo.FileName = exeFile;
                process.Start();
            }
        }

        /// <summary>
        /// Arguments are the account file name, 1 or 0 for MenuItem_HideWin, and the binding index,
        /// separated by spaces; for example, "abc_12.stc 1 1".
        /// </summary>
        private void RunMainExe(account account)
        {
            using (Process process = new Process())
            {
                process.StartInfo.FileName = exeFile;
                process.StartInfo.Arguments = account.savefn + " " + (MenuItem_HideWin.Checked?"1":"0") + " " + this.tbBind.SelectedIndex.ToString();
                process.Start();
            }
        }

        /// <summary>
        /// Writes window geometry, options, boss keys and the account list to option.ini; any error
        /// ends the save silently.
        /// </summary>
        private void save()
        {
            try
            {
                IniFile ini = new IniFile(Application.StartupPath + @"\option.ini");
                // Geometry is stored only for a normal window, because a minimized window reports
                // placeholder coordinates far off-screen.
                if (this.WindowState == FormWindowState.Normal)
                {
                    ini.Write("AssWin", "left", Convert.ToString(this.Left));
                    ini.Write("AssWin", "top", Convert.ToString(this.Top));
                    ini.Write("AssWin", "width", Convert.ToString(this.Width));
                    ini.Write("AssWin", "height", Convert.ToString(this.Height));
                }
                ini.Write("AssSet", "hideWin", Convert.ToString(this.MenuItem_HideWin.Checked));
                ini.Write("AssSet", "hide", Convert.ToString(this.MenuItem_Hide.Checked));
                ini.Write("AssSet", "showStatus", Convert.ToString(this.MenuItem_ColStatus.Checked));
                ini.Write("AssSet", "showAct", Convert.ToString(this.MenuItem_ColAct.Checked));
                ini.Write("AssSet", "showLv", Convert.ToString(this.MenuItem_ColLv.Checked));
                ini.Write("AssSet", "showGold", Convert.ToString(this.MenuItem_ColGold.Checked));
                ini.Write("AssSet", "showDiamond", Convert.ToString(this.MenuItem_ColDiamond.Checked));
                ini.Write("AssSet", "showGift", Convert.ToString(this.MenuItem_ColGift.Checked));
                ini.Write("AssSet", "showAbility", Convert.ToString(this.MenuItem_ColAbility.Checked));
                ini.Write("AssSet", "showServer", Convert.ToString(this.MenuItem_ColServer.Checked));
                ini.Write("AssSet", "showMemo", Convert.ToString(this.MenuItem_ColMemo.Checked));
                ini.Write("AssSet", "showVIP", Convert.ToString(this.MenuItem_ColVIP.Checked));
                ini.Write("AssSet", "bossKey1", Convert.ToString(this.fmHotKey.cbKey1.SelectedIndex));
                ini.Write("AssSet", "bossKey2", Convert.ToString(this.fmHotKey.cbKey2.SelectedIndex));
                ini.Write("AssSet", "MenuItem_Top", Convert.ToString(this.MenuItem_Top.Checked));
                ini.Write("AssSet", "bind", Convert.ToString(this.tbBind.SelectedIndex));
                // load() reads only indices below accCount, so this count and the entries below
                // must be written together.
                ini.Write("AssSet", "accCount", Convert.ToString(this.lvAccount.Items.Count));
                ini.Write("AssAccount", null, null);
                for (int i = 0; i < lvAccount.Items.Count; i++)
                {
                    account account = (account)lvAccount.Items[i].Tag;
                    // Stores each row's file name and current check state in list order, which is
                    // the order tbRefresh_Click keeps for known accounts.
                    ini.Write("AssAccount", Convert.ToString(i), account.savefn + "|" + this.lvAccount.Items[i].Checked);
                }
                ini.Write("AssSet", "MenuItem_Pi", Convert.ToString(this.MenuItem_Pi.Checked));
            }
            catch
            {
            }
        }

        /// <summary>
        /// Maps command names to message codes and posts them to a helper's window without waiting;
        /// unknown names are ignored. Any result arrives later as a WM_COPYDATA report.
        /// </summary>
        private void SendCmd(string cmd, long handle)
        {
            switch (cmd)
            {
                case "hide":
                    PostMessage((IntPtr)handle, WM_USER + 0x51, 0, 0);
                    return;

                case "show":
                    PostMessage((IntPtr)handle, WM_USER + 0x52, 0, 0);
                    return;

                case "switchView":
                    PostMessage((IntPtr)handle, WM_USER + 0x53, 0, 0);
                    return;

                case "report":
                    PostMessage((IntPtr)handle, WM_USER + 0x54, 0, 0);
                    return;

                case "exit":
                    PostMessage((IntPtr)handle, WM_USER + 0x55, 0, 0);
                    return;
            }
        }

        /// <summary>
        /// Posts exit to every checked account whose helper handle is known. DoEvents between posts
        /// lets incoming reports update the rows as it goes.
        /// </summary>
        private void tbBatchClose_Click(object sender, EventArgs e)
        {
            toolBar.Enabled = false;
            if (this.lvAccount.CheckedItems.Count == 0)
            {
                MessageBox.Show("请先勾选需要关闭的账号。", null,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                foreach (ListViewItem item in this.lvAccount.CheckedItems)
                {
                    account tag = (account)item.Tag;
                    if (tag.handle != 0L)
                    {
                        this.SendCmd("exit", tag.handle);
                        Application.DoEvents();
                    }
                }
            }
            toolBar.Enabled = true;
        }

        /// <summary>
        /// First checks whether any row is checked, then asks for confirmation. It then deletes
        /// each checked account's file and removes its row only when the file existed.
        /// </summary>
        private void tbBatchDel_Click(object sender, EventArgs e)
        {
            toolBar.Enabled = false;
            bool anyChecked = false;
            foreach (ListViewItem it in lvAccount.Items)
            {
                if (it.Checked)
                {
                    anyChecked = true;
                    break;
                }
            }
            if(!anyChecked)
            {
                MessageBox.Show("请先勾选需要删除的账号。", null,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else  if (DialogResult.OK == MessageBox.Show("你将删除勾选的账号的所有红袖设置。\r\n\r\n确认继续吗？", "删除账号", MessageBoxButtons.OKCancel, MessageBoxIcon.Question))
            {
                foreach (ListViewItem item in lvAccount.Items)
                {
                    if (item.Checked)
                    {
                        account tag = (account)item.Tag;
                        try
                        {
                            string filePath = AccPath() + @"\" + tag.savefn;
                            if (File.Exists(filePath))
                            {
                                File.Delete(filePath);
                                lvAccount.Items.Remove(item);
                            }
                        }
                        catch
                        {
                        }
                    }
                }
            }
            toolBar.Enabled = true;
        }

        /// <summary>
        /// Whole seconds since the Unix epoch in UTC; Convert.ToInt64 rounds the fractional seconds
        /// to the nearest value.
        /// </summary>
        private long unixTime()
        {
            DateTime Jan1_1970 = new DateTime(1970, 01, 01);
            TimeSpan span = System.DateTime.Now.ToUniversalTime() - Jan1_1970;
            return Convert.ToInt64(span.TotalSeconds);
        }

        /// <summary>
        /// Starts checked, idle accounts one at a time. After each launch it waits until that
        /// helper reports run or zanting, or until 20 seconds have passed, then moves to the next
        /// account.
        /// </summary>
        private void tbBatchLogin_Click(object sender, EventArgs e)
        {
            this.toolBar.Enabled = false;
            if (this.lvAccount.CheckedItems.Count == 0)
            {
                MessageBox.Show("请先勾选需要登录的账号。", null,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                foreach (ListViewItem item in this.lvAccount.CheckedItems)
                {
                    if (item.SubItems[1].Text == "")
                    {
                        item.SubItems[1].Text = "启动中";
                        Application.DoEvents();
                        account tag = (account)item.Tag;
                        // Records which file the wait is for, so DefWndProc only releases it for
                        // this account's report.
                        dangqian = tag.savefn;
                        this.RunMainExe(tag);
                        loginOK = false;
                        jishi = unixTime();
                        // Pumps messages every 10 ms so DefWndProc can run and set loginOK while
                        // this handler still holds the UI thread.
                        while (loginOK == false)
                        {
                            if (unixTime() - jishi >= 20)
                            {
                                loginOK = true;
                                break;
                            }
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(10);
                        }
                        // Stops launching further accounts once the form has closed during the
                        // wait.
                        if (Util.exited) break;
                    }
                }
            }
            toolBar.Enabled = true;
        }

        private void tbNew_Click(object sender, EventArgs e)
        {
            this.RunMainExe();
        }

        /// <summary>
        /// Returns the account folder under the start-up path, creating it the first time it is
        /// needed.
        /// </summary>
        private string AccPath()
        {
            string path = Application.StartupPath + @"\account";
            if (!Directory.Exists(path))
                Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// Rebuilds every row from the .stc files on disk. Accounts already listed keep their order
        /// and check state, and new files follow sorted by server label. It then asks every desktop
        /// window for a report, because status, handles and runList are repopulated only by the
        /// replies.
        /// </summary>
        private void tbRefresh_Click(object sender, EventArgs e)
        {
            this.toolBar.Enabled = false;
            List<account> accFiles = new List<account>();
            // Snapshots each current row's account together with its present check state before
            // the list is cleared.
            foreach (ListViewItem current in this.lvAccount.Items)
            {
                account tag = (account)current.Tag;
                tag.check = current.Checked;
                accFiles.Add(tag);
            }
            List<account> serverlist = new List<account>();
            DirectoryInfo dir = new DirectoryInfo(this.AccPath());
            foreach (FileInfo file in dir.GetFiles("*.stc"))
            {
                string filename = file.Name;
                // Strips the four-character extension. A name counts as an account only when an
                // underscore appears after the first character; for example, "abc_12.stc"
                // qualifies and "_12.stc" does not.
                filename = filename.Substring(0, filename.Length - 4);
                int pos = filename.LastIndexOf('_');
                if (pos > 0)
                {
                    string sname = new IniFile(this.AccPath() + @"\" + file.Name).Read("login", "sname", "");
                    string oname = new IniFile(this.AccPath() + @"\" + file.Name).Read("login", "oname", "");
                    // Prefixes the server label with the oname value and a dash unless the label
                    // already contains it; for example, oname "A" and sname "S12" give "A-S12".
                    if (!sname.Contains(oname))
                    {
                        sname = oname + "-" + new IniFile(this.AccPath() + @"\" + file.Name).Read("login", "sname", "");
                    }
                    account account = new account();
                    account.savefn = file.Name;
                    account.playerName = new IniFile(this.AccPath() + @"\" + file.Name).Read("login", "name", "");
                    account.server = sname;
                    account.serverCN = account.server;
                    account.memo = new IniFile(this.AccPath() + @"\" + file.Name).Read("memo", "memo", "");
                    serverlist.Add(account);
                }
            }
            // Sorting uses the default culture-aware string comparison of the server label.
            serverlist.Sort((a1, a2) => Comparer<string>.Default.Compare(a1.serverCN, a2.serverCN));
            lvAccount.Items.Clear();
            foreach (account acc in accFiles)
            {
                // Each known account is taken out of the scanned list once it is placed, so the
                // loop below adds only files that were not listed before.
                int index = serverlist.FindIndex(delegate(account ac) { return ac.savefn == acc.savefn; });
                if (index >= 0)
                {
                    account account = serverlist[index];
                    ListViewItem item = new ListViewItem(account.playerName);
                    // Eight blank sub-items hold the status and the seven stat cells (indices
                    // 1-8), followed by server, memo and the hidden file-name key at index 11.
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                    item.SubItems.Add("");
                    item.SubItems.Add(account.serverCN);
                    item.SubItems.Add(account.memo);
                    item.SubItems.Add(account.savefn);
                    item.Tag = account;
                    item.Checked = acc.check;
                    lvAccount.Items.Add(item);
                    serverlist.RemoveAt(index);
                    Application.DoEvents();
                }
            }
            // New accounts are added unchecked, after all previously known ones.
            foreach (account account in serverlist)
            {
                ListViewItem item = new ListViewItem(account.playerName);
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add("");
                item.SubItems.Add(account.serverCN);
                item.SubItems.Add(account.memo);
                item.SubItems.Add(account.savefn);
                item.Tag = account;
                lvAccount.Items.Add(item);
                Application.DoEvents();
            }
            // Accounts rebuilt from files carry no helper handle, so commands to helpers wait
            // until reports fill the handles in again.
            this.runList.Clear();
            List<FindWindows.WindowInfo> windows = FindWindows.GetAllDesktopWindows();
            foreach (FindWindows.WindowInfo windowInfo in windows)
            {
		        IntPtr windowHandle = windowInfo.hWnd;
                if (windowHandle.ToInt64() != 0L) {
                    // The report request goes to every top-level window; only helpers are expected
                    // to answer with WM_COPYDATA.
                    this.SendCmd("report", windowHandle.ToInt64());
                    Application.DoEvents();
		        }
	        }
            this.count();
            this.updateMenu();
            toolBar.Enabled = true;
        }

        private void tbSelectAll_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lvAccount.Items)
            {
                item.Checked = true;
            }
        }

        private void tbSelectRev_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem item in this.lvAccount.Items)
            {
                item.Checked = !item.Checked;
            }
        }

        /// <summary>
        /// Ten-minute trim; failures are ignored so the timer keeps running.
        /// </summary>
        private void timerMemory_Tick(object sender, EventArgs e)
        {
            try
            {
                cleanMemory();
            }
            catch
            {
            }
        }

        private void toolBar_MouseMove(object sender, MouseEventArgs e)
        {
            toolBar.Focus();
        }

        /// <summary>
        /// Walks backwards so removing an item does not shift the next one to be checked; only the
        /// account entries added by updateMenu carry a Tag.
        /// </summary>
        private void clearMenu()
        {
            for (int i = this.popMnuNotify.Items.Count - 1; i >= 0; i--)
            {
                if (this.popMnuNotify.Items[i].Tag != null)
                {
                    this.popMnuNotify.Items.RemoveAt(i);
                }
            }
        }

        /// <summary>
        /// Rebuilds the tray entries from runList, each labelled like "Name[Server] 挂机中". The
        /// second separator is shown only when at least one entry exists.
        /// </summary>
        private void updateMenu()
        {
            popMenu_Notify_SP2.Visible = false;
            clearMenu();
            foreach (account account in runList)
            {
                if (!popMenu_Notify_SP2.Visible)
                {
                    popMenu_Notify_SP2.Visible = true;
                }
                ToolStripMenuItem item = new ToolStripMenuItem(string.Format("{0}[{1}] {2}", account.playerName, account.serverCN, account.status));
                item.Tag = account;
                item.Click += new EventHandler(this.MenuItem_Account_Click);
                // Index 3 sits after the two show items and the first separator. Each insert
                // pushes earlier entries down, so the menu lists runList in reverse order.
                this.popMnuNotify.Items.Insert(3, item);
            }
        }

        /// <summary>
        /// Asks the account's helper to show itself, provided a report has supplied its window
        /// handle.
        /// </summary>
        private void MenuItem_Account_Click(object sender, EventArgs e)
        {
            account tag = (account)((ToolStripMenuItem)sender).Tag;
            if (tag.handle != 0L)
            {
                SendCmd("show", tag.handle);
            }
        }

        /// <summary>
        /// Records the visible position whenever a message's WParam equals SC_MINIMIZE, which
        /// happens before the minimize moves the window, so mnuNotifyShow_Click can put it back.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            if (m.WParam.ToInt64() == SC_MINIMIZE) {
                this.location = this.Location; 
		    }
            base.WndProc(ref m);
        }

        /// <summary>
        /// Native layout of the data WM_COPYDATA carries. lpData is read as a null-terminated ANSI
        /// string, and neither dwData nor cbData is checked by DefWndProc.
        /// </summary>
        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;     //lpData 指向数据的大小
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;  //指向即将发送的数据
        }

        /// <summary>
        /// A value type: every read from item.Tag or runList is a copy, so changes must be stored
        /// back, and List.Remove matches entries by comparing all fields.
        /// </summary>
        public struct account
        {
            public string savefn;
            public string playerName;
            public string server;
            public string serverCN;
            /// <summary>
            /// Helper window handle from the latest report; zero means none has been received, and
            /// every command path checks for that.
            /// </summary>
            public long handle;
            public string status;
            /// <summary>
            /// Check state carried through tbRefresh_Click, whose snapshot loop refreshes it from
            /// each row before rows are rebuilt.
            /// </summary>
            public bool check;
            public string memo;
        }

        /// <summary>
        /// Used by MouseNowPosition to climb from the window under the cursor to its outermost
        /// ancestor.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, ExactSpelling = true)]
        public static extern IntPtr GetParent(IntPtr hWnd);

        /// <summary>
        /// Called with index 0 to get the primary screen width for right-edge docking.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern int GetSystemMetrics(int mVal);

        /// <summary>
        /// Queues the message and returns at once, so none of the command handlers block on a
        /// helper.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool PostMessage(IntPtr hwnd, int msg, uint wParam, uint lParam);
        
        [DllImport("user32.dll")]
        public static extern int WindowFromPoint(int xPoint, int yPoint);

        /// <summary>
        /// VIP goes after the checked Status, Act and Lv columns, with width 60 when shown.
        /// </summary>
        private void MenuItem_ColVIP_CheckedChanged(object sender, EventArgs e)
        {
            if (this.MenuItem_ColVIP.Checked)
            {
                this.colVip.Width = 60;
                int displayIndex = this.colName.DisplayIndex;
                if (this.MenuItem_ColStatus.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColAct.Checked)
                {
                    displayIndex++;
                }
                if (this.MenuItem_ColLv.Checked)
                {
                    displayIndex++;
                }
                this.colVip.DisplayIndex = displayIndex;
            }
            else
            {
                this.colVip.Width = 0;
                this.colVip.DisplayIndex = 0;
            }
            this.lvAccount.Refresh();
        }

        private void MenuItem_ColAP_Click(object sender, EventArgs e)
        {
        }

        private void MenuItem_ColGift_Click(object sender, EventArgs e)
        {
        }

        private void MenuItem_ColShengWang_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// CheckOnClick has already flipped the check before Click fires, so the form simply copies
        /// the new state.
        /// </summary>
        private void MenuItem_Top_Click(object sender, EventArgs e)
        {
            this.TopMost = this.MenuItem_Top.Checked;
        }

        /// <summary>
        /// Fallback for a window that has ended up out of view: it forces the form to 0,0 in the
        /// normal state, regardless of the remembered location.
        /// </summary>
        private void mnuNotifyShow2_Click(object sender, EventArgs e)
        {
            pause = true;
            this.Location = new Point(0, 0);
            this.Show();
            this.WindowState = FormWindowState.Normal;
            Activate();
            int screenW = Screen.PrimaryScreen.WorkingArea.Width;
            int screenH = Screen.PrimaryScreen.WorkingArea.Height;
            if (this.Left >= screenW) this.Left = 0;
            if (this.Top >= screenH) this.Top = 0;
        }

        /// <summary>
        /// Posts the command code at offset 0x56 to the helper of the single selected row, provided
        /// that row has a status and a known handle.
        /// </summary>
        private void menuItemZaiRu_Click(object sender, EventArgs e)
        {
            toolBar.Enabled = false;
            if (this.lvAccount.SelectedItems.Count == 1)
            {
                foreach (ListViewItem item in this.lvAccount.SelectedItems)
                {
                    if (item.SubItems[1].Text != "")
                    {
                        account account = (account)item.Tag;
                        if (account.handle != 0L)
                        {
                            PostMessage((IntPtr)account.handle, WM_USER + 0x56, 0, 0);
                        }
                    }
                }
            }
            toolBar.Enabled = true;
        }

        /// <summary>
        /// With automatic batch login enabled, waits about three seconds while pumping messages,
        /// then runs the batch login. The refresh from fmAssistant_Load posts its report requests
        /// before this, so running helpers have a chance to reply first.
        /// </summary>
        private void fmAssistant_Shown(object sender, EventArgs e)
        {
            if (MenuItem_Pi.Checked)
            {
                long start = time();
                while (true)
                {
                    // Both readings are rounded to whole seconds, so a difference of 3 means an
                    // actual wait of between two and four seconds.
                    if (time() - start >= 3) break;
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                tbBatchLogin_Click(this, null);
            }
        }

        /// <summary>
        /// Same whole-second Unix time as unixTime, used for the start-up delay.
        /// </summary>
        private long time()
        {
            DateTime Jan1_1970 = new DateTime(1970, 01, 01);
            TimeSpan span = System.DateTime.Now.ToUniversalTime() - Jan1_1970;
            return Convert.ToInt64(span.TotalSeconds);
        }

        /// <summary>
        /// Posts the code at offset 0x4E to checked rows that are 挂机中 or 暂停中 and have a known
        /// handle; idle or starting rows are skipped.
        /// </summary>
        private void tbBatchPlay_Click(object sender, EventArgs e)
        {
            toolBar.Enabled = false;
            if (this.lvAccount.CheckedItems.Count == 0)
            {
                MessageBox.Show("请先勾选需要一键挂机的账号。", null,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                foreach (ListViewItem item in this.lvAccount.CheckedItems)
                {
                    string runStatus = item.SubItems[1].Text;
                    if (runStatus == "挂机中" || runStatus == "暂停中")
                    {
                        account tag = (account)item.Tag;
                        if (tag.handle != 0L)
                        {
                            PostMessage((IntPtr)tag.handle, WM_USER + 0x4E, 0, 0);
                        }
                    }
                }
            }
            toolBar.Enabled = true;
        }

        /// <summary>
        /// Same filter as the batch play command, posting the code at offset 0x4F instead.
        /// </summary>
        private void tbBatchStop_Click(object sender, EventArgs e)
        {
            toolBar.Enabled = false;
            if (this.lvAccount.CheckedItems.Count == 0)
            {
                MessageBox.Show("请先勾选需要全部停止的账号。", null,MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            else
            {
                foreach (ListViewItem item in this.lvAccount.CheckedItems)
                {
                    string runStatus = item.SubItems[1].Text;
                    if (runStatus == "挂机中" || runStatus == "暂停中")
                    {
                        account tag = (account)item.Tag;
                        if (tag.handle != 0L)
                        {
                            PostMessage((IntPtr)tag.handle, WM_USER + 0x4F, 0, 0);
                        }
                    }
                }
            }
            toolBar.Enabled = true;
        }

        /// <summary>
        /// Selected-row version of the batch play command: rows with no status, or any status other
        /// than 挂机中 or 暂停中, get nothing.
        /// </summary>
        private void menuItemPlay_Click(object sender, EventArgs e)
        {
            toolBar.Enabled = false;
            foreach (ListViewItem item in this.lvAccount.SelectedItems)
            {
                string runStatus = item.SubItems[1].Text;
                if (runStatus == "")
                {
                }
                else  if (runStatus == "挂机中" || runStatus == "暂停中")
                {
                    account tag = (account)item.Tag;
                    if (tag.handle != 0L)
                    {
                        PostMessage((IntPtr)tag.handle, WM_USER + 0x4E, 0, 0);
                    }
                }
            }
            toolBar.Enabled = true;
        }

        /// <summary>
        /// Selected-row version of the batch stop command, with the same status and handle filter.
        /// </summary>
        private void menuItemStop_Click(object sender, EventArgs e)
        {
            toolBar.Enabled = false;
            foreach (ListViewItem item in this.lvAccount.SelectedItems)
            {
                string runStatus = item.SubItems[1].Text;
                if (runStatus == "")
                {
                }
                else  if (runStatus == "挂机中" || runStatus == "暂停中")
                {
                    account tag = (account)item.Tag;
                    if (tag.handle != 0L)
                    {
                        PostMessage((IntPtr)tag.handle, WM_USER + 0x4F, 0, 0);
                    }
                }
            }
            toolBar.Enabled = true;
        }
    }
}
