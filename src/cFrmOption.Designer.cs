namespace textgenerator
{
	partial class cFrmOption
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.DataGridView dgStopList;
		private System.Windows.Forms.ToolStrip toolStrip1;
		private System.Windows.Forms.ToolStripButton tbExport;
		private System.Windows.Forms.ToolStripButton tbImport;
		private System.Windows.Forms.ToolStripButton toolStripButton1;
		private System.Data.DataSet history;
		private System.Data.DataTable StopList;
		private System.Data.DataColumn dcStopListName;
		private System.Windows.Forms.DataGridViewTextBoxColumn nameDataGridViewTextBoxColumn;
		private System.Windows.Forms.BindingSource srcStopList;
		private System.Windows.Forms.GroupBox gbAnswer;
		private System.Windows.Forms.NumericUpDown nCountAnsPage;
		private System.Windows.Forms.Label label1;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.dgStopList = new System.Windows.Forms.DataGridView();
			this.nameDataGridViewTextBoxColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.srcStopList = new System.Windows.Forms.BindingSource(this.components);
			this.history = new System.Data.DataSet();
			this.StopList = new System.Data.DataTable();
			this.dcStopListName = new System.Data.DataColumn();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.tbExport = new System.Windows.Forms.ToolStripButton();
			this.tbImport = new System.Windows.Forms.ToolStripButton();
			this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
			this.gbAnswer = new System.Windows.Forms.GroupBox();
			this.nCountAnsPage = new System.Windows.Forms.NumericUpDown();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgStopList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.srcStopList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.history)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.StopList)).BeginInit();
			this.toolStrip1.SuspendLayout();
			this.gbAnswer.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nCountAnsPage)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.dgStopList);
			this.groupBox1.Controls.Add(this.toolStrip1);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 46);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(257, 199);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "The list of stop words";
			// 
			// dgStopList
			// 
			this.dgStopList.AutoGenerateColumns = false;
			this.dgStopList.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dgStopList.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.nameDataGridViewTextBoxColumn});
			this.dgStopList.DataSource = this.srcStopList;
			this.dgStopList.Dock = System.Windows.Forms.DockStyle.Fill;
			this.dgStopList.Location = new System.Drawing.Point(3, 41);
			this.dgStopList.Name = "dgStopList";
			this.dgStopList.RowTemplate.Height = 24;
			this.dgStopList.Size = new System.Drawing.Size(251, 155);
			this.dgStopList.TabIndex = 0;
			this.dgStopList.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dgStopList_UserDeletingRow);
			this.dgStopList.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dgStopList_CellBeginEdit);
			this.dgStopList.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgStopList_CellEndEdit);
			// 
			// nameDataGridViewTextBoxColumn
			// 
			this.nameDataGridViewTextBoxColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.nameDataGridViewTextBoxColumn.DataPropertyName = "Name";
			this.nameDataGridViewTextBoxColumn.HeaderText = "Name";
			this.nameDataGridViewTextBoxColumn.Name = "nameDataGridViewTextBoxColumn";
			// 
			// srcStopList
			// 
			this.srcStopList.DataMember = "StopList";
			this.srcStopList.DataSource = this.history;
			// 
			// history
			// 
			this.history.DataSetName = "history";
			this.history.Tables.AddRange(new System.Data.DataTable[] {
			this.StopList});
			// 
			// StopList
			// 
			this.StopList.Columns.AddRange(new System.Data.DataColumn[] {
			this.dcStopListName});
			this.StopList.Constraints.AddRange(new System.Data.Constraint[] {
			new System.Data.UniqueConstraint("Constraint1", new string[] {
							"Name"}, false)});
			this.StopList.TableName = "StopList";
			// 
			// dcStopListName
			// 
			this.dcStopListName.Caption = "Name";
			this.dcStopListName.ColumnName = "Name";
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.tbExport,
			this.tbImport,
			this.toolStripButton1});
			this.toolStrip1.Location = new System.Drawing.Point(3, 16);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(251, 25);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// tbExport
			// 
			this.tbExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbExport.Image = textgenerator.Properties.Resources.save;
			this.tbExport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbExport.Name = "tbExport";
			this.tbExport.Size = new System.Drawing.Size(23, 22);
			this.tbExport.Text = "Export";
			this.tbExport.Click += new System.EventHandler(this.tbExport_Click);
			// 
			// tbImport
			// 
			this.tbImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.tbImport.Image = textgenerator.Properties.Resources.load;
			this.tbImport.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.tbImport.Name = "tbImport";
			this.tbImport.Size = new System.Drawing.Size(23, 22);
			this.tbImport.Text = "Import";
			this.tbImport.Click += new System.EventHandler(this.tbImport_Click);
			// 
			// toolStripButton1
			// 
			this.toolStripButton1.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.toolStripButton1.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.toolStripButton1.Name = "toolStripButton1";
			this.toolStripButton1.Size = new System.Drawing.Size(23, 22);
			this.toolStripButton1.Text = "toolStripButton1";
			// 
			// gbAnswer
			// 
			this.gbAnswer.Controls.Add(this.nCountAnsPage);
			this.gbAnswer.Controls.Add(this.label1);
			this.gbAnswer.Dock = System.Windows.Forms.DockStyle.Top;
			this.gbAnswer.Location = new System.Drawing.Point(0, 0);
			this.gbAnswer.Name = "gbAnswer";
			this.gbAnswer.Size = new System.Drawing.Size(257, 46);
			this.gbAnswer.TabIndex = 3;
			this.gbAnswer.TabStop = false;
			this.gbAnswer.Text = "Answer";
			// 
			// nCountAnsPage
			// 
			this.nCountAnsPage.Increment = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.nCountAnsPage.Location = new System.Drawing.Point(131, 14);
			this.nCountAnsPage.Minimum = new decimal(new int[] {
			1,
			0,
			0,
			0});
			this.nCountAnsPage.Name = "nCountAnsPage";
			this.nCountAnsPage.Size = new System.Drawing.Size(120, 20);
			this.nCountAnsPage.TabIndex = 1;
			this.nCountAnsPage.Value = new decimal(new int[] {
			10,
			0,
			0,
			0});
			this.nCountAnsPage.ValueChanged += new System.EventHandler(this.nCountAnsPage_ValueChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(6, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(114, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Lines on answer page:";
			// 
			// cFrmOption
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(257, 248);
			this.Controls.Add(this.groupBox1);
			this.Controls.Add(this.gbAnswer);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "cFrmOption";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Text = "Option";
			this.TopMost = true;
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.cFrmOption_FormClosed);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.dgStopList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.srcStopList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.history)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.StopList)).EndInit();
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.gbAnswer.ResumeLayout(false);
			this.gbAnswer.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.nCountAnsPage)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
