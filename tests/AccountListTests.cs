/*
 * Exercises fmAssistant through its account list, menus and saved settings. Each test starts a
 * form from option.ini text plus pairs of account file name and contents, acts on it through menu
 * clicks and controls reached by name with Get, and stops it in a finally block. The tests share
 * the static Dir, AccountDir and OptionIni paths, the clipboard and the desktop, and the assembly
 * runs them one at a time.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static assistant.Tests.Harness;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace assistant.Tests
{
    public class AccountListTests
    {
        /// <summary>
        /// Five file name and contents pairs, a_1.stc to e_1.stc; Take(4) keeps the first two
        /// accounts and Take(6) the first three.
        /// </summary>
        private static readonly string[] Five = {
            "a_1.stc", Account("甲", "S1", "A"), "b_1.stc", Account("乙", "S2", "A"), "c_1.stc", Account("丙", "S3", "A"),
            "d_1.stc", Account("丁", "S4", "A"), "e_1.stc", Account("戊", "S5", "A") };

        [Fact]
        public void StartRestoresSettingsFromOptionIni()
        {
            // Only accounts a and b exist; the saved list puts b first unchecked and a second
            // checked, and bossKey1=1 with bossKey2=2 pick Ctrl+Shift and the key C.
            fmAssistant form = Start("[AssWin]\nleft=100\ntop=60\nwidth=700\nheight=400\n[AssSet]\nhideWin=False\nhide=False\n"
                + "showAct=False\nshowServer=True\nMenuItem_Top=False\nbossKey1=1\nbossKey2=2\nbind=0\naccCount=2\n"
                + "[AssAccount]\n0=b_1.stc|False\n1=a_1.stc|True\n", Five.Take(4).ToArray());
            try
            {
                Assert.Equal(new[] { 100, 60, 700, 400 }, new[] { form.Left, form.Top, form.Width, form.Height });
                Assert.False(Get<ToolStripMenuItem>(form, "MenuItem_HideWin").Checked);
                Assert.False(Get<Timer>(form, "JudgeWinMouPosition").Enabled);
                Assert.False(form.TopMost);
                // showAct=False leaves colAct at width 0, while showServer=True gives colServer
                // its width of 120.
                Assert.Equal(0, Get<ColumnHeader>(form, "colAct").Width);
                Assert.Equal(120, Get<ColumnHeader>(form, "colServer").Width);
                Assert.Equal(1, Get<fmHotKey>(form, "fmHotKey").cbKey1.SelectedIndex);
                Assert.Equal(2, Get<fmHotKey>(form, "fmHotKey").cbKey2.SelectedIndex);
                // A nonzero BossKey shows the restored combination was accepted by RegisterHotkey.
                Assert.NotEqual(0, form.BossKey);
                Assert.Equal(0, Get<ToolStripComboBox>(form, "tbBind").SelectedIndex);
                // Rows follow the saved AssAccount order, not the order of the file names.
                Assert.Equal(new[] { "乙", "甲" }, Names(form));
                Assert.Equal(new[] { false, true }, List(form).Items.Cast<ListViewItem>().Select(x => x.Checked));
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void StartWithoutTheHelperSaysSoAndExits()
        {
            // A copy of the program directory without the helper files, those starting with ssqj,
            // and without .ini files, so fmAssistant starts with no helper and no option.ini.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            foreach (string file in Directory.GetFiles(Dir).Where(f => !Path.GetFileName(f).StartsWith("ssqj") && !f.EndsWith(".ini")))
            {
                File.Copy(file, Path.Combine(dir, Path.GetFileName(file)));
            }
            // Visible window ids before the start; the first id that appears afterwards is taken
            // as the program's message box.
            string[] windows = Run("xdotool", "search --onlyvisible --name \"\"").Split('\n');
            string message = null;
            using (Process program = Process.Start("mono", dir + "/fmAssistant.exe"))
            {
                WaitFor(() => (message = Run("xdotool", "search --onlyvisible --name \"\"").Split('\n').Except(windows).FirstOrDefault()) != null, "the message");
                // After a second the program must still be running while the message is shown.
                Pump(1000);
                Assert.False(program.HasExited);
                // Return dismisses the message; the program must then exit within ten seconds and
                // must not have written option.ini.
                Run("xdotool", "windowfocus " + message + " key Return");
                Assert.True(program.WaitForExit(10000));
                Assert.False(File.Exists(dir + "/option.ini"));
            }
        }

        [Fact]
        public void RefreshReadsAccountFiles()
        {
            // Only c_1.stc is in the saved list; the other files are left for the refresh, and the
            // expected names show that _1.stc and plain.stc are not listed.
            fmAssistant form = Start("[AssSet]\naccCount=1\n[AssAccount]\n0=c_1.stc|True\n",
                "c_1.stc", Account("丙", "S1", "C"),
                "a_1.stc", Account("甲", "B-S2", "B", "[memo]\nmemo=大号\n"),
                "_1.stc", Account("无", "S1", "A"),
                "plain.stc", Account("无", "S1", "A"));
            try
            {
                // Written after the start, so only the refresh can add this account.
                File.WriteAllText(AccountDir + "/b_1.stc", Account("乙", "S9", "A"));
                // Row 1 is checked before the refresh and must still be checked after it, while
                // the newly found row comes in unchecked.
                List(form).Items[1].Checked = true;
                Click(form, "MenuItem_Refresh");
                Assert.Equal(new[] { "丙", "甲", "乙" }, Names(form));
                Assert.Equal(new[] { true, true, false }, List(form).Items.Cast<ListViewItem>().Select(x => x.Checked));
                // Column 9 expects the third Account argument joined to the server, giving C-S1,
                // but keeps B-S2 as it is; column 10 holds the memo and column 11 the file name.
                Assert.Equal("C-S1", Cell(form, 0, 9));
                Assert.Equal("B-S2", Cell(form, 1, 9));
                Assert.Equal("大号", Cell(form, 1, 10));
                Assert.Equal("a_1.stc", Cell(form, 1, 11));
                // No helper is running and three accounts are listed.
                Assert.Equal("运行中/总数： 0/3", Get<ToolStripStatusLabel>(form, "lbCount").Text);
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void DeleteRemovesCheckedOrSelectedAccountsAfterConfirmation()
        {
            // Three accounts, a, b and c.
            fmAssistant form = Start(null, Five.Take(6).ToArray());
            try
            {
                using (Dialogs dialogs = new Dialogs())
                {
                    // With nothing checked, batch delete only shows this prompt.
                    Click(form, "MenuItem_BatchDel");
                    Assert.Equal(new[] { "请先勾选需要删除的账号。" }, dialogs.Messages);
                }
                // Rows 0 and 2 are checked; confirming removes both rows and their files, leaving
                // only b_1.stc.
                List(form).Items[0].Checked = true;
                List(form).Items[2].Checked = true;
                using (new Dialogs(DialogResult.OK))
                {
                    Click(form, "tbBatchDel");
                }
                Assert.Equal(new[] { "乙" }, Names(form));
                Assert.Equal(new[] { "b_1.stc" }, Directory.GetFiles(AccountDir).Select(Path.GetFileName));
                // The Delete key acts on the selected row: Cancel keeps it, OK removes the row and
                // its file.
                Select(form, 0);
                using (new Dialogs(DialogResult.Cancel))
                {
                    Call(List(form), "OnKeyUp", new KeyEventArgs(Keys.Delete));
                }
                Assert.Single(Names(form));
                using (new Dialogs(DialogResult.OK))
                {
                    Call(List(form), "OnKeyUp", new KeyEventArgs(Keys.Delete));
                }
                Assert.Empty(Names(form));
                Assert.Empty(Directory.GetFiles(AccountDir));
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void CheckAllAndInvert()
        {
            fmAssistant form = Start(null, Five.Take(6).ToArray());
            try
            {
                Click(form, "MenuItem_SelectAll");
                Assert.All(List(form).Items.Cast<ListViewItem>(), x => Assert.True(x.Checked));
                // Invert flips each row, so the unchecked row 0 becomes checked and rows 1 and 2
                // become unchecked.
                List(form).Items[0].Checked = false;
                Click(form, "tbSelectRev");
                Assert.Equal(new[] { true, false, false }, List(form).Items.Cast<ListViewItem>().Select(x => x.Checked));
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void CopyRoleName()
        {
            fmAssistant form = Start(null, Five.Take(4).ToArray());
            try
            {
                // Row 1 holds the second account, whose role name must reach the clipboard.
                Select(form, 1);
                Click(form, "menuItemCopyName");
                Assert.Equal("乙", Clipboard.GetText());
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void MoveSelectedRows()
        {
            fmAssistant form = Start(null, Five);
            try
            {
                // Rows 2 and 3 move as a block and stay selected. Down puts them at 3 and 4, up
                // brings them back, top and bottom move them to either end, and a further down at
                // the end changes nothing.
                Select(form, 2, 3);
                Click(form, "menuItemDown");
                Assert.Equal(new[] { "甲", "乙", "戊", "丙", "丁" }, Names(form));
                Click(form, "menuItemUp");
                Assert.Equal(new[] { "甲", "乙", "丙", "丁", "戊" }, Names(form));
                Click(form, "menuItemTop");
                Assert.Equal(new[] { "丙", "丁", "甲", "乙", "戊" }, Names(form));
                Click(form, "menuItemBottom");
                Assert.Equal(new[] { "甲", "乙", "戊", "丙", "丁" }, Names(form));
                Click(form, "menuItemDown");
                Assert.Equal(new[] { "甲", "乙", "戊", "丙", "丁" }, Names(form));
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void AddAndDeleteMemo()
        {
            fmAssistant form = Start(null, Five.Take(4).ToArray());
            try
            {
                Select(form, 1);
                // The handler types the memo into the memo dialog's only text box and clicks its
                // only button.
                using (new Dialogs(handle: dialog =>
                {
                    dialog.Controls.OfType<TextBox>().Single().Text = "小号";
                    dialog.Controls.OfType<Button>().Single().PerformClick();
                }))
                {
                    Click(form, "menuItemAddMemo");
                }
                IniFile ini = new IniFile(AccountDir + "/b_1.stc");
                Assert.Equal("小号", Cell(form, 1, 10));
                Assert.Equal("小号", ini.Read("memo", "memo"));
                // Deleting the memo drops the whole [memo] section from the account file, while
                // [login] is kept.
                Click(form, "menuItemDelMemo");
                Assert.Equal("", Cell(form, 1, 10));
                Assert.DoesNotContain("[memo]", File.ReadAllText(AccountDir + "/b_1.stc"));
                Assert.Equal("乙", ini.Read("login", "name"));
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void ShowAndHideColumns()
        {
            fmAssistant form = Start(null);
            try
            {
                // Each menu item toggles its column between width 0 and its normal width; a column
                // shown again sits at DisplayIndex 9.
                Click(form, "MenuItem_ColServer");
                Assert.Equal(0, Get<ColumnHeader>(form, "colServer").Width);
                Click(form, "MenuItem_ColVIP");
                Assert.Equal(0, Get<ColumnHeader>(form, "colVip").Width);
                Click(form, "MenuItem_ColVIP");
                Assert.Equal(60, Get<ColumnHeader>(form, "colVip").Width);
                Click(form, "MenuItem_ColServer");
                Assert.Equal(120, Get<ColumnHeader>(form, "colServer").Width);
                Assert.Equal(9, Get<ColumnHeader>(form, "colServer").DisplayIndex);
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void SaveAndRestoreSettings()
        {
            fmAssistant form = Start(null, Five.Take(6).ToArray());
            string saved;
            try
            {
                // Row 1 is checked and row 2 moved to the top, giving the order c, a, b with the
                // checked row now at index 2.
                List(form).Items[1].Checked = true;
                Select(form, 2);
                Click(form, "menuItemTop");
                // After this click the saved hide value is False.
                Click(form, "MenuItem_Hide");
                form.Left = 123;
                Click(form, "MenuItem_Save");
                IniFile ini = new IniFile(OptionIni);
                Assert.Equal("123", ini.Read("AssWin", "left"));
                Assert.Equal("False", ini.Read("AssSet", "hide"));
                Assert.Equal("3", ini.Read("AssSet", "accCount"));
                // Each AssAccount entry is a file name, a bar and the checked state, numbered in
                // list order.
                Assert.Equal("c_1.stc|False", ini.Read("AssAccount", "0"));
                Assert.Equal("b_1.stc|True", ini.Read("AssAccount", "2"));
                saved = File.ReadAllText(OptionIni);
            }
            finally
            {
                Stop(form);
            }
            // Starting again from the saved text must restore the order, the check, the hide item
            // and the window position.
            form = Start(saved, Five.Take(6).ToArray());
            try
            {
                Assert.Equal(new[] { "丙", "甲", "乙" }, Names(form));
                Assert.True(List(form).Items[2].Checked);
                Assert.False(Get<ToolStripMenuItem>(form, "MenuItem_Hide").Checked);
                Assert.Equal(123, form.Left);
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void ExitEndsTheBatchWaitUnregistersAndSaves()
        {
            // Ctrl+Alt with the key F, and two accounts.
            fmAssistant form = Start("[AssSet]\nbossKey1=0\nbossKey2=5\n", Five.Take(4).ToArray());
            try
            {
                Click(form, "MenuItem_SelectAll");
                // The batch login waits through Util.delay, which keeps handling messages, so this
                // timer can click Exit 300 ms in, and the batch login click must then return.
                Timer exit = new Timer();
                exit.Interval = 300;
                exit.Tick += delegate { exit.Stop(); Click(form, "MenuItem_Exit"); };
                exit.Start();
                Click(form, "MenuItem_BatchLogin");
                // After the exit Util.exited is set, Helpers() holds a single entry, the hotkey
                // ids are cleared and option.ini records both accounts.
                Assert.True(Util.exited);
                Assert.Single(Helpers());
                Assert.Empty(Get<List<int>>(form.hotkey, "keyIDs"));
                Assert.Equal("2", new IniFile(OptionIni).Read("AssSet", "accCount"));
                // A tray icon still shown at exit keeps Mono's process from ending.
                Assert.False(Get<NotifyIcon>(form, "notifyIcon").Visible);
            }
            finally
            {
                Stop(form);
            }
        }
    }
}
