/*
 * Turns a PowerPoint presentation into one tall JPEG, and holds several other helpers of the main
 * form. The long-image button first detects the installed PowerPoint version from the registry and
 * sets a 96-DPI export resolution for it. It then opens the chosen file through the interop
 * application object in `InApp`, exports every slide into a fresh folder under C:\temp1, and
 * renames the exports to zero-padded numbers. For accounts outside the VIP check it also stamps a
 * logo or text watermark on a copy of each slide, then stitches the images top to bottom with
 * `CombineImages`. The handler works through shared form fields (`fullpath`, `path`, `filename`,
 * `fullpathname`, `Inppp`, `OutFileWidth`, `OutFileHeight`). The file also holds a startup update
 * check, a multipart upload with a progress bar, a tab banner switch and a standalone
 * text-and-image watermark builder.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Microsoft.Office.Interop.PowerPoint;
using System.Diagnostics;
using AmosLiOnlineUpdate;
using System.Net;
using System.IO;
using Microsoft.Win32;
using Application = Microsoft.Office.Interop.PowerPoint.Application;
using PPTZHLantenor.Properties;

namespace PPTZHLantenor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Runs once when the form is first shown, so the update check happens before the user can
        /// start any conversion.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            //检查是否有新版
            if (PubMethod.HasUpdate())
            {
                string msg = "有新的版本更新，升级后方可使用！";
                string caption = "信息";
                MessageBoxButtons buttons = MessageBoxButtons.OK;
                DialogResult result;
                // 显示消息框。
                result = MessageBox.Show(msg, caption, buttons);
                // This box shows only an OK button, so this branch is the normal path after the
                // message is acknowledged.
                if (result == DialogResult.OK)
                {
                    ProcessStartInfo info = new ProcessStartInfo();
                    info.FileName = "AmosLiOnlineUpdate";
                    info.Arguments = "";
                    // Starts the updater executable named in `FileName`, looked up by name without
                    // a path or extension.
                    Process proc = System.Diagnostics.Process.Start(info);
                    // `WaitForExit` blocks the UI thread, so the form stays frozen until the
                    // updater process ends.
                    proc.WaitForExit();
                }
            }

        }
        
        /// <summary>
        /// 将请求值，传入各参数。
        /// </summary>
        /// <param name="address">上传地址</param>
        /// <param name="fileNamePath">文件路径</param>
        /// <param name="progressBar">进度条</param>
        /// <returns>服务器返回值，失败时为"0"</returns>
        private string New_Upload_Request(string address, string fileNamePath, ToolStripProgressBar progressBar)
        {
            // Stays empty on success, because the success path returns the server line directly;
            // it only becomes "0" on failure.
            string strBackMsg = "";
            //获取要POST的文件名
            FileStream fileStream = new FileStream(fileNamePath, FileMode.Open, FileAccess.Read);
            // Reads the file in raw chunks; the `finally` block closes both this reader and the
            // underlying stream, also when the success path returns early.
            BinaryReader r = new BinaryReader(fileStream);
            //生成标准数据头及尾部标准加密字符串
            string formdataBoundary = "----" + DateTime.Now.Ticks.ToString("x");
            // Closing delimiter of the multipart body: CRLF, two dashes, the boundary, then two
            // more dashes. The tick count in hex makes the boundary differ from one call to the
            // next.
            byte[] boundaryBytes = System.Text.Encoding.ASCII.GetBytes("\r\n--" + formdataBoundary + "--\r\n");
            StringBuilder sbHeader = new StringBuilder();
            // Single form part named "file", carrying the original file name and sent as raw
            // octets; the file bytes follow right after the blank line that ends these part
            // headers.
            sbHeader.Append("--" + formdataBoundary + "\r\nContent-Disposition: form-data; name=\"file\"; filename=\"" + Path.GetFileName(fileNamePath) + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            string postHeader = sbHeader.ToString();
            // Encoded as UTF-8, so a non-ASCII file name takes more bytes than characters; the
            // byte array's length, not the string's, goes into `ContentLength`.
            byte[] postHeaderBytes = Encoding.UTF8.GetBytes(postHeader);
            //公共的请求头，包含Post地址，容量大小等。
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(new Uri(address));
            request.Method = "POST";
            // With write buffering off, `HttpWebRequest` needs `ContentLength` set before the body
            // is written, and the bytes written must match it exactly.
            request.AllowWriteStreamBuffering = false;
            // The timeout is in milliseconds, so 300000 gives five minutes.
            request.Timeout = 300000;
            request.ContentType = "multipart/form-data; boundary=" + formdataBoundary;
            // Total body size is the part header, then the file, then the closing boundary, which
            // is the exact order they are written below.
            long length = fileStream.Length + postHeaderBytes.Length + boundaryBytes.Length;// 请求头部信息   
            request.ContentLength = length;
            try
            {

                //传值开始
                progressBar.Maximum = Int32.MaxValue;
                progressBar.Minimum = 0;
                progressBar.Value = 0;
                //设置每次传输的字节数为4096，每次上传4096
                int bufferLength = 4096;
                byte[] buffer = new byte[bufferLength];
                long offset = 0; //总共上传字节数
                // The first chunk is read before the request stream is opened, so an empty file
                // skips the loop and sends only the header and the closing boundary.
                int size = r.Read(buffer, 0, bufferLength);

                // Opening the request stream connects to the server; a network failure here lands
                // in the catch block and yields "0".
                Stream postStream = request.GetRequestStream();
                //发送请求头数据
                postStream.Write(postHeaderBytes, 0, postHeaderBytes.Length);
                while (size > 0)
                {
                    postStream.Write(buffer, 0, size);
                    offset += size;
                    // Integer division gives a whole multiplier, so progress never passes
                    // `Maximum`. Example: a 1,000,000-byte body gives 2147 per byte, and the full
                    // body maps to 2,147,000,000.
                    progressBar.Value = (int)(offset * (Int32.MaxValue / length)); // 设置进度条

                    // The upload loop runs on the UI thread, so `DoEvents` lets the form repaint
                    // the progress bar between 4096-byte chunks.
                    System.Windows.Forms.Application.DoEvents();//不休眠会发生特殊问题
                    size = r.Read(buffer, 0, bufferLength);
                }

                //发送尾部信息
                postStream.Write(boundaryBytes, 0, boundaryBytes.Length);
                postStream.Close();
                // The server's reply is only fetched after the request stream is closed, which
                // ends the body.
                WebResponse response = request.GetResponse();
                Stream s = response.GetResponseStream();
                StreamReader sr = new StreamReader(s);
                // Only the first line of the reply is kept; an empty reply gives null, which is
                // returned as is.
                string returnstring = sr.ReadLine();
                s.Close();
                sr.Close();
                // The literal reply "error" is turned into the same "0" that the catch block
                // produces for exceptions.
                if (returnstring == "error")
                {
                    strBackMsg = "0";
                }
                else
                {
                    return returnstring;
                }
            }
            catch
            {
                strBackMsg = "0";
            }
            finally
            {
                // Runs on every exit, including the direct return of the server reply.
                fileStream.Close();
                r.Close();
            }
            return strBackMsg;
        }




        /// <summary>
        /// 读取注册表中PowerPoint版本号
        /// </summary>
        /// <returns></returns>
        public string PDOfficeB()
        {
            // Stays empty when none of the checked keys leads to an existing POWERPNT.exe, and
            // callers treat "" as "PowerPoint not found".
            string str = "";
            //检测Office版本2003，2007，2010，2013
            RegistryKey localMachine = Microsoft.Win32.Registry.LocalMachine;

            // Each key is opened under HKLM by Office version number; `OpenSubKey` returns null
            // for a key that is not there, which the checks below test.
            RegistryKey officeKey2013 = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\15.0\PowerPoint\InstallRoot\");
            RegistryKey officeKey2010 = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\14.0\PowerPoint\InstallRoot\");
            RegistryKey officeKey2003 = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\11.0\PowerPoint\InstallRoot\");
            RegistryKey officeKey2007 = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\12.0\PowerPoint\InstallRoot\");
            RegistryKey officeKey97 = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\8.0\PowerPoint\InstallRoot\");
            RegistryKey officeKey2000 = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\9.0\PowerPoint\InstallRoot\");
            var officeKeyxp = localMachine.OpenSubKey(@"SOFTWARE\Microsoft\Office\10.0\PowerPoint\InstallRoot\");
            //判断版本是否安装
            //97
            if (officeKey97 != null)
            {
                // The stored Path is joined to "POWERPNT.exe" with no separator added, so a match
                // needs a value that ends in a backslash.
                string installPath = officeKey97.GetValue("Path").ToString();
                if (File.Exists(installPath + "POWERPNT.exe"))
                {
                    str = "97";

                }
            }
            //2000
            if (officeKey2000 != null)
            {
                string installPath = officeKey2000.GetValue("Path").ToString();
                if (File.Exists(installPath + "POWERPNT.exe"))
                {
                    str = "2000";
                } 
            }
            // 2003
            if (officeKey2003 != null)
            {
                string installPath = officeKey2003.GetValue("Path").ToString();
                if (File.Exists(installPath + "POWERPNT.exe"))
                {
                    str = "2003";
                }

            }
            //xp
            if (officeKeyxp != null)
            {
                string installPath = officeKeyxp.GetValue("Path").ToString();
                if (File.Exists(installPath + "POWERPNT.exe"))
                {
                    str = "xp";
                }

            }
            //2007
            if (officeKey2007 != null)
            {
                string installPath = officeKey2007.GetValue("Path").ToString();
                if (File.Exists(installPath + "POWERPNT.exe"))
                {
                    str = "2007";
                }

            }

            //2010
            if (officeKey2010 != null)
            {
                string installPath = officeKey2010.GetValue("Path").ToString();
                if (File.Exists(installPath + "POWERPNT.exe"))
                {
                    str = "2010";
                }

            }
            //2013
            if (officeKey2013 != null)
            {
                string installPath = officeKey2013.GetValue("Path").ToString();
                if (File.Exists(installPath + "POWERPNT.exe"))
                {
                    str = "2013";
                }

            }
            // Each later match overwrites earlier ones, so the result is the last version found in
            // the check order 97, 2000, 2003, xp, 2007, 2010, 2013. For example, if both the 11.0
            // and 10.0 keys match, the result is "xp".
            return str;
        }



        //索引改变获得背景图
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Clears any status left over from the previous tab.
            this.toolStripStatusLabel3.Text = "";

            // Only indices 0 and 1 change the banner; any other tab keeps the current image.
            switch (this.tabControl1.SelectedIndex)
            {
                case 0:
                    this.picBanner.Image = Resources.banner1;
                    break;
                case 1:
                    this.picBanner.Image = Resources.banner2;
                    break;
            }
        }




        /// <summary>
        /// Stacks images in array order on one canvas and saves it as JPEG. Vertical (the default)
        /// sums the heights and takes the widest width; Horizontal sums the widths and takes the
        /// tallest height. Example: three 960x720 slides stacked vertically give a 960x2160 canvas
        /// with tops at 0, 720 and 1440.
        /// </summary>
        private void CombineImages(FileInfo[] files, string toPath, ImageMergeOrientation mergeType = ImageMergeOrientation.Vertical)
        {
            // Each file is opened once to measure it, and closed again before drawing.
            var images = (from f in files select Image.FromFile(f.FullName)).ToList();
            // An empty array makes `Max` throw, so callers must pass at least one file.
            int width = mergeType == ImageMergeOrientation.Horizontal ? images.Sum(img => img.Width) : images.Max(img => img.Width);
            int height = mergeType == ImageMergeOrientation.Vertical ? images.Sum(img => img.Height) : images.Max(img => img.Height);
            // The measuring pass keeps no handles open, so each file is loaded again when it is
            // drawn.
            images.ForEach(img => img.Dispose());
            // The canvas takes the default pixel format of `Bitmap`; narrower images leave the
            // background color showing on their right (vertical) or bottom (horizontal).
            Bitmap bitmap = new Bitmap(width, height);
            Graphics graphic = Graphics.FromImage(bitmap);
            // Fills the whole canvas first, so gaps next to smaller images get this system color
            // instead of the default empty pixels.
            graphic.Clear(System.Drawing.SystemColors.AppWorkspace);
            // These starting values are replaced once the first image is drawn; afterwards they
            // hold the running edge where the next image starts.
            int iX = width;
            int iY = height;
            int i = 0;
            foreach (FileInfo fileInfo in files)
            {
                Image img = Image.FromFile(fileInfo.FullName);
                // The first image always goes at the origin, whatever the orientation, and sets
                // both running edges from its own size.
                if (i == 0)
                {
                    graphic.DrawImage(img, new Point(0, 0));
                    i++;
                    iX = img.Width;
                    iY = img.Height;
                }
                else
                {
                    // Each later image starts at the far edge of everything drawn so far along the
                    // chosen axis, and the edge then moves on by its size.
                    switch (mergeType)
                    {
                        case ImageMergeOrientation.Horizontal:
                            graphic.DrawImage(img, new Point(iX, 0));
                            iX += img.Width;
                            break;
                        case ImageMergeOrientation.Vertical:
                            graphic.DrawImage(img, new Point(0, iY));
                            iY += img.Height;
                            break;
                        default:
                            // Only reached from the second image on, so a one-file call with an
                            // unknown orientation still saves a picture.
                            throw new ArgumentOutOfRangeException("mergeType");
                    }
                }
                img.Dispose();
            }
            graphic.Dispose();
            // Always saved as JPEG, whatever extension `toPath` has.
            bitmap.Save(toPath, System.Drawing.Imaging.ImageFormat.Jpeg);
            bitmap.Dispose();

        }

        /// <summary>
        /// Full long-image flow: set the export DPI, pick a .ppt/.pptx, pass the login dialog,
        /// export the slides to a fresh temp folder, number them in creation order, optionally
        /// watermark them, ask where to save, then stitch them vertically.
        /// </summary>
        private void btnLongImage_Click(object sender, EventArgs e)
        {
            RegistryHelper rh = new RegistryHelper();
            string officeSV = "";
            //获取Office版本
            try
            {
                // The version string picks which per-user Options key gets the export resolution;
                // other versions and "" leave the registry untouched.
                officeSV = PDOfficeB(); //office是否安装
                if (officeSV != "")
                {
                    if (officeSV == "2007")
                    {
                        // Writes 96 for PowerPoint 12.0 under HKCU, the same 96 that the pixel
                        // size below is computed with.
                        rh.SetRegistryData(Registry.CurrentUser, @"Software\Microsoft\Office\12.0\PowerPoint\Options", "ExportBitmapResolution", "96");
                    }

                    if (officeSV == "2010")
                    {
                        rh.SetRegistryData(Registry.CurrentUser, @"Software\Microsoft\Office\14.0\PowerPoint\Options", "ExportBitmapResolution", "96");
                    }
                    if (officeSV == "2013")
                    {
                        rh.SetRegistryData(Registry.CurrentUser, @"Software\Microsoft\Office\15.0\PowerPoint\Options", "ExportBitmapResolution", "96");
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure from the registry step leaves the click handler here, before the
                // file dialog opens.
                throw ex;
            }


            this.toolStripProgressBar1.Visible = true;
            OpenFileDialog Opfile = new OpenFileDialog();
            Opfile.RestoreDirectory = true;
            Opfile.CheckFileExists = true;

            // Only .pptx and .ppt files are offered, and `CheckFileExists` rejects names that do
            // not exist.
            Opfile.Filter = "PowerPoint Presentation (*.pptx,*.ppt)|*.pptx;*.ppt";

            if (Opfile.ShowDialog() == DialogResult.OK)
            {
                txtLongImagePath.Text = Opfile.FileName;
                Opfile.InitialDirectory = Path.GetDirectoryName(Opfile.FileName);

                // Fixed root for all runs; each run makes its own subfolder inside it, so earlier
                // runs' folders stay in place.
                fullpath = (@"C:\temp1");
                if (!Directory.Exists(fullpath))
                {
                    Directory.CreateDirectory(fullpath);
                }
                //从Loginform窗口获取Rtext1值
                if (txtLongImagePath.Text != null)
                {
                    // The login form supplies `Rtext1` and `Rtext2`, which decide below whether
                    // the export runs at all.
                    LoginForm loginform = new LoginForm();
                    loginform.Show();
                    // Hiding the form after `Show` is what lets `ShowDialog` run on the same
                    // instance, since `ShowDialog` refuses a form that is already visible.
                    loginform.Visible = false;
                    // Cancelling the dialog or leaving `Rtext2` empty falls through to the
                    // "cancelled" status at the end.
                    if (loginform.ShowDialog() == DialogResult.OK && loginform.Rtext2 != "")
                    {
                        //Vip
                        if (LoginInfo.CurrentUser.AccountVIP != "免费会员" && LoginInfo.CurrentUser.AccountVIP != "注册用户")
                        {
                            //判断是否有PPT
                            if (InApp == null)
                            {
                                // The message is shown and the handler returns, so nothing is
                                // exported while the PowerPoint application object is missing.
                                MessageBox.Show("没有找到PPT或者已经转换过，是否重新转换", "提示：");
                                return;
                            }
                            string PPtSourcePath = txtLongImagePath.Text;
                            try
                            {
                                // The arguments open the file read-only, as untitled and without a
                                // window, so PowerPoint shows nothing and the source file is not
                                // changed.
                                Inppp = InApp.Presentations.Open(PPtSourcePath,
                                    Microsoft.Office.Core.MsoTriState.msoTrue,
                                    Microsoft.Office.Core.MsoTriState.msoTrue,
                                    Microsoft.Office.Core.MsoTriState.msoFalse);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                                return;
                            }

                            // Slide size comes in points (72 per inch) and becomes pixels at 96
                            // DPI. Example: a 720x540-point slide exports at 960x720.
                            float width = Convert.ToSingle(Inppp.PageSetup.SlideWidth) / 72 * 96;
                            float height = Convert.ToSingle(Inppp.PageSetup.SlideHeight) / 72 * 96;
                            int m = 0;
                            Random ran = new Random();
                            // The random number keeps run folders apart when several runs happen
                            // on the same day.
                            int RandKey = ran.Next();
                            DateTime now = DateTime.Now;
                            // Year, month and day are joined with no zero padding, so single-digit
                            // months and days take one character.
                            string riqi = now.Year.ToString() + now.Month.ToString() + now.Day;
                            // The per-run folder; `path1` below is the same path with a trailing
                            // separator, for building file names inside it.
                            path = fullpath + Path.DirectorySeparatorChar + "Lantenor" + RandKey + "_" + riqi;
                            string path1 = path + Path.DirectorySeparatorChar;
                            

                            // The run name is stored in the shared `filename` field; nothing in
                            // this handler reads it again.
                            filename = "Lantenor" + RandKey + "_" + riqi;
                            // When `Rtext1` is "N" nothing is exported and no save dialog opens.
                            if (loginform.Rtext1 != "N")
                            {
                                try
                                {
                                    if (!Directory.Exists(path))
                                    {
                                        Directory.CreateDirectory(path);
                                    }

                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }

                                // Slides are exported in presentation order as 0.jpg, 1.jpg and so
                                // on; `DoEvents` keeps the status label repainting during the
                                // synchronous loop.
                                foreach (Slide slide in Inppp.Slides)
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                    fullpathname = fullpath + Path.DirectorySeparatorChar + "Lantenor" + RandKey + "_" + riqi + Path.DirectorySeparatorChar + m + ".jpg";
                                    // The target path is rebuilt here to the same folder as
                                    // `path`, and each export is sized to the 96-DPI pixel
                                    // dimensions worked out above.
                                    slide.Export(fullpathname, ".jpg", (int)width, (int)height);
                                    this.toolStripStatusLabel3.Text = "正在导出幻灯片" + m;
                                    m++;
                                }
                                //修改文件名，按创建时间顺序排序
                                //创建一个DirectoryInfo实例
                                DirectoryInfo TheFolder = new DirectoryInfo(@path);
                                int num1 = 0;      //定义一个变量，作为文件名称
                                // Every file in the run folder is taken, so the folder must hold
                                // only this run's exports.
                                FileInfo[] images = TheFolder.GetFiles("*.*");   //模糊匹配的方法，用*表示文件名，所有的都进行匹配

                                // Puts the exports in creation order, which follows slide order
                                // because they were written one after another.
                                SortAsFileCreationTime(ref images);

                                // Renames the files to three-digit numbers (000.jpg, 001.jpg and
                                // so on) so that name order matches slide order; unpadded names
                                // would put 10.jpg before 2.jpg.
                                for (int i = 0; i < images.Length; i++)
                                {
                                    string OrSourcePath = path1 + images[i].Name;//原始地址
                                    // The stream and the image are both disposed inside this
                                    // block, so the file is unlocked before `File.Move` renames
                                    // it.
                                    using (FileStream fs = new FileStream(@OrSourcePath,
                                                             System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                    {
                                        // Only the last image's size stays in `OutFileWidth` and
                                        // `OutFileHeight`; nothing in this handler uses them
                                        // afterwards.
                                        Image image = Image.FromStream(fs);
                                        OutFileWidth = image.Width;     // 原始图片的宽
                                        OutFileHeight = image.Height;
                                        image.Dispose();
                                    }
                                    // The format pads to three digits, so 0 becomes "000" and 12
                                    // becomes "012"; from 1000 slides on, names grow to four
                                    // digits.
                                    File.Move(path1 + images[i].Name, path1 + string.Format("{0,3:000}", num1) + ".jpg"); // 移动文件名重命名
                                    num1++;

                                }

                                this.toolStripStatusLabel3.Text = "正在合成长图，请稍等……";
                                SaveFileDialog dlg = new SaveFileDialog();
                                dlg.Filter = "图片格式 (*.Jpeg,*.jpg)|*.Jpeg;*.jpg";
                                dlg.RestoreDirectory = true;
                                // Cancelling this dialog leaves the numbered exports in the temp
                                // folder and shows no status message on this branch.
                                if (dlg.ShowDialog() == DialogResult.OK)
                                {
                                    string Result = dlg.FileName;
                                    // Only top-level .jpg files are stitched, sorted by creation
                                    // time once more, in the vertical default.
                                    FileInfo[] images3 = new DirectoryInfo(@path).GetFiles("*.jpg", SearchOption.TopDirectoryOnly);
                                    SortAsFileCreationTime(ref images3);
                                    CombineImages(images3, Result);
                                    MessageBox.Show("导出成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    this.toolStripStatusLabel3.Text = "长图合成完毕。";
                                }
                            }
                        }
                        //免费会员或者注册用户导出
                        else
                        {
                            //判断是否有PPT
                            if (InApp == null)
                            {
                                MessageBox.Show("没有找到PPT或者已经转换过，是否重新转换", "提示：");
                                return;
                            }
                            // This branch repeats the export and renaming above and then adds a
                            // watermark pass; the stitched image is built from the watermarked
                            // copies.
                            string PPtSourcePath = txtLongImagePath.Text;
                            try
                            {
                                Inppp = InApp.Presentations.Open(PPtSourcePath, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse);
                            }
                            catch (Exception ex)
                            {
                                MessageBox.Show(ex.Message);
                                return;
                            }

                            // Same points-to-96-DPI conversion as the other branch.
                            float width = Convert.ToSingle(Inppp.PageSetup.SlideWidth) / 72 * 96;
                            float height = Convert.ToSingle(Inppp.PageSetup.SlideHeight) / 72 * 96;

                            int m = 0;

                            Random ran = new Random();
                            int RandKey = ran.Next();
                            DateTime now = DateTime.Now;
                            string riqi = now.Year.ToString() + now.Month + now.Day;
                            path = @fullpath + Path.DirectorySeparatorChar + "Lantenor" + RandKey + "_" + riqi;
                            string path1 = path + Path.DirectorySeparatorChar;
                            // The watermarked copies go to a sibling folder with a "_mark" suffix,
                            // so the originals and the copies keep the same numbered names.
                            string path2 = path + "_mark";

                            filename = "Lantenor" + RandKey + "_" + riqi;
                            //从Loginform窗口获取Rtext1值
                            if (loginform.Rtext1 != "N")
                            {
                                // Both folders are created before any export, because the
                                // watermark step writes into `path2`.
                                try
                                {
                                    if (!Directory.Exists(path))
                                    {
                                        Directory.CreateDirectory(path);
                                    }
                                    if (!Directory.Exists(path2))
                                    {
                                        Directory.CreateDirectory(path2);
                                    }

                                }
                                catch (Exception ex)
                                {
                                    throw ex;
                                }

                                foreach (Slide slide in Inppp.Slides)
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                    fullpathname = fullpath + Path.DirectorySeparatorChar + "Lantenor" + RandKey + "_" + riqi + Path.DirectorySeparatorChar + m + ".jpg";
                                    slide.Export(fullpathname, ".jpg", (int)width, (int)height);
                                    this.toolStripStatusLabel3.Text = "正在导出幻灯片" + m;

                                    m++;
                                }
                                //修改文件名，按创建时间顺序排序
                                //创建一个DirectoryInfo实例
                                DirectoryInfo TheFolder = new DirectoryInfo(@path);
                                int num1 = 0;      //定义一个变量，作为文件名称
                                FileInfo[] images = TheFolder.GetFiles("*.*");   //模糊匹配的方法，用*表示文件名，所有的都进行匹配

                                // The same creation-time sort and three-digit renaming as the
                                // other branch give the numbered names that the watermark loop
                                // builds below.
                                SortAsFileCreationTime(ref images);

                                for (int i = 0; i < images.Length; i++)
                                {
                                    string OrSourcePath = path1 + images[i].Name;//原始地址
                                    using (FileStream fs = new FileStream(@OrSourcePath,
                                                             System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                    {
                                        Image image = Image.FromStream(fs);
                                        OutFileWidth = image.Width;     // 原始图片的宽
                                        OutFileHeight = image.Height;
                                        image.Dispose();
                                    }
                                    File.Move(path1 + images[i].Name, path1 + string.Format("{0,3:000}", num1) + ".jpg"); // 移动文件名重命名
                                    num1++;

                                }


                                //为图片添加logo
                                //新文件的文件名
                                int num2 = 0;
                                // The listing only sets the number of passes; each pass opens the
                                // file by its running number (`num2`), not by `nextFile`.
                                foreach (System.IO.FileInfo nextFile in TheFolder.GetFiles())
                                {
                                    // The source slide and the watermarked copy share the
                                    // three-digit name, for example 003.jpg in both folders.
                                    string slidePath = path1 + string.Format("{0,3:000}", num2) + ".jpg";
                                    string markPath = path2 + Path.DirectorySeparatorChar + string.Format("{0,3:000}", num2) + ".jpg";
                                    // A logo.jpg next to the executable picks the picture
                                    // watermark; without it, a fixed text watermark is used.
                                    string logoPath = System.Windows.Forms.Application.StartupPath + Path.DirectorySeparatorChar + "logo.jpg";
                                    using (FileStream fs = new FileStream(slidePath,
                                                             System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                    {
                                        Image img = Image.FromStream(fs);

                                        // The extension check is case-sensitive, so a file ending
                                        // ".JPG" gets no watermarked copy.
                                        if (Path.GetExtension(nextFile.Name) == ".jpg") //判断是否是jpg格式
                                        {
                                            if (File.Exists(logoPath))
                                            {
                                                Image img1 = Image.FromFile(slidePath);
                                                // Called with the loaded slide, the destination in
                                                // the mark folder, the logo path and the numbers 9,
                                                // 50 and 5; the copy in `path2` is what gets
                                                // stitched later.
                                                ImageWaterMarkPic(img1, markPath, logoPath, 9, 50, 5);
                                                img1.Dispose();
                                            }
                                            else
                                            {
                                                Image img1 = Image.FromFile(slidePath);
                                                // Text fallback with the font name given here and
                                                // the numbers 9, 80 and 20, also written to the mark
                                                // folder.
                                                ImageWaterMarkText(img1, markPath, "@示例网站", 9, 80, "微软雅黑", 20);
                                                img1.Dispose();

                                            }
                                        }
                                        img.Dispose();
                                    }
                                    toolStripStatusLabel3.Text = "导出完成";
                                    num2++;
                                }
                                toolStripStatusLabel3.Text = "正在合成长图，请稍等……";
                                SaveFileDialog dlg = new SaveFileDialog();
                                dlg.Filter = "图片格式 (*.Jpeg,*.jpg)|*.Jpeg;*.jpg";
                                dlg.RestoreDirectory = true;
                                if (dlg.ShowDialog() == DialogResult.OK)
                                {
                                    string Result = dlg.FileName;
                                    // Stitches the watermarked copies from `path2`, not the plain
                                    // exports in `path`.
                                    FileInfo[] images3 = new DirectoryInfo(@path2).GetFiles("*.jpg", SearchOption.TopDirectoryOnly);
                                    SortAsFileCreationTime(ref images3);
                                    CombineImages(images3, Result);
                                    MessageBox.Show("导出成功", "提示", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                                    this.toolStripStatusLabel3.Text = "长图合成完毕。";
                                }
                                else
                                {
                                    // The save dialog was cancelled; the exported and watermarked
                                    // files stay in the temp folders.
                                    toolStripStatusLabel3.Text = "用户终止或取消。";
                                }
                            }
                        }
                    }
                    else
                    {
                        // Reached when the login dialog is not confirmed or `Rtext2` is empty.
                        toolStripStatusLabel3.Text = "用户终止或取消。";
                    }

                }
            }
        }
        /// <summary>
        /// 生成图片水印
        /// </summary>
        /// <param name="rSrcImgPath">原图路径</param>
        /// <param name="rMarkImgPath">水印图片路径</param>
        /// <param name="rMarkText">水印文字</param>
        /// <param name="rDstImgPath">目标图片路径</param>
        public void BuildWatermark(string rSrcImgPath, string rMarkImgPath,
                                    string rMarkText, string rDstImgPath)
        {
            //图片太大转换成32bit再生成图片水印,将图片转化成24位
            System.Drawing.Image rImg = System.Drawing.Image.FromFile(rSrcImgPath);

            // The source is redrawn at its own pixel size onto a 24-bit bitmap at 72 DPI, which is
            // the canvas for the text step.
            int imgWidth = rImg.Width;
            int imgHeight = rImg.Height;

            //24位位图
            System.Drawing.Bitmap rBitmap = new System.Drawing.Bitmap(imgWidth, imgHeight,
                                                System.Drawing.Imaging.PixelFormat.Format24bppRgb);
            //设定分辨率保证绘图的精细度
            rBitmap.SetResolution(72, 72);
            //从指定图像创建一个Graphics实例，作为画布
            System.Drawing.Graphics rGraph = System.Drawing.Graphics.FromImage(rBitmap);

            //加载图片水印
            System.Drawing.Image rImgWatermark = new System.Drawing.Bitmap(rMarkImgPath);
            // The logo's own size; it is kept unless the source is narrower or shorter, as checked
            // below.
            int wmWidth = rImgWatermark.Width;//水印图片宽
            int wmHeight = rImgWatermark.Height;

            //设置高质量插值法
            rGraph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
            //绘图
            rGraph.DrawImage(rImg, new System.Drawing.Rectangle(0, 0, imgWidth, imgHeight),
                0, 0, imgWidth, imgHeight, System.Drawing.GraphicsUnit.Pixel);

            // Font sizes tried from largest to smallest; the first one whose measured text is
            // narrower than the image is kept.
            int[] sizes = new int[] { 16, 14, 12, 10, 8, 6, 4 };//字体大小
            System.Drawing.Font crFont = null;
            System.Drawing.SizeF crSize = new System.Drawing.SizeF();
            // When no size fits, the loop ends with the 4-point font, so the text is still drawn
            // and may overflow the sides.
            for (int i = 0; i < sizes.Length; i++)
            {
                crFont = new System.Drawing.Font("arial", sizes[i], System.Drawing.FontStyle.Bold);
                crSize = rGraph.MeasureString(rMarkText, crFont);//测量出字符串的大小
                // Both widths are cast to `ushort` before they are compared.
                if ((ushort)crSize.Width < (ushort)imgWidth)//水印文字宽度<图好宽度就推出循环
                    break;
            }

            // Example: a 720-pixel-high image gives 36 pixels, so the text's vertical midpoint
            // sits 36 pixels above the bottom edge.
            int yPixlesFromBottom = (int)(imgHeight * 0.05);//文字距底部距离5%
            //基线Y坐标
            float yPosFromBottom = ((imgHeight - yPixlesFromBottom) - (crSize.Height / 2));
            // With centered alignment, this x value is the text's horizontal midpoint.
            float xCenterOfImg = (imgWidth / 2);//文字中心坐标

            System.Drawing.StringFormat StrFormat = new System.Drawing.StringFormat();//Stringformat 类 提供了文本布局信息(如对齐，方向和制表)与操作(如度量和命中测试)
            StrFormat.Alignment = System.Drawing.StringAlignment.Center;//文字排列与基准点，这里左右居中
            // Black at alpha 153, drawn one pixel right and down, as a shadow under the white
            // text.
            System.Drawing.SolidBrush semiTransBrush2 =
                //新建实色画笔，Alpha值=153
                    new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(153, 0, 0, 0));
            //加水印文字（黑色阴影）
            rGraph.DrawString(rMarkText, crFont, semiTransBrush2,
                new System.Drawing.PointF(xCenterOfImg + 1, yPosFromBottom + 1), StrFormat);

            // White at alpha 153, drawn at the exact position on top of the shadow.
            System.Drawing.SolidBrush semiTransBrush =
                    new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(153, 255, 255, 255));
            //加水印文字(白色)
            rGraph.DrawString(rMarkText, crFont, semiTransBrush,
                new System.Drawing.PointF(xCenterOfImg, yPosFromBottom), StrFormat);

            //保存为32位位图
            System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(rBitmap);
            // The copy goes back to the source's DPI after the canvas was set to 72 DPI.
            bitmap.SetResolution(rImg.HorizontalResolution, rImg.VerticalResolution);
            System.Drawing.Graphics draw = System.Drawing.Graphics.FromImage(bitmap);
            //制作透明图片水印
            System.Drawing.Imaging.ImageAttributes ia = new System.Drawing.Imaging.ImageAttributes();
            System.Drawing.Imaging.ColorMap cm = new System.Drawing.Imaging.ColorMap();
            // Pure green pixels (0,255,0) in the logo become fully transparent, so a green
            // background in the logo file drops out.
            cm.OldColor = System.Drawing.Color.FromArgb(255, 0, 255, 0);
            cm.NewColor = System.Drawing.Color.FromArgb(0, 0, 0, 0);

            System.Drawing.Imaging.ColorMap[] remapTable = { cm };
            // Remap and matrix both apply to bitmaps only, which covers the logo `DrawImage` call
            // below.
            ia.SetRemapTable(remapTable, System.Drawing.Imaging.ColorAdjustType.Bitmap);

            // The identity matrix with 0.3 on the alpha diagonal keeps the colors and scales every
            // pixel's opacity to 30 percent.
            float[][] colorMatrixElements = {   
                new float[] {1, 0, 0.0f, 0.0f, 0.0f},//乘以红色分量
                new float[] {0, 1, 0.0f, 0.0f, 0.0f},//乘以绿色分量
                new float[] {0, 0.0f, 1, 0.0f, 0.0f},//乘以蓝色分量
                new float[] {0.0f, 0.0f, 0.0f, 0.3f, 0.0f},//乘以alpha分量（使用0.3就ok了）
                new float[] {0.0f, 0.0f, 0.0f, 0.0f, 1}//乘以归和分量
            };
            System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix(colorMatrixElements);

            ia.SetColorMatrix(colorMatrix,
                System.Drawing.Imaging.ColorMatrixFlag.Default,
                System.Drawing.Imaging.ColorAdjustType.Bitmap);

            //调整水印大小

            int rWidth;
            int rHeight;
            // A logo as wide as the image or wider is shrunk to the image width minus 10, keeping
            // its aspect ratio. Example: 150-wide image and 200x80 logo give 140x56.
            if (imgWidth <= wmWidth)//不加这个判断，图片太小会出错，会一直循环
            {
                rWidth = imgWidth - 10;
                rHeight = rWidth * wmHeight / wmWidth;
            }
            else if (imgHeight <= wmHeight)
            {
                // The height case is only checked when the width already fits, and works the same
                // way on the other axis.
                rHeight = imgHeight - 10;
                rWidth = rHeight * wmWidth / wmHeight;
            }
            else
            {
                // A logo smaller than the image on both axes is drawn at its own size.
                rWidth = wmWidth;
                rHeight = wmHeight;
            }

            // Top-right corner with a 10-pixel margin. Example: a 960-wide image and a 200-wide
            // logo put its left edge at 750.
            int xPosOfWm = imgWidth - rWidth - 10;//图片坐标
            int yPosOfWm = 10;
            draw.DrawImage(rImgWatermark, new System.Drawing.Rectangle(xPosOfWm, yPosOfWm, rWidth, rHeight),
                         0, 0, wmWidth, wmHeight, System.Drawing.GraphicsUnit.Pixel, ia);


            // The source file's image is disposed before the save, so the output may use the same
            // path as the source.
            rImg.Dispose();
            // From here `rImg` refers to the composed copy, which is what gets saved.
            rImg = bitmap;
            rGraph.Dispose();
            draw.Dispose();

            // Always saved as JPEG, so the 30-percent logo and the semi-transparent text are
            // blended into the pixels.
            rImg.Save(rDstImgPath, System.Drawing.Imaging.ImageFormat.Jpeg);
            rImg.Dispose();
            rImgWatermark.Dispose();
        }
    }
}
