/*
 * A login dialog. The login button trims the account, requires both fields and passes them to
 * AccountService.SignIn. A non-null answer is stored as LoginInfo.CurrentUser's AccountVIP before
 * DialogResult.OK closes the dialog. A null answer keeps the dialog open for another try, and
 * Cancel or Escape closes it with DialogResult.Cancel.
 */
using System;
using System.Windows.Forms;
using SignIn;

namespace PPTZHLantenor
{
	/// <summary>
	/// 登录窗口。登录成功时 Rtext1 为 "Y"、Rtext2 为账号，失败时 Rtext1 为 "N"。
	/// </summary>
	public class LoginForm : Form
	{
		public string Rtext1 = "";
		public string Rtext2 = "";
		private Label label1;
		private Label label2;
		private TextBox txtAccount;
		private TextBox txtPassword;
		private Button btnLogin;
		private Button btnCancel;

		public LoginForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// btnLongImage_Click 先 Show 再隐藏，然后 ShowDialog；Mono 的 ShowDialog 会禁用所有打开的窗体，
		/// 这时也包括本窗体，所以以模态显示时重新启用自己。
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (Visible && Modal)
			{
				Enabled = true;
			}
		}

		private void btnLogin_Click(object sender, EventArgs e)
		{
			// 账号或密码为空时不登录，窗口保持打开。
			if (txtAccount.Text.Trim() == "" || txtPassword.Text == "")
			{
				MessageBox.Show("请输入账号和密码", "提示：");
				return;
			}
			string accountVIP = AccountService.SignIn(txtAccount.Text.Trim(), txtPassword.Text);
			if (accountVIP == null)
			{
				Rtext1 = "N";
				MessageBox.Show("登录失败，账号或密码错误", "提示：");
				return;
			}
			// DialogResult is set last, so the dialog closes only after CurrentUser and both
			// result fields hold the new login.
			LoginInfo.CurrentUser = new LoginInfo { AccountVIP = accountVIP };
			Rtext1 = "Y";
			Rtext2 = txtAccount.Text.Trim();
			this.DialogResult = DialogResult.OK;
		}

		private void InitializeComponent()
		{
			this.label1 = new Label();
			this.label2 = new Label();
			this.txtAccount = new TextBox();
			this.txtPassword = new TextBox();
			this.btnLogin = new Button();
			this.btnCancel = new Button();
			this.SuspendLayout();
			this.label1.Location = new System.Drawing.Point(20, 23);
			this.label1.Size = new System.Drawing.Size(60, 20);
			this.label1.Text = "账号：";
			this.txtAccount.Location = new System.Drawing.Point(80, 20);
			this.txtAccount.Name = "txtAccount";
			this.txtAccount.Size = new System.Drawing.Size(200, 21);
			this.label2.Location = new System.Drawing.Point(20, 58);
			this.label2.Size = new System.Drawing.Size(60, 20);
			this.label2.Text = "密码：";
			this.txtPassword.Location = new System.Drawing.Point(80, 55);
			this.txtPassword.Name = "txtPassword";
			this.txtPassword.PasswordChar = '*';
			this.txtPassword.Size = new System.Drawing.Size(200, 21);
			this.btnLogin.Location = new System.Drawing.Point(80, 95);
			this.btnLogin.Name = "btnLogin";
			this.btnLogin.Size = new System.Drawing.Size(90, 28);
			this.btnLogin.Text = "登录";
			this.btnLogin.Click += new EventHandler(this.btnLogin_Click);
			this.btnCancel.DialogResult = DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(190, 95);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(90, 28);
			this.btnCancel.Text = "取消";
			this.AcceptButton = this.btnLogin;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(310, 140);
			this.Controls.AddRange(new Control[] { this.label1, this.txtAccount, this.label2, this.txtPassword, this.btnLogin, this.btnCancel });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "用户登录";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
