/*
 * A window that starts a PowerPoint automation instance as it is built, then lets the user pick an
 * input presentation (.pptx or .ppt) and an output .tu path, show an about box, or close. The
 * output handler rewrites the chosen path so the file sits in a folder named after it, and keeps
 * the folder and file name in the outPath and outName fields.
 */
using System;
using System.IO;
using System.Windows.Forms;
namespace PPTZHLantenor
{
	public partial class MainForm : System.Windows.Forms.Form
	{
		#region Variables
		
		string outPath = "";
		string outName = "";
		string fullpath = "";
		string fullpathname = "";
		Microsoft.Office.Interop.PowerPoint.Application InApp;
		Microsoft.Office.Interop.PowerPoint.Presentation Inppp;
		string path = "";
		string filename = "";
		int OutFileWidth = 0;
		int OutFileHeight = 0;
		
		#endregion Variables

		#region InitializeForm

		public MainForm()
		{
			InitializeComponent();
			try
			{
				// The form can only be constructed if a PowerPoint Application can be created,
				// because the catch passes any failure back to the caller.
				InApp = new Microsoft.Office.Interop.PowerPoint.Application();
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		
		#endregion InitializeForm
		
		#region Event_Handlers
		
		private void btnInputPath_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.OpenFileDialog f = new System.Windows.Forms.OpenFileDialog();
			f.RestoreDirectory = true;
			f.CheckFileExists = true;
			// The current text box value preselects the file, but the dialog only starts in its
			// folder when that path names an existing file.
			f.FileName = txtInputPath.Text;
			if (File.Exists(f.FileName))
			{
				f.InitialDirectory = Path.GetDirectoryName(f.FileName);
			}
			f.Filter = "PowerPoint Presentation (*.pptx,*.ppt)|*.pptx;*.ppt";
			
			if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				txtInputPath.Text = f.FileName;
			}
		}

		void btnOutputPath_Click(object sender, EventArgs e)
		{
			System.Windows.Forms.SaveFileDialog f = new System.Windows.Forms.SaveFileDialog();
			f.FilterIndex = 2;
			f.RestoreDirectory = true;
			f.FileName = txtOutputPath.Text;
			if (File.Exists(f.FileName))
			{
				f.InitialDirectory = Path.GetDirectoryName(f.FileName);
			}
			f.Filter = "Text File (*.tu)|*.tu";
			
			if (f.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				txtOutputPath.Text = f.FileName;
				// Splits the chosen path at its last separator and nests the file in a folder
				// named after it. For example, "C:\out\deck.tu" gives outPath "C:\out\deck", and
				// the box then shows "C:\out\deck\deck.tu".
				outPath = txtOutputPath.Text.Substring(0, txtOutputPath.Text.LastIndexOf(Path.DirectorySeparatorChar));
				// The file name is taken from the same last separator, so outName keeps its
				// extension while p drops it for the folder name.
				outName = txtOutputPath.Text.Substring(txtOutputPath.Text.LastIndexOf(Path.DirectorySeparatorChar) + 1);
				string p = Path.GetFileNameWithoutExtension(outName);
				outPath = outPath + Path.DirectorySeparatorChar + p;
				txtOutputPath.Text = outPath + Path.DirectorySeparatorChar + outName;
			}
			
		}
		
		void btnClose_Click(object sender, EventArgs e)
		{
			this.Close();
		}
		
		void btnAbout_Click(object sender, System.EventArgs e)
		{
			AboutBox f = new AboutBox();
			f.ShowDialog();
		}
		
		#endregion Event_Handlers
	}
}
