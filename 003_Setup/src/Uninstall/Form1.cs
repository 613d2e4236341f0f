using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Uninstall
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;

		#region dispose method
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region InitializeComponent
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(284, 0);
			
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Uninstall AskPro";
			this.WindowState = System.Windows.Forms.FormWindowState.Minimized;
			this.Load += new System.EventHandler(this.Form1_Load);
			this.ResumeLayout(false);

		}
		#endregion

		public Form1() 
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		
		void Form1_Load(object sender, System.EventArgs e)
		{
			this.Hide();
			if (MessageBox.Show("You are about to uninstall AskPro2 from your computer. Do you wish to proceed?","AskPro v2.0 Uninstallation",MessageBoxButtons.OKCancel,MessageBoxIcon.Question ) == DialogResult.Cancel)
			{
				this.Close();
				return;
			}
			this.Uninstall();
		}
		void Uninstall() 
		{
			// Everything is relative to the working directory, which is set to the folder that
			// holds Uninstall.exe, so no other folder is touched wherever it was launched from.
			Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
			string dir = Directory.GetCurrentDirectory();
			string [] files = Directory.GetFiles(dir);
			for (int i=0;i<files.Length;i++) 
			{
				try
				{
					string filename = Path.GetFileName(files[i]);
					// The running executable is kept because it cannot delete itself while it
					// runs; the name match is case-sensitive.
					if (filename == "Uninstall.exe")
					{
						continue;
					}
					// A file that is locked or read-only is skipped silently, so the loop always
					// finishes.
					File.Delete(files[i]);
				}
				catch(Exception e){}
			}
			dir += @"\AskProjectDatasheets";
			try
			{
				// Each data folder is removed recursively on its own, so a missing or locked
				// folder does not stop the others.
				Directory.Delete( dir, true );
			}
			catch(Exception e){}
			
			dir = Directory.GetCurrentDirectory() + @"\DBImages";
			try
			{
				Directory.Delete( dir, true );
			}
			catch(Exception e){}
			
			dir = Directory.GetCurrentDirectory() + @"\Users";
			try
			{
				Directory.Delete( dir, true );
			}
			catch(Exception e){}

			dir = Directory.GetCurrentDirectory() + @"\SealImages";
			try
			{
				Directory.Delete( dir, true );
			}
			catch(Exception e){}

			dir = Directory.GetCurrentDirectory() + @"\Catalogues";
			try
			{
				Directory.Delete( dir, true );
			}
			catch(Exception e){}

			// first delete the shortcut from the desktop
			string linkFile =  System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + @"\AskPro2.lnk";
			try
			{
				File.Delete( linkFile );
			}
			catch(Exception e){}

			// then delete the shortcut from the startmenu
			dir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.StartMenu) + @"\AskPro\AskPro2";
			// Only the inner folder is removed; the parent start-menu folder stays even when
			// empty.
			try
			{
				Directory.Delete( dir, true );
			}
			catch(Exception e){}

			MessageBox.Show("Uninstall completed","AskPro v2.0");
			// The form is shown again before closing so that closing ends the application.
			this.Show();
			this.Close();
		}
	}
}
