/*
 * Tests that drive MainForm's converter through its buttons and dialogs and then read what it
 * wrote: a .tu XML file at dir/deck/deck.tu, plus PNGs in dir/deck/deck. Convert chains Choose,
 * the convert click, the status check and ReadTu. AssertImagesAgree cross-checks every img element
 * against its picdata entry and its PNG. The tests cover btnConvert, which keeps text as text, and
 * btnConvertPicture, which exports text boxes as images. They also cover the shapes check box, a
 * click made during a conversion, a deck that cannot be opened, and the checks run before
 * converting.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Xunit;

namespace PPTZHLantenor.Tests
{
    public class ConvertTests
    {
        /// <summary>Chooses the deck and dir/deck.tu through both file dialogs.</summary>
        static void Choose(MainForm form, string deck, string dir)
        {
            // The input is chosen before the output, and the output box then holds
            // dir/deck/deck.tu, which ReadTu and every image path below depend on.
            Ui.Click(form, "btnInputPath", Ui.File(deck));
            Ui.Click(form, "btnOutputPath", Ui.File(Path.Combine(dir, "deck.tu")));
        }

        static XDocument ReadTu(string dir)
        {
            // Reads the nested path rather than the chosen one, because choosing dir/deck.tu puts
            // the file inside dir/deck.
            return XDocument.Parse(File.ReadAllText(Path.Combine(dir, "deck", "deck.tu")));
        }

        /// <summary>Chooses the test deck and dir/deck.tu, then clicks convert.</summary>
        static XDocument Convert(MainForm form, string deck, string dir, string button)
        {
            Choose(form, Ui.Data(deck), dir);
            // Exactly one text is expected, and it must be the success message, so any error or
            // extra prompt fails here before the status bar is checked.
            Assert.Equal(new[] { "导出成功！" }, Ui.Click(form, button, Ui.Ok));
            // The status label must already show the completion text when the click returns, so
            // the conversion has to finish within the click.
            Assert.Equal("导出完成", Ui.Get<StatusStrip>(form, "statusStrip1").Items["toolStripStatusLabel2"].Text);
            return ReadTu(dir);
        }

        static string Attr(XElement element, string name)
        {
            // Attribute returns null for a missing attribute, so reading Value then throws and
            // fails the test instead of comparing as empty.
            return element.Attribute(name).Value;
        }

        /// <summary>Every img has its PNG, its pic entry under the same id, and a zoom that fits the PNG's width.</summary>
        static void AssertImagesAgree(XDocument tu, string dir)
        {
            foreach (XElement img in tu.Descendants("img"))
            {
                // The id ties three things together: the src prefix, the pic entry and, through
                // file_name, the PNG on disk.
                string id = Attr(img, "cur_pic_data_id");
                // "deck\Lantenor" is 13 characters, so 14 + id.Length takes exactly that prefix,
                // the id and the underscore; for id "3" the first 15 characters must read
                // deck\Lantenor3_.
                Assert.Equal("deck\\Lantenor" + id + "_", Attr(img, "src").Substring(0, 14 + id.Length));
                // Single fails if no pic, or more than one pic, carries the id, so ids must be
                // unique within picdata.
                XElement pic = tu.Root.Element("picdata").Elements("pic").Single(p => Attr(p, "id") == id);
                Assert.Equal(Attr(img, "src"), Attr(pic, "url"));
                // file_name resolves under dir/deck/deck, one level below the .tu file, which
                // matches the deck\ prefix of src.
                using (Image png = Image.FromFile(Path.Combine(dir, "deck", "deck", Attr(img, "file_name"))))
                {
                    // The integer product is divided by a float, so a 720 px PNG gives 720 * 96 /
                    // 72 = 960.
                    float originWidth = png.Width * 96 / 72f;
                    Assert.Equal(originWidth, float.Parse(Attr(img, "origin_width")), 3);
                    // zoom is the laid-out width over the origin width: an LWidth of 480 against
                    // an origin width of 960 must give a zoom of 0.5, to three decimal places.
                    Assert.Equal(float.Parse(Attr(img, "LWidth")) / originWidth, float.Parse(Attr(img, "zoom")), 3);
                }
            }
        }

        [Fact]
        public void ChoosingTheInputDeckFillsTheInputBox()
        {
            using (MainForm form = Ui.Start())
            {
                Ui.Click(form, "btnInputPath", Ui.File(Ui.Data("deck169.pptx")));
                Assert.Equal(Ui.Data("deck169.pptx"), Ui.Get<TextBox>(form, "txtInputPath").Text);
            }
        }

        [Fact]
        public void ChoosingTheOutputNestsTheFileInAFolderOfItsName()
        {
            string dir = Ui.NewFolder();
            using (MainForm form = Ui.Start())
            {
                Ui.Click(form, "btnOutputPath", Ui.File(Path.Combine(dir, "deck.tu")));
                // The chosen file is moved into a folder named after it: dir/deck.tu becomes
                // dir/deck/deck.tu.
                Assert.Equal(Path.Combine(dir, "deck", "deck.tu"), Ui.Get<TextBox>(form, "txtOutputPath").Text);
            }
        }

        [Fact]
        public void ConvertKeepsTextEditable()
        {
            string dir = Ui.NewFolder();
            XDocument tu;
            using (MainForm form = Ui.Start())
            {
                tu = Convert(form, "deck169.pptx", dir, "btnConvert");
            }
            // The 16:9 deck carries product 1414 and 1280 x 720 pages, while the 4:3 test below
            // expects 1415.
            Assert.Equal("1414", tu.Root.Element("config").Element("productID").Value);
            Assert.Equal("宽屏(16:9)", tu.Root.Element("config").Element("userSubject").Value);
            List<XElement> pages = tu.Descendants("page").ToList();
            // The background colours come in slide order, so this also checks that pages follow
            // the deck's order.
            Assert.Equal(new[] { "#ffe0c0", "#204060" }, pages.Select(p => Attr(p, "background_color")));
            Assert.Equal(new[] { "1280", "720" }, new[] { Attr(pages[0], "width"), Attr(pages[0], "height") });

            // Slide 1: a text box of mixed runs, the picture, the rectangle and the master's picture.
            XElement box = pages[0].Element("textFlow");
            Assert.Equal("tb", Attr(box, "blockPro"));
            Assert.Equal("DejaVu Sans", Attr(box, "autoFontFamily"));
            // The markup sits as text with CDATA markers inside it; stripping them lets it parse
            // as XML, and PreserveWhitespace keeps the space in "Hi ".
            XElement flow = XElement.Parse(box.Element("textInput").Value.Replace("<![CDATA[", "").Replace("]]>", ""), LoadOptions.PreserveWhitespace);
            // Matching on LocalName finds the spans whatever namespace the flow markup declares.
            List<XElement> spans = flow.Descendants().Where(e => e.Name.LocalName == "span").ToList();
            // The trailing "<&" checks that XML special characters survive escaping and come back
            // as plain text.
            Assert.Equal("Hi 你好o<&", string.Concat(spans.Select(s => s.Value)));
            // Only the first five characters of fontSize are compared, so a value such as 37.333…
            // matches however many decimals are written.
            Assert.Equal(new[] { "#ff0000", "bold", "", "", "37.33" },
                new[] { Attr(spans[3], "color"), Attr(spans[3], "fontWeight"), Attr(spans[3], "fontStyle"), Attr(spans[3], "textDecoration"), Attr(spans[3], "fontSize").Substring(0, 5) });
            Assert.Equal(new[] { "#0000ff", "", "italic", "underline", "26.66" },
                new[] { Attr(spans[5], "color"), Attr(spans[5], "fontWeight"), Attr(spans[5], "fontStyle"), Attr(spans[5], "textDecoration"), Attr(spans[5], "fontSize").Substring(0, 5) });
            // The master's picture comes last, typed "bg", after the slide's own images.
            Assert.Equal(new[] { "image", "image", "bg" }, pages[0].Elements("img").Select(i => Attr(i, "type")));

            // Slide 2: two text boxes, one vertical and filled; the line, the group and the table; the master's picture.
            List<XElement> boxes = pages[1].Elements("textFlow").ToList();
            // The two boxes keep slide order: the horizontal box "tb" comes first, then the
            // vertical one "rl".
            Assert.Equal(new[] { "tb", "rl" }, boxes.Select(b => Attr(b, "blockPro")));
            Assert.Equal("#336699", Attr(boxes[0], "bgColor"));
            Assert.Equal(new[] { "image", "image", "image", "bg" }, pages[1].Elements("img").Select(i => Attr(i, "type")));
            // Slide 1 has 3 img elements and slide 2 has 4, so 7 pic entries means one entry per
            // img.
            Assert.Equal(7, tu.Root.Element("picdata").Elements("pic").Count());
            AssertImagesAgree(tu, dir);
        }

        [Fact]
        public void ConvertTextAsPicturesExportsTextBoxesAsImagesOfAStandardDeck()
        {
            string dir = Ui.NewFolder();
            XDocument tu;
            using (MainForm form = Ui.Start())
            {
                tu = Convert(form, "deck43.pptx", dir, "btnConvertPicture");
            }
            Assert.Equal("1415", tu.Root.Element("config").Element("productID").Value);
            Assert.Equal("标准(4:3)", tu.Root.Element("config").Element("userSubject").Value);
            Assert.Empty(tu.Descendants("textFlow"));
            Assert.Equal(new[] { 4, 6 }, tu.Descendants("page").Select(p => p.Elements("img").Count()));
            // The first text box is 10 in x 1.5 in: fitted into 1920 x 1080 it exports 1920 px wide.
            XElement box = tu.Descendants("img").First();
            // The first img in document order is taken to be that text box. Fitting 10 x 1.5 into
            // 1920 x 1080 uses the smaller of 192 and 720 pixels per inch, which gives 1920 x 288.
            using (Image png = Image.FromFile(Path.Combine(dir, "deck", "deck", Attr(box, "file_name"))))
            {
                Assert.Equal(1920, png.Width);
            }
            AssertImagesAgree(tu, dir);
        }
    

        [Fact]
        public void BothConvertersLeaveOutShapesWhoseBoxIsUnchecked()
        {
            foreach (string button in new[] { "btnConvert", "btnConvertPicture" })
            {
                string dir = Ui.NewFolder();
                using (MainForm form = Ui.Start())
                {
                    // The box is cleared before anything is chosen or clicked, so the converters
                    // must read it when they run.
                    Ui.Get<CheckBox>(form, "shapes").Checked = false;
                    XDocument tu = Convert(form, "deck169.pptx", dir, button);
                    // Slide 1 keeps its picture, the master's picture and, as a picture too, its text box; not the rectangle.
                    Assert.Equal(button == "btnConvert" ? 2 : 3, tu.Descendants("page").First().Elements("img").Count());
                    // The remaining images must still link to their pic entries and PNGs after a
                    // shape is left out.
                    AssertImagesAgree(tu, dir);
                }
            }
        }

        [Fact]
        public void AConverterClickedDuringAConversionDoesNotStartASecondOne()
        {
            string dir = Ui.NewFolder();
            using (MainForm form = Ui.Start())
            using (Timer click = new Timer { Interval = 1 })
            {
                Choose(form, Ui.Data("deck169.pptx"), dir);
                // The conversion's own DoEvents runs this tick at the first slide.
                click.Tick += (sender, e) => { click.Stop(); Ui.Get<Button>(form, "btnConvertPicture").PerformClick(); };
                // The 1 ms timer can only tick while the message loop runs, which here means
                // inside the conversion started by the next click.
                click.Start();
                Assert.Equal(new[] { "导出成功！" }, Ui.Click(form, "btnConvert", Ui.Ok));
                // Enabled is false only because the tick handler called Stop, which proves the
                // second click was made during the conversion.
                Assert.False(click.Enabled);
            }
            // Two pages, as in the deck, means the second click added no run and no pages of its
            // own.
            Assert.Equal(2, ReadTu(dir).Descendants("page").Count());
        }

        [Fact]
        public void BothConvertersReportADeckTheyCannotOpen()
        {
            foreach (string button in new[] { "btnConvert", "btnConvertPicture" })
            {
                string dir = Ui.NewFolder();
                string deck = Path.Combine(dir, "broken.pptx");
                // A plain text file is not a valid .pptx package, so opening it fails.
                File.WriteAllText(deck, "not a deck");
                using (MainForm form = Ui.Start())
                {
                    Choose(form, deck, dir);
                    List<string> texts = Ui.Click(form, button, Ui.Ok);
                    // Assert.Single returns the only text, and it must be a message other than
                    // success.
                    Assert.NotEqual("导出成功！", Assert.Single(texts));
                    // After the failure the tab control is enabled again, so the form can still be
                    // used.
                    Assert.True(Ui.Get<TabControl>(form, "tabControl1").Enabled);
                }
            }
        }

        [Fact]
        public void BothConvertersRefuseAMissingInputABlankOutputAndASecondRun()
        {
            foreach (string button in new[] { "btnConvert", "btnConvertPicture" })
            {
                string dir = Ui.NewFolder();
                using (MainForm form = Ui.Start())
                {
                    TextBox input = Ui.Get<TextBox>(form, "txtInputPath");
                    input.Text = Path.Combine(dir, "none.pptx");
                    // A path to a file that does not exist is refused before any output check.
                    Assert.Equal(new[] { "请选择文件" }, Ui.Click(form, button, Ui.Ok));
                    input.Text = Ui.Data("deck169.pptx");
                    // An output made only of spaces counts as blank.
                    Ui.Get<TextBox>(form, "txtOutputPath").Text = "   ";
                    Assert.Equal(new[] { "请选择输出目录" }, Ui.Click(form, button, Ui.Ok));
                    Convert(form, "deck169.pptx", dir, button);
                    // Converting the same deck into the same output again is not silently
                    // repeated; the one expected text is this prompt.
                    Assert.Equal(new[] { "没有找到PPT或者已经转换过，是否重新转换" }, Ui.Click(form, button, Ui.Ok));
                }
            }
        }
    }
}
