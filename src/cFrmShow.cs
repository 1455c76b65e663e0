/*
 * Shows a borderless, topmost start-up window with a loading message. A timer reads the public end
 * flag every 100 milliseconds and closes the window once other code sets end to true.
 */
using System;
using System.Windows.Forms;

namespace textgenerator
{
    /// <summary>
    /// The start-up window. It is shown while the main window loads and closes itself once the
    /// main window sets end.
    /// </summary>
    public class cFrmShow : Form
    {
        public bool end;

        private System.ComponentModel.IContainer components;
        private Label lName;
        private Label lLoad;
        private Timer tEnd;

        public cFrmShow()
        {
            end = false;
            InitializeComponent();
        }

        private void tEnd_Tick(object sender, EventArgs e)
        {
            // The flag is only read on the timer's ticks, which run on the UI thread, so the
            // window closes there up to one interval after end is set.
            if (!end) return;
            tEnd.Stop();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.lName = new System.Windows.Forms.Label();
            this.lLoad = new System.Windows.Forms.Label();
            this.tEnd = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // lName
            // 
            this.lName.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F, System.Drawing.FontStyle.Bold);
            this.lName.Location = new System.Drawing.Point(12, 20);
            this.lName.Name = "lName";
            this.lName.Size = new System.Drawing.Size(296, 30);
            this.lName.Text = "Text Generator";
            this.lName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lLoad
            // 
            this.lLoad.Location = new System.Drawing.Point(12, 60);
            this.lLoad.Name = "lLoad";
            this.lLoad.Size = new System.Drawing.Size(296, 20);
            this.lLoad.Text = "Loading...";
            this.lLoad.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tEnd
            // 
            this.tEnd.Enabled = true;
            this.tEnd.Interval = 100;
            this.tEnd.Tick += new System.EventHandler(this.tEnd_Tick);
            // 
            // cFrmShow
            // 
            this.ClientSize = new System.Drawing.Size(320, 100);
            this.Controls.Add(this.lName);
            this.Controls.Add(this.lLoad);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "cFrmShow";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Text Generator";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
