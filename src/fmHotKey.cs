/*
 * Builds the boss-key dialog and registers its chosen combination for the owning fmAssistant. The
 * constructor fills cbKey2 with letters and function keys and selects the first entry of both
 * boxes, so the click handler finds a selection to cast. The handler needs Owner to be an
 * fmAssistant. It releases the owner's previous hotkey, creates a new one on the owner's handle
 * and stores the returned id as BossKey.
 */
using System;
using System.Windows.Forms;

namespace assistant
{
    /// <summary>
    /// The boss-key dialog: a modifier combination in cbKey1 and a key in cbKey2. Its owner is
    /// the fmAssistant whose hotkey and BossKey the OK button sets.
    /// </summary>
    public class fmHotKey : Form
    {
        /// <summary>
        /// Same order as cbKey1's texts, so cbKey1.SelectedIndex indexes this array: index 1 gives
        /// Ctrl+Shift, index 4 Alt alone.
        /// </summary>
        private static readonly Hotkey.KeyFlags[] modifiers = new Hotkey.KeyFlags[] {
            Hotkey.KeyFlags.MOD_CONTROL | Hotkey.KeyFlags.MOD_ALT,
            Hotkey.KeyFlags.MOD_CONTROL | Hotkey.KeyFlags.MOD_SHIFT,
            Hotkey.KeyFlags.MOD_ALT | Hotkey.KeyFlags.MOD_SHIFT,
            Hotkey.KeyFlags.MOD_CONTROL,
            Hotkey.KeyFlags.MOD_ALT};
        public System.Windows.Forms.ComboBox cbKey1;
        public System.Windows.Forms.ComboBox cbKey2;
        private System.Windows.Forms.Button btnBossKeyOK;
        private System.Windows.Forms.Label label1;

        public fmHotKey()
        {
            InitializeComponent();
            // A to Z fill indices 0 to 25 and F1 to F12 indices 26 to 37, so a saved index of 2
            // means C and 26 means F1.
            for (Keys key = Keys.A; key <= Keys.Z; key++) cbKey2.Items.Add(key);
            for (Keys key = Keys.F1; key <= Keys.F12; key++) cbKey2.Items.Add(key);
            cbKey1.SelectedIndex = 0;
            cbKey2.SelectedIndex = 0;
        }

        /// <summary>
        /// Replaces the owner's hotkey with one for the chosen combination and makes its id the
        /// boss key. load() calls it without showing the dialog.
        /// </summary>
        public void btnBossKeyOK_Click(object sender, EventArgs e)
        {
            fmAssistant owner = (fmAssistant)this.Owner;
            // The old combination is released first, so it stops firing and the new registration
            // does not collide with it.
            if (owner.hotkey != null)
            {
                owner.hotkey.UnregisterHotkeys();
            }
            owner.hotkey = new Hotkey(owner.Handle);
            // BossKey becomes 0 when the system refuses the combination.
            owner.BossKey = owner.hotkey.RegisterHotkey((Keys)cbKey2.SelectedItem, modifiers[cbKey1.SelectedIndex]);
        }

        private void InitializeComponent()
        {
            this.label1 = new System.Windows.Forms.Label();
            this.cbKey1 = new System.Windows.Forms.ComboBox();
            this.cbKey2 = new System.Windows.Forms.ComboBox();
            this.btnBossKeyOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Text = "隐藏/显示助理：";
            // 
            // cbKey1
            // 
            this.cbKey1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKey1.Items.AddRange(new object[] {
            "Ctrl+Alt",
            "Ctrl+Shift",
            "Alt+Shift",
            "Ctrl",
            "Alt"});
            this.cbKey1.Location = new System.Drawing.Point(12, 40);
            this.cbKey1.Name = "cbKey1";
            this.cbKey1.Size = new System.Drawing.Size(100, 20);
            // 
            // cbKey2
            // 
            this.cbKey2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbKey2.Location = new System.Drawing.Point(120, 40);
            this.cbKey2.Name = "cbKey2";
            this.cbKey2.Size = new System.Drawing.Size(60, 20);
            // 
            // btnBossKeyOK
            // 
            this.btnBossKeyOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnBossKeyOK.Location = new System.Drawing.Point(105, 75);
            this.btnBossKeyOK.Name = "btnBossKeyOK";
            this.btnBossKeyOK.Size = new System.Drawing.Size(75, 23);
            this.btnBossKeyOK.Text = "确定";
            this.btnBossKeyOK.Click += new System.EventHandler(this.btnBossKeyOK_Click);
            // 
            // fmHotKey
            // 
            this.AcceptButton = this.btnBossKeyOK;
            this.ClientSize = new System.Drawing.Size(194, 110);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.cbKey1);
            this.Controls.Add(this.cbKey2);
            this.Controls.Add(this.btnBossKeyOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fmHotKey";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "老板键设置";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
