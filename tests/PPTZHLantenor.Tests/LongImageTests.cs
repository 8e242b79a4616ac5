/*
 * Tests for the long-image tab, which exports a deck's slides as JPEGs into a Lantenor* folder,
 * stacks them into one tall image and, for a free account, marks each slide. They also call
 * MainForm's watermark, Office detection and file sorting methods directly. LongImage switches the
 * process working directory for the length of the click and then restores it. AccountService.Tier
 * is static state: the paid-account test changes it and sets it back in a finally block.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SignIn;
using Xunit;

namespace PPTZHLantenor.Tests
{
    public class LongImageTests
    {
        /// <summary>Clicks btnLongImage on the long-image tab from a working folder of its own, as a user started there.</summary>
        static List<string> LongImage(MainForm form, string dir, params Action<Form>[] answers)
        {
            // The working directory is process-wide, so it is saved here and restored in finally
            // even if the click throws.
            string working = Environment.CurrentDirectory;
            Environment.CurrentDirectory = dir;
            try
            {
                // Index 1 is the second tab, the one holding btnLongImage.
                Ui.Get<TabControl>(form, "tabControl1").SelectedIndex = 1;
                return Ui.Click(form, "btnLongImage", answers);
            }
            finally
            {
                Environment.CurrentDirectory = working;
            }
        }

        static string Status(MainForm form)
        {
            // The long-image tab reports to the third label, so it can be checked apart from the
            // converter's status.
            return Ui.Get<StatusStrip>(form, "statusStrip1").Items["toolStripStatusLabel3"].Text;
        }

        static void AssertColour(int rgb, Color pixel)
        {
            // Splits rgb into its bytes and allows 8 either way to absorb JPEG loss; 0xffe0c0
            // gives R 255, G 224, B 192, so R may range from 247 to 263.
            Assert.InRange(pixel.R, (rgb >> 16) - 8, (rgb >> 16) + 8);
            Assert.InRange(pixel.G, ((rgb >> 8) & 0xFF) - 8, ((rgb >> 8) & 0xFF) + 8);
            Assert.InRange(pixel.B, (rgb & 0xFF) - 8, (rgb & 0xFF) + 8);
        }

        /// <summary>How many pixels in the box stand out from the colour rgb.</summary>
        static int Marked(Bitmap image, Rectangle box, int rgb)
        {
            int count = 0;
            // Right and Bottom are exclusive, so a 190 x 70 box covers exactly 13,300 pixels.
            for (int x = box.Left; x < box.Right; x++)
                for (int y = box.Top; y < box.Bottom; y++)
                {
                    Color pixel = image.GetPixel(x, y);
                    // A pixel counts when its summed channel difference exceeds 60: against
                    // 0xffe0c0, a pixel of (200, 224, 192) differs by 55 and is not counted, while
                    // (190, 224, 192) differs by 65 and is.
                    if (Math.Abs(pixel.R - (rgb >> 16)) + Math.Abs(pixel.G - ((rgb >> 8) & 0xFF)) + Math.Abs(pixel.B - (rgb & 0xFF)) > 60) count++;
                }
            return count;
        }

        static Bitmap Solid(int width, int height, Color colour)
        {
            Bitmap bitmap = new Bitmap(width, height);
            // The Graphics is disposed before the bitmap is returned; the caller owns the bitmap.
            using (Graphics graphics = Graphics.FromImage(bitmap)) graphics.Clear(colour);
            return bitmap;
        }

        [Fact]
        public void LongImageOfAFreeAccountHasTheTextMarkOnEverySlideInSlideOrder()
        {
            string dir = Ui.NewFolder();
            using (MainForm form = Ui.Start())
            {
                // One answer is passed for each window the click opens, in order: the deck, the
                // sign-in, the save path and the closing message.
                List<string> texts = LongImage(form, dir, Ui.File(Ui.Data("deck169.pptx")), Ui.SignIn("user", "secret"), Ui.File(Path.Combine(dir, "long.jpg")), Ui.Ok);
                Assert.Equal("导出成功", texts.Last());
                Assert.Equal(Ui.Data("deck169.pptx"), Ui.Get<TextBox>(form, "txtLongImagePath").Text);
            }
            // Exactly one folder must be unmarked; its marked copies sit in the same name with
            // _mark appended.
            string slides = Directory.GetDirectories(Path.Combine(dir, "C:\\temp1"), "Lantenor*").Single(d => !d.EndsWith("_mark"));
            // Slides are numbered with three digits from 000. OrderBy makes the check independent
            // of the order the folder lists them in.
            Assert.Equal(new[] { "000.jpg", "001.jpg" }, Directory.GetFiles(slides).Select(Path.GetFileName).OrderBy(n => n));
            Assert.Equal(new[] { "000.jpg", "001.jpg" }, Directory.GetFiles(slides + "_mark").Select(Path.GetFileName).OrderBy(n => n));
            using (Bitmap image = new Bitmap(Path.Combine(dir, "long.jpg")))
            {
                // Two 1280 x 720 slides stacked vertically make 1280 x 1440.
                Assert.Equal(new Size(1280, 1440), image.Size);
                // (640, 360) is the centre of slide 1, and (640, 1080) = 720 + 360 is the centre
                // of slide 2, so the slides appear in deck order.
                AssertColour(0xffe0c0, image.GetPixel(640, 360));
                AssertColour(0x204060, image.GetPixel(640, 1080));
                // The box spans x 1080–1270 and y 640–710, the bottom-right corner of slide 1; the
                // next box is the same corner of slide 2, 720 px lower.
                Assert.True(Marked(image, new Rectangle(1080, 640, 190, 70), 0xffe0c0) > 50);
                Assert.True(Marked(image, new Rectangle(1080, 1360, 190, 70), 0x204060) > 50);
                // The same band at the left edge is untouched, so the mark sits only at the right.
                Assert.Equal(0, Marked(image, new Rectangle(10, 640, 190, 70), 0xffe0c0));
            }
        }

        [Fact]
        public void LongImageOfAPaidAccountHasNoMark()
        {
            string dir = Ui.NewFolder();
            // Set before the form starts and reset in finally, so the tests that follow see the
            // free tier again.
            AccountService.Tier = "VIP会员";
            try
            {
                using (MainForm form = Ui.Start())
                {
                    Assert.Equal("导出成功", LongImage(form, dir, Ui.File(Ui.Data("deck169.pptx")), Ui.SignIn("user", "secret"), Ui.File(Path.Combine(dir, "long.jpg")), Ui.Ok).Last());
                }
            }
            finally
            {
                AccountService.Tier = "免费会员";
            }
            Assert.Empty(Directory.GetDirectories(Path.Combine(dir, "C:\\temp1"), "*_mark"));
            using (Bitmap image = new Bitmap(Path.Combine(dir, "long.jpg")))
            {
                Assert.Equal(new Size(1280, 1440), image.Size);
                // No pixel stands out in the corner where a free account's mark is drawn.
                Assert.Equal(0, Marked(image, new Rectangle(1080, 1360, 190, 70), 0x204060));
            }
        }

        [Fact]
        public void ADeckThatCannotBeOpenedIsReported()
        {
            string dir = Ui.NewFolder();
            string deck = Path.Combine(dir, "broken.pptx");
            File.WriteAllText(deck, "not a deck");
            using (MainForm form = Ui.Start())
            {
                List<string> texts = LongImage(form, dir, Ui.File(deck), Ui.SignIn("user", "secret"), Ui.Ok);
                // Three texts come back, and the last one is not the success message.
                Assert.Equal(3, texts.Count);
                Assert.NotEqual("导出成功", texts.Last());
            }
        }

        [Fact]
        public void EmptySignInIsRefusedAndCancellingTheSignInOrTheSaveSaysSo()
        {
            string dir = Ui.NewFolder();
            using (MainForm form = Ui.Start())
            {
                bool stayedOpen = false;
                // The click that refuses the sign-in opens a message box of its own, so it runs after the answer returns.
                List<string> texts = LongImage(form, dir, Ui.File(Ui.Data("deck169.pptx")), dialog => dialog.BeginInvoke(new Action(() =>
                {
                    // Signing in with empty fields must not close the dialog; its visibility is
                    // read before the dialog is cancelled.
                    Ui.SignIn("", "")(dialog);
                    stayedOpen = dialog.Visible;
                    Ui.Cancel(dialog);
                })), Ui.Ok);
                Assert.Equal("请输入账号和密码", texts.Last());
                Assert.True(stayedOpen);
                // Cancelling the sign-in sets the cancelled status.
                Assert.Equal("用户终止或取消。", Status(form));

                // Cancelling at the save dialog after a good sign-in leads to the same status.
                LongImage(form, dir, Ui.File(Ui.Data("deck169.pptx")), Ui.SignIn("user", "secret"), Ui.Cancel);
                Assert.Equal("用户终止或取消。", Status(form));
            }
        }

        [Fact]
        public void PDOfficeBReadsTheInstalledVersionAndButton6SetsItsExportResolution()
        {
            // Office 15.0 is the version the test expects to be reported as "2013".
            const string installRoot = @"SOFTWARE\Microsoft\Office\15.0\PowerPoint\InstallRoot";
            const string options = @"Software\Microsoft\Office\15.0\PowerPoint\Options";
            // The trailing separator lets the executable's name be appended directly.
            string install = Ui.NewFolder() + Path.DirectorySeparatorChar;
            // An empty file is enough; nothing reads its contents here.
            File.WriteAllText(install + "POWERPNT.exe", "");
            using (MainForm form = Ui.Start())
            {
                // With no install key present, PDOfficeB returns an empty string.
                Assert.Equal("", form.PDOfficeB());
                try
                {
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(installRoot)) key.SetValue("Path", install);
                    Assert.Equal("2013", form.PDOfficeB());
                    // The first dialog is cancelled straight away, yet the resolution must already
                    // be written by then.
                    LongImage(form, Ui.NewFolder(), Ui.Cancel);
                    using (RegistryKey key = Registry.CurrentUser.OpenSubKey(options))
                    {
                        // The resolution is stored as the string "96".
                        Assert.Equal("96", key.GetValue("ExportBitmapResolution"));
                    }
                }
                finally
                {
                    // With false, DeleteSubKeyTree does not throw if a key was never created.
                    Registry.LocalMachine.DeleteSubKeyTree(installRoot, false);
                    Registry.CurrentUser.DeleteSubKeyTree(options, false);
                }
            }
        }

        [Fact]
        public void BuildWatermarkDrawsTheTextAndThePictureMark()
        {
            string dir = Ui.NewFolder();
            // Color.Gray is (128, 128, 128), the 0x808080 the checks below compare against.
            using (Bitmap source = Solid(400, 300, Color.Gray)) source.Save(Path.Combine(dir, "src.png"));
            using (Bitmap mark = Solid(60, 40, Color.Red)) mark.Save(Path.Combine(dir, "mark.png"));
            using (MainForm form = new MainForm())
            {
                form.BuildWatermark(Path.Combine(dir, "src.png"), Path.Combine(dir, "mark.png"), "@示例网站", Path.Combine(dir, "dst.jpg"));
            }
            // Red over gray at 0.3 gives 0.3 × 255 + 0.7 × 128 ≈ 166 (0xA6) for red and 0.7 × 128
            // ≈ 90 (0x5A) for green and blue.
            using (Bitmap result = new Bitmap(Path.Combine(dir, "dst.jpg")))
            {
                Assert.Equal(new Size(400, 300), result.Size);
                // The picture, 10 px from the right and the top edges at 0.3 opacity; the text centred near the bottom.
                AssertColour(0xA65A5A, result.GetPixel(360, 30));
                // Text pixels must appear in the band near the bottom centre.
                Assert.True(Marked(result, new Rectangle(120, 260, 160, 30), 0x808080) > 20);
                // The middle of the image must stay plain gray.
                Assert.Equal(0, Marked(result, new Rectangle(20, 100, 300, 100), 0x808080));
            }
        }

        [Fact]
        public void WatermarksGoToTheirGridCellWithTheirOpacity()
        {
            string dir = Ui.NewFolder();
            string mark = Path.Combine(dir, "logo.jpg");
            // The mark is saved as JPEG, so its white may shift slightly; AssertColour allows for
            // this.
            using (Bitmap white = Solid(30, 30, Color.White)) white.Save(mark, System.Drawing.Imaging.ImageFormat.Jpeg);
            using (MainForm form = new MainForm())
            using (Bitmap red = Solid(300, 300, Color.Red))
            using (Bitmap black = Solid(300, 300, Color.Black))
            {
                // Position 9 is bottom-right and 1 is top-left. The last argument sets opacity: 5
                // must give white over red as (255, 128, 128), and 10 full white.
                form.ImageWaterMarkPic(red, Path.Combine(dir, "9.jpg"), mark, 9, 100, 5);
                form.ImageWaterMarkPic(black, Path.Combine(dir, "1.jpg"), mark, 1, 100, 10);
                form.ImageWaterMarkText(black, Path.Combine(dir, "5.jpg"), "@示例网站", 5, 100, "DejaVu Sans", 20);
            }
            using (Bitmap bottomRight = new Bitmap(Path.Combine(dir, "9.jpg")))
            using (Bitmap topLeft = new Bitmap(Path.Combine(dir, "1.jpg")))
            using (Bitmap centre = new Bitmap(Path.Combine(dir, "5.jpg")))
            {
                // (275, 275) falls on the mark in the bottom-right cell, while (25, 25) keeps the
                // plain red.
                AssertColour(0xFF8080, bottomRight.GetPixel(275, 275));
                AssertColour(0xFF0000, bottomRight.GetPixel(25, 25));
                AssertColour(0xFFFFFF, topLeft.GetPixel(25, 25));
                AssertColour(0x000000, topLeft.GetPixel(275, 275));
                // Against black, text pixels must appear in the middle band, y 135–165.
                Assert.True(Marked(centre, new Rectangle(100, 135, 100, 30), 0) > 50);
                // The top and bottom thirds must stay black, so the text sits only in the centre
                // cell.
                Assert.Equal(0, Marked(centre, new Rectangle(0, 0, 300, 100), 0) + Marked(centre, new Rectangle(0, 200, 300, 100), 0));
            }
        }

        [Fact]
        public void SlidesAreOrderedByCreationTimeNotByName()
        {
            string dir = Ui.NewFolder();
            // Sorting by name would give 0, 1, 10, 11, 2, …, so only creation time yields 0–11 in
            // order.
            for (int slide = 0; slide <= 11; slide++)
            {
                File.WriteAllText(Path.Combine(dir, slide + ".jpg"), "");
                // The 5 ms pause keeps each file's creation time distinct.
                Thread.Sleep(5);
            }
            // The array is wrapped so that Invoke passes it as the one argument; files[0] still
            // refers to that same array afterwards.
            object[] files = { new DirectoryInfo(dir).GetFiles() };
            using (MainForm form = new MainForm())
            {
                // The method is private, so it is found through the NonPublic and Instance binding
                // flags.
                typeof(MainForm).GetMethod("SortAsFileCreationTime", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, files);
            }
            // The same array is read back, so this passes only if the method reorders the array it
            // was given.
            Assert.Equal(Enumerable.Range(0, 12).Select(slide => slide + ".jpg"), ((FileInfo[])files[0]).Select(f => f.Name));
        }
    }
}
