/*
 * Lets tests run the real assistant form inside the test process and inspect it. Start wipes and
 * rewrites option.ini and the account folder, then shows the form, and Stop closes it. Both kill
 * stray helper processes, so each test begins without leftovers. Get and Call reach private fields
 * and methods by reflection. Pump and WaitFor keep the message loop turning, so timers and window
 * messages are handled while a test waits. Helpers, Run and HelperShown look at processes and X
 * windows from outside. Dialogs answers modal dialogs that would otherwise block a click until
 * someone closed them.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace assistant.Tests
{
    /// <summary>
    /// Drives the real fmAssistant in this process, with this assembly's folder (which holds
    /// ssqj.exe and libuser32.so) as the program's folder.
    /// </summary>
    public static class Harness
    {
        /// <summary>
        /// The trailing slash is removed so the paths below join with a single '/'.
        /// </summary>
        public static readonly string Dir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/');
        public static readonly string AccountDir = Dir + "/account";
        public static readonly string OptionIni = Dir + "/option.ini";

        [DllImport("__Internal")]
        private static extern void mono_runtime_set_main_args(int argc, string[] argv);

        static Harness()
        {
            // Under Mono, Application.StartupPath is the folder of argv[0], the test host's.
            mono_runtime_set_main_args(1, new string[] { Dir + "/fmAssistant.exe" });
        }

        public static string Account(string name, string sname, string oname, string more = "")
        {
            return "[login]\nname=" + name + "\nsname=" + sname + "\noname=" + oname + "\n" + more;
        }

        /// <summary>
        /// Writes option.ini (none for null) and the account files (name, text pairs), then
        /// creates and shows the form as Program does.
        /// </summary>
        public static fmAssistant Start(string option, params string[] accounts)
        {
            KillHelpers();
            if (Directory.Exists(AccountDir)) Directory.Delete(AccountDir, true);
            Directory.CreateDirectory(AccountDir);
            File.Delete(OptionIni);
            if (option != null) File.WriteAllText(OptionIni, option);
            // Accounts come in name and text pairs. A trailing name without text is ignored,
            // because i + 1 must still be in range.
            for (int i = 0; i + 1 < accounts.Length; i += 2) File.WriteAllText(AccountDir + "/" + accounts[i], accounts[i + 1]);
            // Util.exited is static, so a value left by an earlier test in the same process is
            // reset before the new form is built.
            Util.exited = false;
            fmAssistant form = new fmAssistant();
            form.Show();
            Pump(100);
            return form;
        }

        public static void Stop(fmAssistant form)
        {
            // A test may already have disposed the form. Close raises the form's closing events
            // before Dispose releases it.
            if (!form.IsDisposed)
            {
                form.Close();
                form.Dispose();
            }
            KillHelpers();
        }

        public static T Get<T>(object o, string field)
        {
            // Looks the field up on the object's runtime type, public or not. A misspelt name
            // makes GetField return null, which then gives a NullReferenceException here.
            return (T)o.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);
        }

        public static object Call(object o, string method, params object[] args)
        {
            return o.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(o, args);
        }

        public static void Click(fmAssistant form, string item)
        {
            Get<ToolStripItem>(form, item).PerformClick();
        }

        public static ListView List(fmAssistant form)
        {
            return Get<ListView>(form, "lvAccount");
        }

        public static string Cell(fmAssistant form, int row, int column)
        {
            return List(form).Items[row].SubItems[column].Text;
        }

        public static string[] Names(fmAssistant form)
        {
            return List(form).Items.Cast<ListViewItem>().Select(x => x.Text).ToArray();
        }

        public static void Select(fmAssistant form, params int[] rows)
        {
            // Every row is set explicitly, so rows not listed become deselected.
            foreach (ListViewItem item in List(form).Items) item.Selected = rows.Contains(item.Index);
        }

        public static void Pump(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                // DoEvents lets timers and queued messages run on this thread, and the sleep keeps
                // the loop from spinning.
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        public static void WaitFor(Func<bool> condition, string what, int milliseconds = 15000)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (!condition() && DateTime.Now < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            // The condition is checked once more, so the assertion reports the final state even if
            // it turned true just at the deadline.
            Assert.True(condition(), "timed out waiting for " + what);
        }

        /// <summary>
        /// Command lines of the running helpers (ssqj.exe and its arguments).
        /// </summary>
        public static List<string> Helpers()
        {
            List<string> helpers = new List<string>();
            foreach (string dir in Directory.GetDirectories("/proc"))
            {
                // Processes can exit or be unreadable while /proc is scanned, and such entries are
                // skipped.
                try
                {
                    // cmdline holds the arguments separated by NUL bytes, with a closing NUL that
                    // is trimmed first.
                    string[] args = File.ReadAllText(dir + "/cmdline").TrimEnd('\0').Split('\0');
                    int exe = Array.FindIndex(args, a => a.EndsWith("ssqj.exe"));
                    // Substring drops any path before the executable name. For '/a/ssqj.exe
                    // a_1.stc 0 1' the first argument is 11 long, so 3 characters are cut, leaving
                    // 'ssqj.exe a_1.stc 0 1'.
                    if (exe >= 0) helpers.Add(string.Join(" ", args.Skip(exe)).Substring(args[exe].Length - 8));
                }
                catch (IOException)
                {
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
            return helpers;
        }

        public static void KillHelpers()
        {
            // -f matches against the whole command line, and waiting ensures pkill has finished
            // before the test goes on.
            Process.Start("pkill", "-f ssqj.exe").WaitForExit();
        }

        /// <summary>
        /// Runs a program and gives what it prints.
        /// </summary>
        public static string Run(string file, string args)
        {
            using (Process p = Process.Start(new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true }))
            {
                // Output is read to the end before waiting, so a program that fills the pipe
                // cannot block its own exit.
                string output = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                return output;
            }
        }

        /// <summary>
        /// Whether a helper window for the account is mapped on the display.
        /// </summary>
        public static bool HelperShown(string file)
        {
            // xdotool prints nothing when no visible window has a name starting with 'ssqj '
            // followed by the file name.
            return Run("xdotool", "search --onlyvisible --name \"^ssqj " + file + "\"") != "";
        }
    }

    /// <summary>
    /// Answers the modal dialogs opened while it lives: message boxes with a fixed result (their
    /// texts are kept in Messages), other dialogs through handle.
    /// </summary>
    public class Dialogs : IDisposable
    {
        public List<string> Messages = new List<string>();
        private System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();

        public Dialogs(DialogResult result = DialogResult.OK, Action<Form> handle = null)
        {
            timer.Interval = 50;
            // A Windows Forms timer ticks on the UI thread, including inside the modal loop of a
            // dialog opened by a click. That lets it answer dialogs that would otherwise hold up
            // that click.
            timer.Tick += delegate
            {
                // Works on a copy of the open forms, so answering one does not disturb the
                // enumeration.
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    // Message boxes are recognised by type name, and their text is read from a
                    // private field. Setting DialogResult on a modal form closes it.
                    if (dialog.GetType().Name == "MessageBoxForm")
                    {
                        Messages.Add(Harness.Get<string>(dialog, "msgbox_text"));
                        dialog.DialogResult = result;
                    }
                    else if (handle != null)
                    {
                        // handle is called on every tick while the dialog stays visible, so it
                        // must close the dialog or expect to run again.
                        handle(dialog);
                    }
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            // Dialogs opened after disposal are no longer answered.
            timer.Dispose();
        }
    }
}
