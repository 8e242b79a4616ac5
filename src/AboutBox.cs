using System;
using System.Reflection;
using System.Windows.Forms;

namespace PPTZHLantenor
{
	/// <summary>
	/// 关于对话框：程序的名称、版本和版权，均取自程序集。
	/// </summary>
	public class AboutBox : Form
	{
		private Label lblProductName;
		private Label lblVersion;
		private Label lblCopyright;
		private Button okButton;

		public AboutBox()
		{
			InitializeComponent();
			Assembly assembly = typeof(AboutBox).Assembly;
			string product = ((AssemblyProductAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyProductAttribute))).Product;
			this.Text = "关于 " + product;
			this.lblProductName.Text = "产品名称：" + product;
			// This comes from the assembly name, so it is the assembly version, not a file
			// version.
			this.lblVersion.Text = "版本：" + assembly.GetName().Version;
			this.lblCopyright.Text = "版权：" + ((AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute))).Copyright;
		}

		private void InitializeComponent()
		{
			this.lblProductName = new Label();
			this.lblVersion = new Label();
			this.lblCopyright = new Label();
			this.okButton = new Button();
			this.SuspendLayout();
			this.lblProductName.Location = new System.Drawing.Point(20, 20);
			this.lblProductName.Size = new System.Drawing.Size(300, 20);
			this.lblVersion.Location = new System.Drawing.Point(20, 48);
			this.lblVersion.Size = new System.Drawing.Size(300, 20);
			this.lblCopyright.Location = new System.Drawing.Point(20, 76);
			this.lblCopyright.Size = new System.Drawing.Size(300, 20);
			this.okButton.DialogResult = DialogResult.OK;
			this.okButton.Location = new System.Drawing.Point(240, 110);
			this.okButton.Size = new System.Drawing.Size(80, 25);
			this.okButton.Text = "确定";
			this.AcceptButton = this.okButton;
			this.ClientSize = new System.Drawing.Size(340, 150);
			this.Controls.AddRange(new Control[] { this.lblProductName, this.lblVersion, this.lblCopyright, this.okButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.ResumeLayout(false);
		}
	}
}
