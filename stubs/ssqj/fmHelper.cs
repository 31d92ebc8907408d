/*
 * Stand-in for the helper program ssqj.exe, which plays one game account and reports to
 * fmAssistant. The game and its server are not rebuilt: the role's figures come from the
 * section [role] of the account file (act, lv, vip, diamond, coin, grain, power), and the
 * game-side commands only change the state that it reports.
 * Arguments: <account file> <1|0 minimise when running> <binding index>, or none for a helper
 * that logs nothing in and reports nothing.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using assistant;

namespace ssqj
{
    public class fmHelper : Form
    {
        private const int WM_COPYDATA = 0x4A;
        private const int WM_USER = 0x4000 + 10;
        private string file = "";
        private string name = "";
        private string state = "";
        private string[] figures = new string[7];
        private bool hideWin = false;
        private bool gameLoaded = false;
        private Label lbInfo;
        private Timer timerLogin;

        public struct COPYDATASTRUCT
        {
            public IntPtr dwData;
            public int cbData;
            [MarshalAs(UnmanagedType.LPStr)]
            public string lpData;
        }

        [DllImport("user32.dll")]
        private static extern IntPtr SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, ref COPYDATASTRUCT lParam);

        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new fmHelper(args));
        }

        public fmHelper(string[] args)
        {
            lbInfo = new Label();
            lbInfo.Dock = DockStyle.Fill;
            lbInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            Controls.Add(lbInfo);
            ClientSize = new System.Drawing.Size(260, 70);
            timerLogin = new Timer();
            timerLogin.Interval = 1000;
            timerLogin.Tick += new EventHandler(timerLogin_Tick);
            if (args.Length > 0)
            {
                file = args[0];
                hideWin = args.Length > 1 && args[1] == "1";
                IniFile ini = new IniFile(Application.StartupPath + "/account/" + file);
                name = ini.Read("login", "name");
                string[] keys = { "act", "lv", "vip", "diamond", "coin", "grain", "power" };
                for (int i = 0; i < keys.Length; i++) figures[i] = ini.Read("role", keys[i], "0");
            }
            ShowState();
        }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            if (file == "") return;
            Report("login");
            timerLogin.Start();
        }

        private void timerLogin_Tick(object sender, EventArgs e)
        {
            timerLogin.Stop();
            Report(name == "" ? "down" : "run");
            if (hideWin && state == "run") WindowState = FormWindowState.Minimized;
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            Report("exit");
            base.OnFormClosed(e);
        }

        protected override void WndProc(ref Message m)
        {
            switch (m.Msg - WM_USER)
            {
                case 0x51: Hide(); break;
                case 0x52: Show(); WindowState = FormWindowState.Normal; break;
                case 0x53: Visible = !Visible; break;
                case 0x54: Report(state); break;
                case 0x55: Report("exiting"); Close(); break;
                case 0x4E: Report("run"); break;
                case 0x4F: Report("zanting"); break;
                case 0x56: gameLoaded = true; ShowState(); break;
                default: base.WndProc(ref m); break;
            }
        }

        /// <summary>
        /// The window's text and title show the role, its state and a pending browser load.
        /// </summary>
        private void ShowState()
        {
            lbInfo.Text = (file == "" ? "未登录帐号" : name + " " + state) + (gameLoaded ? " 已请求浏览器载入游戏" : "");
            Text = "ssqj " + file + " " + lbInfo.Text;
        }

        /// <summary>
        /// Sends the 16-field report to every top-level window, as fmAssistant expects it.
        /// </summary>
        private void Report(string newState)
        {
            if (file == "" || newState == "") return;
            state = newState;
            ShowState();
            string[] fields = { file, state, Handle.ToString(), figures[0], figures[1], figures[2], "0", "0",
                figures[3], figures[4], "0", "0", "0", figures[5], figures[6], "0" };
            COPYDATASTRUCT cds = new COPYDATASTRUCT();
            cds.lpData = string.Join("|", fields);
            cds.cbData = Encoding.Default.GetByteCount(cds.lpData) + 1;
            foreach (FindWindows.WindowInfo window in FindWindows.GetAllDesktopWindows())
            {
                SendMessage(window.hWnd, WM_COPYDATA, Handle, ref cds);
            }
        }
    }
}
