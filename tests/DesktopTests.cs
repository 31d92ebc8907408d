/*
 * Checks desktop behaviour of a running fmAssistant through real windows and the X display.
 * Recorder forms log every message they receive, so a test can see what the program sent to them.
 * The other tests move the pointer and the form, or send keys with xdotool, and then poll with
 * WaitFor until the form reaches the expected state. Each test stops the form in a finally block,
 * so its windows and helper processes do not carry over into the next test.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static assistant.Tests.Harness;

namespace assistant.Tests
{
    /// <summary>
    /// Jobs that go through the user32 stand-in: windows, messages, the pointer and hot keys.
    /// </summary>
    public class DesktopTests
    {
        /// <summary>
        /// Form that logs each message id before the normal handling, so it still behaves like an
        /// ordinary window.
        /// </summary>
        private class Recorder : Form
        {
            public List<int> Messages = new List<int>();

            protected override void WndProc(ref Message m)
            {
                Messages.Add(m.Msg);
                base.WndProc(ref m);
            }
        }

        [Fact]
        public void RefreshAsksEveryTopLevelWindowForAReport()
        {
            Recorder shown = new Recorder();
            Recorder hidden = new Recorder();
            shown.Show();
            // Reading Handle creates the native window without showing it, so the program can
            // reach a window that was never made visible.
            hidden.Handle.ToString();
            fmAssistant form = Start(null);
            try
            {
                WaitFor(() => shown.Messages.Contains(0x400A + 0x54) && hidden.Messages.Contains(0x400A + 0x54), "the report requests");
            }
            finally
            {
                Stop(form);
                shown.Dispose();
                hidden.Dispose();
            }
        }

        [Fact]
        public void DockedFormSlidesOutAndBackWithThePointer()
        {
            fmAssistant form = Start(null);
            try
            {
                form.Location = new Point(200, 0);
                Cursor.Position = new Point(300, 200);
                Pump(600);
                Cursor.Position = new Point(300, 900);
                // Height - 3 leaves a three-pixel strip on screen: a 400-pixel-high form ends up
                // at Top -397.
                WaitFor(() => form.Top == -(form.Height - 3), "the form to slide out at the top");
                // Without a window manager Mono's window is only the client area high, so the strip
                // left at the top is off screen; the way back is taken at the right edge.
                int screen = Screen.PrimaryScreen.Bounds.Width;
                Cursor.Position = new Point(10, 900);
                // Left is one pixel past the flush position, so the form touches the right edge.
                // With a screen 1920 wide and a form 300 wide, it is placed at 1621, hides to 1917
                // and returns to 1620.
                form.Location = new Point(screen - form.Width + 1, 100);
                WaitFor(() => form.Left == screen - 3, "the form to slide out at the right");
                Cursor.Position = new Point(screen - 1, 200);
                WaitFor(() => form.Left == screen - form.Width, "the form to come back");
            }
            finally
            {
                Stop(form);
            }
        }

        [Fact]
        public void BossKeyHidesAndShowsTheTrayIconAndTheWindow()
        {
            fmAssistant form = Start(null);
            try
            {
                using (new Dialogs(handle: dialog =>
                {
                    fmHotKey hotKey = (fmHotKey)dialog;
                    hotKey.cbKey1.SelectedIndex = 0;
                    hotKey.cbKey2.SelectedItem = Keys.B;
                    // Single throws unless the dialog has exactly one button, so the test fails if
                    // the dialog's buttons change.
                    dialog.Controls.OfType<Button>().Single().PerformClick();
                }))
                {
                    Click(form, "MenuItem_BossKey");
                }
                NotifyIcon icon = Get<NotifyIcon>(form, "notifyIcon");
                Run("xdotool", "key ctrl+alt+b");
                WaitFor(() => !icon.Visible && !form.Visible, "the boss key to hide");
                Run("xdotool", "key ctrl+alt+b");
                WaitFor(() => icon.Visible && form.Visible, "the boss key to show");
            }
            finally
            {
                Stop(form);
            }
        }
    }
}
