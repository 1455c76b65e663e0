/*
 * Shows a fixed-size dialog with the program name, the version number read from the running
 * assembly, and an OK button that closes it.
 */
using System;
using System.Windows.Forms;

namespace textgenerator
{
    /// <summary>
    /// The About window.
    /// </summary>
    public class cFrmAbout : Form
    {
        private Label lName;
        private Label lVersion;
        private Button bOk;

        public cFrmAbout()
        {
            InitializeComponent();
            lVersion.Text = "Version " + typeof(cFrmAbout).Assembly.GetName().Version;
        }

        private void bOk_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void InitializeComponent()
        {
            this.lName = new System.Windows.Forms.Label();
            this.lVersion = new System.Windows.Forms.Label();
            this.bOk = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lName
            // 
            this.lName.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.lName.Location = new System.Drawing.Point(12, 15);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(266, 25);
            this.lName.Text = "Text Generator";
            this.lName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lVersion
            // 
            this.lVersion.Location = new System.Drawing.Point(12, 45);
            this.lVersion.Name = "lVersion";
            this.lVersion.Size = new System.Drawing.Size(266, 20);
            this.lVersion.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // bOk
            // 
            this.bOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.bOk.Location = new System.Drawing.Point(107, 75);
            this.bOk.Name = "bOk";
            this.bOk.Size = new System.Drawing.Size(75, 23);
            this.bOk.Text = "OK";
            this.bOk.Click += new System.EventHandler(this.bOk_Click);
            // 
            // cFrmAbout
            // 
            this.AcceptButton = this.bOk;
            this.ClientSize = new System.Drawing.Size(290, 110);
            this.Controls.Add(this.lName);
            this.Controls.Add(this.lVersion);
            this.Controls.Add(this.bOk);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "cFrmAbout";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "About Text Generator";
            this.ResumeLayout(false);
        }
    }
}
