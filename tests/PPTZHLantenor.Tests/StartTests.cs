/*
 * Drives the main window through Ui and checks what a user would see: start-up with and without a
 * newer published version, banner changes on tab switch, the About dialog and the close button.
 * Banner identifies the shown banner by one pixel's colour. The update test rewrites version.txt
 * beside the test binaries and changes the current directory, then restores both in finally so
 * later tests see the original state.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace PPTZHLantenor.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Samples one pixel near the banner's top-left corner; the tests compare its ARGB value
        /// rather than whole images.
        /// </summary>
        static Color Banner(MainForm form)
        {
            return ((Bitmap)Ui.Get<PictureBox>(form, "picBanner").Image).GetPixel(5, 5);
        }

        [Fact]
        public void StartShowsBannerAndNoUpdateWhenThePublishedVersionIsNotNewer()
        {
            List<string> texts = new List<string>();
            // With no answers, Ui.Start closes any dialog raised during Shown but still records
            // its text, so an empty list proves no message appeared.
            using (MainForm form = Ui.Start(texts))
            {
                Assert.True(form.Visible);
                Assert.Empty(texts);
                Assert.Equal(Color.White.ToArgb(), Banner(form).ToArgb());
            }
        }

        [Fact]
        public void StartWithNewerPublishedVersionShowsMessageAndRunsUpdater()
        {
            // The updater is started by its bare name from the working folder; this one leaves a mark.
            string published = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "version.txt");
            // Kept so the finally block can put the published version back.
            string before = File.ReadAllText(published);
            string folder = Ui.NewFolder();
            string updater = Path.Combine(folder, "AmosLiOnlineUpdate");
            // The script writes updater.ran into its own working directory, which becomes folder
            // below.
            File.WriteAllText(updater, "#!/bin/sh\necho ran > updater.ran\n");
            // WaitForExit makes sure the file is executable before the form tries to start it.
            Process.Start("chmod", "+x " + updater).WaitForExit();
            string working = Environment.CurrentDirectory;
            try
            {
                File.WriteAllText(published, "99.0.0.0");
                Environment.CurrentDirectory = folder;
                List<string> texts = new List<string>();
                // Ui.Ok presses the message box's accept button, letting Shown go on to start the
                // updater.
                using (MainForm form = Ui.Start(texts, Ui.Ok))
                {
                    Assert.Equal(new[] { "有新的版本更新，升级后方可使用！" }, texts);
                    Assert.True(File.Exists(Path.Combine(folder, "updater.ran")));
                    Assert.True(form.Visible);
                }
            }
            finally
            {
                Environment.CurrentDirectory = working;
                File.WriteAllText(published, before);
            }
        }

        [Fact]
        public void TabsSwitchTheBanner()
        {
            using (MainForm form = Ui.Start())
            {
                TabControl tabs = Ui.Get<TabControl>(form, "tabControl1");
                tabs.SelectedIndex = 1;
                // Compared through ToArgb because Color equality also weighs whether a colour was
                // named, which a pixel read never is.
                Assert.Equal(Color.FromArgb(0xE8, 0xE8, 0xE8).ToArgb(), Banner(form).ToArgb());
                tabs.SelectedIndex = 0;
                Assert.Equal(Color.White.ToArgb(), Banner(form).ToArgb());
            }
        }

        [Fact]
        public void AboutShowsNameVersionAndCopyrightAndOkCloses()
        {
            using (MainForm form = Ui.Start())
            {
                AboutBox about = null;
                List<string> texts = Ui.Click(form, "btnAbout", dialog =>
                {
                    about = (AboutBox)dialog;
                    string all = "";
                    // Joins the text of every direct child control, so the checks hold whichever
                    // label carries each value.
                    foreach (Control control in dialog.Controls) all += control.Text + "\n";
                    Assert.Contains("PPTZHLantenor", all);
                    Assert.Contains("1.0.0.0", all);
                    Assert.Contains("Copyright", all);
                    Ui.Ok(dialog);
                });
                Assert.Equal(new[] { "关于 PPTZHLantenor" }, texts);
                // The dialog is captured so that, after Click returns, the test can show that OK
                // hid it.
                Assert.False(about.Visible);
            }
        }

        [Fact]
        public void CloseEndsTheWindow()
        {
            // No using block, since the close button is expected to dispose the form itself.
            MainForm form = Ui.Start();
            Ui.Click(form, "btnClose");
            Assert.True(form.IsDisposed);
        }
    }
}
