namespace PPTZHLantenor
{
	partial class MainForm
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		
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
			this.picBanner = new System.Windows.Forms.PictureBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.label1 = new System.Windows.Forms.Label();
			this.txtInputPath = new System.Windows.Forms.TextBox();
			this.btnInputPath = new System.Windows.Forms.Button();
			this.label2 = new System.Windows.Forms.Label();
			this.txtOutputPath = new System.Windows.Forms.TextBox();
			this.btnOutputPath = new System.Windows.Forms.Button();
			this.chart = new System.Windows.Forms.CheckBox();
			this.shapes = new System.Windows.Forms.CheckBox();
			this.btnConvert = new System.Windows.Forms.Button();
			this.btnConvertPicture = new System.Windows.Forms.Button();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.label3 = new System.Windows.Forms.Label();
			this.txtLongImagePath = new System.Windows.Forms.TextBox();
			this.btnLongImage = new System.Windows.Forms.Button();
			this.btnAbout = new System.Windows.Forms.Button();
			this.btnClose = new System.Windows.Forms.Button();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
			((System.ComponentModel.ISupportInitialize)(this.picBanner)).BeginInit();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// picBanner
			// 
			this.picBanner.Image = global::PPTZHLantenor.Properties.Resources.banner1;
			this.picBanner.Location = new System.Drawing.Point(0, 0);
			this.picBanner.Name = "picBanner";
			this.picBanner.Size = new System.Drawing.Size(560, 90);
			this.picBanner.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.picBanner.TabStop = false;
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(8, 96);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(544, 236);
			this.tabControl1.TabIndex = 0;
			this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.txtInputPath);
			this.tabPage1.Controls.Add(this.btnInputPath);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.txtOutputPath);
			this.tabPage1.Controls.Add(this.btnOutputPath);
			this.tabPage1.Controls.Add(this.chart);
			this.tabPage1.Controls.Add(this.shapes);
			this.tabPage1.Controls.Add(this.btnConvert);
			this.tabPage1.Controls.Add(this.btnConvertPicture);
			this.tabPage1.Controls.Add(this.progressBar1);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(536, 210);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "PPT转TU文档";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(12, 18);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(76, 20);
			this.label1.Text = "PPT文件：";
			// 
			// txtInputPath
			// 
			this.txtInputPath.Location = new System.Drawing.Point(90, 15);
			this.txtInputPath.Name = "txtInputPath";
			this.txtInputPath.Size = new System.Drawing.Size(340, 21);
			this.txtInputPath.TabIndex = 0;
			// 
			// btnInputPath
			// 
			this.btnInputPath.Location = new System.Drawing.Point(440, 13);
			this.btnInputPath.Name = "btnInputPath";
			this.btnInputPath.Size = new System.Drawing.Size(80, 25);
			this.btnInputPath.TabIndex = 1;
			this.btnInputPath.Text = "浏览…";
			this.btnInputPath.Click += new System.EventHandler(this.btnInputPath_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(12, 53);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(76, 20);
			this.label2.Text = "输出文件：";
			// 
			// txtOutputPath
			// 
			this.txtOutputPath.Location = new System.Drawing.Point(90, 50);
			this.txtOutputPath.Name = "txtOutputPath";
			this.txtOutputPath.Size = new System.Drawing.Size(340, 21);
			this.txtOutputPath.TabIndex = 2;
			// 
			// btnOutputPath
			// 
			this.btnOutputPath.Location = new System.Drawing.Point(440, 48);
			this.btnOutputPath.Name = "btnOutputPath";
			this.btnOutputPath.Size = new System.Drawing.Size(80, 25);
			this.btnOutputPath.TabIndex = 3;
			this.btnOutputPath.Text = "浏览…";
			this.btnOutputPath.Click += new System.EventHandler(this.btnOutputPath_Click);
			// 
			// chart
			// 
			this.chart.Checked = true;
			this.chart.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chart.Location = new System.Drawing.Point(90, 85);
			this.chart.Name = "chart";
			this.chart.Size = new System.Drawing.Size(130, 24);
			this.chart.TabIndex = 4;
			this.chart.Text = "图表转为图片";
			// 
			// shapes
			// 
			this.shapes.Checked = true;
			this.shapes.CheckState = System.Windows.Forms.CheckState.Checked;
			this.shapes.Location = new System.Drawing.Point(230, 85);
			this.shapes.Name = "shapes";
			this.shapes.Size = new System.Drawing.Size(130, 24);
			this.shapes.TabIndex = 5;
			this.shapes.Text = "形状转为图片";
			// 
			// btnConvert
			// 
			this.btnConvert.Location = new System.Drawing.Point(90, 120);
			this.btnConvert.Name = "btnConvert";
			this.btnConvert.Size = new System.Drawing.Size(160, 30);
			this.btnConvert.TabIndex = 6;
			this.btnConvert.Text = "转换（文字可编辑）";
			this.btnConvert.Click += new System.EventHandler(this.btnConvert_Click);
			// 
			// btnConvertPicture
			// 
			this.btnConvertPicture.Location = new System.Drawing.Point(270, 120);
			this.btnConvertPicture.Name = "btnConvertPicture";
			this.btnConvertPicture.Size = new System.Drawing.Size(160, 30);
			this.btnConvertPicture.TabIndex = 7;
			this.btnConvertPicture.Text = "转换（文字转图片）";
			this.btnConvertPicture.Click += new System.EventHandler(this.btnConvertPicture_Click);
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(12, 170);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(508, 20);
			this.progressBar1.TabIndex = 8;
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.label3);
			this.tabPage2.Controls.Add(this.txtLongImagePath);
			this.tabPage2.Controls.Add(this.btnLongImage);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(536, 210);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "PPT转长图";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(12, 18);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(76, 20);
			this.label3.Text = "PPT文件：";
			// 
			// txtLongImagePath
			// 
			this.txtLongImagePath.Location = new System.Drawing.Point(90, 15);
			this.txtLongImagePath.Name = "txtLongImagePath";
			this.txtLongImagePath.ReadOnly = true;
			this.txtLongImagePath.Size = new System.Drawing.Size(340, 21);
			this.txtLongImagePath.TabIndex = 0;
			// 
			// btnLongImage
			// 
			this.btnLongImage.Location = new System.Drawing.Point(90, 55);
			this.btnLongImage.Name = "btnLongImage";
			this.btnLongImage.Size = new System.Drawing.Size(200, 30);
			this.btnLongImage.TabIndex = 1;
			this.btnLongImage.Text = "选择PPT并导出长图";
			this.btnLongImage.Click += new System.EventHandler(this.btnLongImage_Click);
			// 
			// btnAbout
			// 
			this.btnAbout.Location = new System.Drawing.Point(376, 340);
			this.btnAbout.Name = "btnAbout";
			this.btnAbout.Size = new System.Drawing.Size(80, 25);
			this.btnAbout.TabIndex = 1;
			this.btnAbout.Text = "关于";
			this.btnAbout.Click += new System.EventHandler(this.btnAbout_Click);
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(464, 340);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(80, 25);
			this.btnClose.TabIndex = 2;
			this.btnClose.Text = "关闭";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.toolStripStatusLabel2,
			this.toolStripStatusLabel3,
			this.toolStripProgressBar1});
			this.statusStrip1.Name = "statusStrip1";
			// 
			// toolStripStatusLabel2
			// 
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			this.toolStripStatusLabel2.Text = "就绪";
			// 
			// toolStripStatusLabel3
			// 
			this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
			// 
			// toolStripProgressBar1
			// 
			this.toolStripProgressBar1.Name = "toolStripProgressBar1";
			this.toolStripProgressBar1.Size = new System.Drawing.Size(150, 16);
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(560, 396);
			this.Controls.Add(this.picBanner);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.btnAbout);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.statusStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.MaximizeBox = false;
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "PPT转换工具";
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			((System.ComponentModel.ISupportInitialize)(this.picBanner)).EndInit();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		private System.Windows.Forms.PictureBox picBanner;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtInputPath;
		private System.Windows.Forms.Button btnInputPath;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtOutputPath;
		private System.Windows.Forms.Button btnOutputPath;
		private System.Windows.Forms.CheckBox chart;
		private System.Windows.Forms.CheckBox shapes;
		private System.Windows.Forms.Button btnConvert;
		private System.Windows.Forms.Button btnConvertPicture;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtLongImagePath;
		private System.Windows.Forms.Button btnLongImage;
		private System.Windows.Forms.Button btnAbout;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
		private System.Windows.Forms.ToolStripProgressBar toolStripProgressBar1;
	}
}
