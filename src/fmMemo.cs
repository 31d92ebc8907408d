/*
 * Shows a role name with an editable memo box; the caller reads memo after the dialog closes.
 */
using System;
using System.Windows.Forms;

namespace assistant
{
    /// <summary>
    /// The memo dialog: shows the role name and edits its memo; after OK the text is in memo.
    /// </summary>
    public class fmMemo : Form
    {
        public string memo;
        private System.Windows.Forms.Label lbName;
        private System.Windows.Forms.TextBox tbMemo;
        private System.Windows.Forms.Button btnOK;

        public fmMemo(string name, string memo)
        {
            InitializeComponent();
            this.lbName.Text = name;
            this.tbMemo.Text = memo;
            // memo starts as the passed text, so closing without OK hands back the original memo
            // unchanged.
            this.memo = memo;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Runs before the OK button's DialogResult closes the dialog, so memo holds the edited
            // text.
            this.memo = this.tbMemo.Text;
        }

        private void InitializeComponent()
        {
            this.lbName = new System.Windows.Forms.Label();
            this.tbMemo = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lbName
            // 
            this.lbName.AutoSize = true;
            this.lbName.Location = new System.Drawing.Point(12, 12);
            this.lbName.Name = "lbName";
            // 
            // tbMemo
            // 
            this.tbMemo.Location = new System.Drawing.Point(12, 36);
            this.tbMemo.Name = "tbMemo";
            this.tbMemo.Size = new System.Drawing.Size(250, 21);
            // 
            // btnOK
            // 
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(187, 68);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.Text = "确定";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // fmMemo
            // 
            this.AcceptButton = this.btnOK;
            this.ClientSize = new System.Drawing.Size(274, 103);
            this.Controls.Add(this.lbName);
            this.Controls.Add(this.tbMemo);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fmMemo";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "添加备注";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
