/*
 * Checks how the assistant starts, commands and tracks helper processes running beside this
 * assembly. Tests log accounts in through menus and the toolbar, then inspect the list rows, the
 * tray menu, the command lines from Harness.Helpers and the helper windows that xdotool finds.
 * Report feeds status messages straight into the form, so a test can step through each state
 * without a helper. Without option.ini, the two accounts in Two appear as row 0 for a_1.stc and
 * row 1 for b_1.stc.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;
using static assistant.Tests.Harness;

namespace assistant.Tests
{
    /// <summary>
    /// Jobs that start and command helpers: the real ssqj.exe stand-in runs beside this assembly.
    /// </summary>
    public class HelperTests
    {
        /// <summary>
        /// The first account carries a role section with figures, and the second has login details
        /// only.
        /// </summary>
        private static readonly string[] Two = {
            "a_1.stc", Account("甲", "S1", "A", "[role]\nact=5\nlv=60\nvip=3\ndiamond=123456\ncoin=9999\ngrain=20000\npower=88888\n"),
            "b_1.stc", Account("乙", "S2", "A") };

        private static void Report(fmAssistant form, string data)
        {
            // The report text goes into lpData of a WM_COPYDATA structure (message 0x4A), and its
            // pointer travels as lParam.
            fmAssistant.COPYDATASTRUCT cds = new fmAssistant.COPYDATASTRUCT();
            cds.lpData = data;
            IntPtr pointer = Marshal.AllocHGlobal(Marshal.SizeOf(cds));
            Marshal.StructureToPtr(cds, pointer, false);
            // DefWndProc is invoked directly by reflection, so the form handles the message before
            // Report returns. The asserts after each call therefore need no pumping.
            Call(form, "DefWndProc", Message.Create(form.Handle, 0x4A, IntPtr.Zero, pointer));
            // DestroyStructure frees the string marshalled into the block before FreeHGlobal frees
            // the block itself. In the other order, that string would become unreachable.
            Marshal.DestroyStructure(pointer, typeof(fmAssistant.COPYDATASTRUCT));
            Marshal.FreeHGlobal(pointer);
        }

        private static string[] Statuses(fmAssistant form)
        {
            return List(form).Items.Cast<ListViewItem>().Select(x => x.SubItems[1].Text).ToArray();
        }

        private static string[] TrayEntries(fmAssistant form)
        {
            // Items without a Tag are skipped. The tests expect one tagged entry per running or
            // paused helper, written as name[oname-sname] status.
            return Get<ContextMenuStrip>(form, "popMnuNotify").Items.Cast<ToolStripItem>().Where(x => x.Tag != null).Select(x => x.Text).ToArray();
        }

        private static void LogIn(fmAssistant form, params int[] rows)
        {
            // Rows not listed are unchecked, so only the given rows are logged in.
            foreach (ListViewItem item in List(form).Items) item.Checked = rows.Contains(item.Index);
            Click(form, "tbBatchLogin");
            WaitFor(() => rows.All(row => Cell(form, row, 1) == "挂机中"), "the helpers to run");
        }

        [Fact]
        public void ReportsSetTheRowTheTrayAndTheCount()
        {
            fmAssistant form = Start(null, Two);
            try
            {
                // The fields that follow the status: 4242 becomes the account handle, and 123456,
                // 9999, 20000 and 88888 are figures shown in the row.
                string figures = "|4242|5|60|3|0|0|123456|9999|0|0|0|20000|88888|0";
                Report(form, "a_1.stc|login" + figures);
                Assert.Equal("登录中", Cell(form, 0, 1));
                Assert.Equal(Color.Yellow, List(form).Items[0].BackColor);
                Assert.Equal("多开助理 1个红袖辅助运行中", Get<NotifyIcon>(form, "notifyIcon").Text);
                Assert.Equal("运行中/总数： 1/2", Get<ToolStripStatusLabel>(form, "lbCount").Text);
                Report(form, "a_1.stc|run" + figures);
                // Amounts from ten thousand up are shown in 万 with two decimals: 123456 gives
                // 12.35万, 20000 gives 2.00万 and 88888 gives 8.89万, while 9999 stays as it is.
                Assert.Equal(new[] { "挂机中", "5", "60", "3", "12.35万", "9999", "2.00万", "8.89万" },
                    Enumerable.Range(1, 8).Select(column => Cell(form, 0, column)));
                Assert.Equal(new[] { "甲[A-S1] 挂机中" }, TrayEntries(form));
                Report(form, "b_1.stc|zanting" + figures);
                Assert.Equal(Color.Red, List(form).Items[1].BackColor);
                Assert.Equal(new[] { "甲[A-S1] 挂机中", "乙[A-S2] 暂停中" }, TrayEntries(form));
                // A down report with an extra trailing field leaves the running status alone. The
                // same report without that field, further below, marks the row as 异常.
                Report(form, "a_1.stc|down" + figures + "|17th");
                Assert.Equal("挂机中", Cell(form, 0, 1));
                Report(form, "a_1.stc|exiting" + figures);
                Assert.Equal("关闭中", Cell(form, 0, 1));
                Report(form, "a_1.stc|unknow" + figures);
                Assert.Equal(new[] { "状态未知", "" }, new[] { Cell(form, 0, 1), Cell(form, 0, 5) });
                Report(form, "a_1.stc|down" + figures);
                Assert.Equal(new[] { "异常", "" }, new[] { Cell(form, 0, 1), Cell(form, 0, 5) });
                Assert.Equal(Color.Red, List(form).Items[0].BackColor);
                // exit clears the status and the colour and drops the tray entry, but the handle
                // from the first report stays on the account.
                Report(form, "a_1.stc|exit" + figures);
                Assert.Equal(new[] { "", "暂停中" }, Statuses(form));
                Assert.Equal(SystemColors.Window, List(form).Items[0].BackColor);
                Assert.Equal(new[] { "乙[A-S2] 暂停中" }, TrayEntries(form));
                Assert.Equal(4242L, ((fmAssistant.account)List(form).Items[0].Tag).handle);
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void NewStartsAHelperWithoutAccount()
        {
            fmAssistant form = Start(null);
            try
            {
                Click(form, "MenuItem_New");
                // The command line is exactly ssqj.exe, with no account file or other arguments.
                WaitFor(() => Helpers().Contains("ssqj.exe"), "the helper");
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void DoubleClickLogsInAndThenTogglesTheHelper()
        {
            fmAssistant form = Start(null, Two);
            try
            {
                Click(form, "MenuItem_HideWin");
                Select(form, 0);
                MouseEventArgs doubleClick = new MouseEventArgs(MouseButtons.Left, 2, 10, 10, 0);
                // OnMouseDoubleClick is protected, so it is raised by reflection with a left
                // double click.
                Call(List(form), "OnMouseDoubleClick", doubleClick);
                Assert.Equal("启动中", Cell(form, 0, 1));
                Click(form, "menuItemLogin");
                // Clicking login again while the helper is starting must not leave the toolbar
                // disabled.
                Assert.True(Get<ToolStrip>(form, "toolBar").Enabled);
                WaitFor(() => Cell(form, 0, 1) == "挂机中", "the login");
                Assert.Equal("12.35万", Cell(form, 0, 5));
                Assert.Equal(new[] { "ssqj.exe a_1.stc 0 1" }, Helpers());
                Assert.True(HelperShown("a_1.stc"));
                // On a running row, the same double click hides the helper's window, and
                // menuItemLogin then shows it again.
                Call(List(form), "OnMouseDoubleClick", doubleClick);
                WaitFor(() => !HelperShown("a_1.stc"), "the helper to hide");
                Click(form, "menuItemLogin");
                WaitFor(() => HelperShown("a_1.stc"), "the helper to show");
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void BatchLoginStartsCheckedAccountsOneAfterTheOther()
        {
            fmAssistant form = Start(null, Two);
            try
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    Click(form, "MenuItem_BatchLogin");
                    // The disabled toolbar is what makes this click get the busy message instead
                    // of the first one.
                    Get<ToolStrip>(form, "toolBar").Enabled = false;
                    Click(form, "MenuItem_BatchLogin");
                    Get<ToolStrip>(form, "toolBar").Enabled = true;
                    Assert.Equal(new[] { "请先勾选需要登录的账号。", "忙碌中，请稍候操作..." }, dialogs.Messages);
                }
                Click(form, "MenuItem_SelectAll");
                Click(form, "MenuItem_BatchLogin");
                // Checked without WaitFor, because the click returns only after both helpers are
                // running.
                Assert.Equal(new[] { "挂机中", "挂机中" }, Statuses(form));
                Assert.Equal(2, Helpers().Count);
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void BatchLoginAtStartWhenChosen()
        {
            // The saved options list only b_1.stc, checked. The test expects that row first and
            // running, while the other row stays idle.
            fmAssistant form = Start("[AssSet]\nMenuItem_Pi=True\naccCount=1\n[AssAccount]\n0=b_1.stc|True\n", Two);
            try
            {
                WaitFor(() => Cell(form, 0, 1) == "挂机中", "the batch login");
                Assert.Equal("", Cell(form, 1, 1));
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void CloseCheckedOrSelectedHelpers()
        {
            fmAssistant form = Start(null, Two);
            try
            {
                LogIn(form, 0, 1);
                // Row 1 keeps running but is unchecked, so batch close affects row 0 only.
                List(form).Items[1].Checked = false;
                Click(form, "MenuItem_BatchClose");
                WaitFor(() => Cell(form, 0, 1) == "" && Helpers().Count == 1, "the checked helper to exit");
                Assert.Equal("挂机中", Cell(form, 1, 1));
                Select(form, 1);
                Click(form, "menuItemClose");
                WaitFor(() => Cell(form, 1, 1) == "" && Helpers().Count == 0, "the selected helper to exit");
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void StopAndPlayRunningHelpers()
        {
            fmAssistant form = Start(null, Two);
            try
            {
                LogIn(form, 0);
                // Both rows are chosen, but only row 0 has a helper to stop and play.
                Click(form, "MenuItem_SelectAll");
                Click(form, "tbBatchStop");
                WaitFor(() => Cell(form, 0, 1) == "暂停中", "the stop");
                Click(form, "tbBatchPlay");
                WaitFor(() => Cell(form, 0, 1) == "挂机中", "the play");
                Select(form, 0, 1);
                Click(form, "menuItemStop");
                WaitFor(() => Cell(form, 0, 1) == "暂停中", "the stop");
                Click(form, "menuItemPlay");
                WaitFor(() => Cell(form, 0, 1) == "挂机中", "the play");
                // Row 1 never had a helper, and stop and play did not start one, so a single
                // helper is left.
                Assert.Equal("", Cell(form, 1, 1));
                Assert.Single(Helpers());
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void LoadTheGameInTheBrowser()
        {
            fmAssistant form = Start(null, Two);
            try
            {
                LogIn(form, 0);
                Select(form, 0);
                Click(form, "menuItemZaiRu");
                // getwindowname %@ prints the names of all matching windows, and the request must
                // show up in the helper's title.
                WaitFor(() => Run("xdotool", "search --name \"^ssqj a_1.stc\" getwindowname %@").Contains("已请求浏览器载入游戏"), "the helper to be asked");
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void CleanMemoryWritesAndRunsTheTool()
        {
            fmAssistant form = Start(null);
            try
            {
                // Removed first, so the byte comparison below proves this click wrote the file.
                File.Delete("/empty.exe");
                using (Dialogs dialogs = new Dialogs())
                {
                    Click(form, "MenuItem_Memory");
                    Assert.StartsWith("所有运行中的三十七计红袖已完成内存清理。", dialogs.Messages.Single());
                }
                // The written file must match the stub empty program byte for byte, found four
                // folders above the test output.
                Assert.Equal(File.ReadAllBytes(Dir + "/../../../../stubs/empty/empty"), File.ReadAllBytes("/empty.exe"));
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void TrayShowsTheWindowAndTheRunningHelpers()
        {
            fmAssistant form = Start(null, Two);
            try
            {
                LogIn(form, 0);
                Select(form, 0);
                // After login the helper window is shown, so this click hides it.
                Click(form, "menuItemLogin");
                WaitFor(() => !HelperShown("a_1.stc"), "the helper to hide");
                ToolStripItem entry = Get<ContextMenuStrip>(form, "popMnuNotify").Items.Cast<ToolStripItem>().Single(x => x.Tag != null);
                Assert.Equal("甲[A-S1] 挂机中", entry.Text);
                entry.PerformClick();
                WaitFor(() => HelperShown("a_1.stc"), "the helper to show");
                form.Location = new Point(400, 300);
                form.Hide();
                Click(form, "mnuNotifyShow2");
                Assert.True(form.Visible);
                // Showing from the tray also moves the form to the top-left corner, wherever it
                // was when hidden.
                Assert.Equal(new Point(0, 0), form.Location);
            }
            finally
            {
                Stop(form);
            }
        }
    }
}
