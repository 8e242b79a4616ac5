/*
 * Converts a PowerPoint file into one XML document for a page-based layout format, plus a folder
 * of PNG images. The convert button's handler opens the presentation read-only through the shared
 * InApp automation object. It then walks each slide and each shape on it, appending page, textFlow
 * and img markup to one in-memory string, while a second string collects a picture list that is
 * written once after the last page. Text boxes become per-character styled text, and most other
 * shapes are exported to PNG files that the markup names by relative path; the slide master's
 * shapes are exported again onto every page as locked background images. The handler needs InApp
 * set beforehand and the outPath field, and it releases and clears InApp and Inppp when it ends,
 * so another conversion needs InApp assigned again.
 */
using System;
using System.Data.SQLite;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Reflection;
using Microsoft.Office.Interop.PowerPoint;


namespace PPTZHLantenor
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Converts the chosen presentation. It opens the file through InApp and writes one page
        /// per slide, with text boxes as textFlow and other shapes as PNG images. It adds the
        /// slide-master shapes to every page, then writes the XML to the output path. Any failure
        /// is shown in a message box, and the COM objects are released.
        /// </summary>
        private void btnConvert_Click(object sender, EventArgs e)
        {
            // Every run that passes the checks below clears InApp in the finally block, whether it
            // succeeds or fails, so a second click stops here with this prompt until InApp is
            // assigned again elsewhere. The validation returns below happen before the try block,
            // so they leave InApp as it was and the user can correct the paths and click again.
            if (InApp == null)
            {
                MessageBox.Show("没有找到PPT或者已经转换过，是否重新转换", "提示：");
                return;
            }
            // output is the full path of the XML file to be written. The image folder name is not
            // taken from this local: each shape derives it again from txtOutputPath.Text, so both
            // come from the same box.
            string input = txtInputPath.Text;
            string output = txtOutputPath.Text;
            // Only the input must already exist. The output path is checked just for being
            // non-blank, and its parent folder is not created here. A missing parent folder
            // therefore makes the StreamWriter constructor throw inside the try block, where the
            // message box reports it and the COM objects are still released.
            if (!File.Exists(input))
            {
                MessageBox.Show("请选择文件");
                return;
            }
            // The null test guards the Trim call. A path made only of spaces, such as three
            // blanks, trims to nothing and counts as missing, so the user is asked to choose an
            // output location.
            if (output == null || string.IsNullOrEmpty(output.Trim()))
            {
                MessageBox.Show("请选择输出目录");
                return;
            }
            // outPath is the root under which the per-output image folder is made. It is created
            // here, before the try block, so a failure to create it is not caught by this method's
            // message box and leaves the tabs and InApp untouched.
            if (!Directory.Exists(outPath))
            {
                Directory.CreateDirectory(outPath);
            }
            
            // The try block covers opening the presentation, building the markup, exporting every
            // image and writing the file, so any failure in those steps ends the whole conversion
            // at the single catch below.
            try
            {
                // The tabs stay disabled while the DoEvents calls below let clicks through.
                tabControl1.Enabled = false;
                // The writer creates or truncates the output file before the presentation is read,
                // and nothing is written to it until the whole document has been built. If
                // conversion fails, disposing the writer leaves an empty file behind. The
                // single-argument constructor writes UTF-8, which can hold the Chinese text used
                // in the markup.
                using (StreamWriter sw = new StreamWriter(output))
                {
                    
                    // The three flags are, in order, read-only, untitled and without a window, so
                    // the source file is not changed and no PowerPoint window appears. Inppp keeps
                    // the same object so that the master loop can reach its SlideMaster and the
                    // finally block can release it.
                    Presentation ppp = InApp.Presentations.Open(input, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoTrue, Microsoft.Office.Core.MsoTriState.msoFalse);
                    Inppp = ppp;
                    // PageSetup sizes are in points, and multiplying by 96/72 gives pixels at 96
                    // dpi. A 720 by 540 point slide becomes 960 by 720 pixels, ratio 1.333; a 960
                    // by 540 point slide becomes 1280 by 720 pixels, ratio 1.7777778. The same
                    // conversion is applied to every shape position, size and font size below.
                    float slideWidth = ppp.PageSetup.SlideWidth / 72f * 96f;  //获取第一页宽度
                    float slideHeight = ppp.PageSetup.SlideHeight / 72f * 96f; //获取第一页高度
                    float ratio = slideWidth / slideHeight;
                    string userSubject = "";
                    string youtFname = "";
                    // The aspect test is exact float equality. 1280 divided by 720 as a float
                    // equals this literal rounded to float, so true 16:9 decks take the first
                    // branch. Any other ratio, such as 16:10 or a custom size, takes the 4:3
                    // settings, although each page still records the real pixel width and height.
                    float widescreen = 1.7777777777777778f;
                    int productId = 0;
                    // productId, userSubject and youtFname are always chosen together. productId
                    // fills config productID, userSubject fills both userSubject and productName,
                    // and youtFname fills the youtFname element, so the header reports one of only
                    // two layouts.
                    if (ratio == widescreen)
                    {   userSubject = "宽屏(16:9)";
                        youtFname = "宽屏(169).tu";
                        productId = 1414;
                    }
                    else
                    {   userSubject = "标准(4:3)";
                        youtFname = "标准(43).tu";
                        productId = 1415;
                    }
                    // xmlContent accumulates the entire document in order. books gathers one pic
                    // entry per exported image across all slides, both slide and master, and is
                    // only placed into picdata after the doc element has closed.
                    string xmlContent = "";
                    string books = "";
                    
                    // The config block is fixed text apart from productID, userSubject,
                    // productName and youtFname; every other value, including opusID, is written
                    // the same for every input. The doc element below carries its own productID
                    // attribute, which does not follow the aspect choice.
                    xmlContent += "<UniPhoto>\r\n";
                    xmlContent += "  <videodata/>\r\n";
                    xmlContent += "  <config>\r\n";
                    xmlContent += "    <isUseEbook>true</isUseEbook>\r\n";
                    xmlContent += "    <shopingItemID>null</shopingItemID>\r\n";
                    xmlContent +="    <productID>"+productId+ "</productID>\r\n";
                    xmlContent += "    <initProXmlSev>null</initProXmlSev>\r\n";
                    xmlContent += "    <moduleType>7</moduleType>\r\n";
                    xmlContent += "    <sysStyleId>112142</sysStyleId>\r\n";
                    xmlContent += "    <byAiCreate>no</byAiCreate>\r\n";
                    xmlContent += "    <userSubject>" + userSubject + "</userSubject>\r\n";
                    xmlContent += "    <editInOffline>no</editInOffline>\r\n";
                    xmlContent += "    <themeName>空白模板</themeName>\r\n";
                    xmlContent += "    <themeID>2900</themeID>\r\n";
                    xmlContent += "    <createFromtut>no</createFromtut>\r\n";
                    xmlContent += "    <canSetProSize>false</canSetProSize>\r\n";
                    xmlContent += "    <opusTitle/>\r\n";
                    xmlContent += "    <opusAutor/>\r\n";
                    xmlContent += "    <opusID>41E3561E-E759-9C66-2203-7B94CAF5DA6A</opusID>\r\n";
                    xmlContent += "    <isForWeb>false</isForWeb>\r\n";
                    xmlContent += "    <productName>有图云演示:" + userSubject + "</productName>\r\n";
                    xmlContent += "    <diff>1449118231013</diff>\r\n";
                    xmlContent += "    <version>4.1.1</version>\r\n";
                    xmlContent += "    <youtFname>" + youtFname + "</youtFname>\r\n";
                    xmlContent += "  </config>\r\n";
                    // The doc element opens here and stays open across every page. It is closed
                    // only after the slide loop, together with the empty txtStrs element, so each
                    // pages element written in the loop nests inside it.
                    xmlContent += "  <doc productID=\"1413\" usingNote=\"false\" coverTogether=\"true\" appingline=\"assets/images/appingLine_calend.png\" minpage=\"0\" maxpage=\"100\" isShowHeader=\"false\" isShowFooter=\"false\" coverPage23=\"yes\" frameImgUrl=\"\" frameWidth=\"0\" frameHeight=\"0\" txtRangLimit=\"yes\" autoFlow=\"off\" turnModel=\"V2\" dpi=\"72\" version=\"411\">\r\n";
                    // slidescount is the zero-based page index. It fills the pages id, the page id
                    // and the id of every img written on that page, and it grows only after both
                    // the slide shapes and the master shapes of a slide have been appended.
                    int slidescount = 0;
                    
                    // Only toolStripProgressBar1's value is reset here. progressBar1 receives its
                    // minimum now and its maximum inside the loop, and its value goes back to 0
                    // only after a successful run.
                    progressBar1.Minimum = 0;
                    toolStripProgressBar1.Value = 0;

                    // Slides are visited in collection order, so page ids follow the slide order
                    // of the deck. A deck with no slides still produces a valid document: a doc
                    // element with no pages and an empty picdata.
                    foreach (Microsoft.Office.Interop.PowerPoint.Slide slide in ppp.Slides)
                    {
                        // DoEvents runs once per slide, before its shapes are read, so queued UI
                        // messages such as repaints are handled only between slides, not between
                        // the shape exports within a slide.
                        System.Windows.Forms.Application.DoEvents();
                         
                         // The page colour is taken from the slide background's fore colour only.
                         // Whatever kind of fill the background uses, the page is written with
                         // background_type colorblock and that single colour.
                         int bgcolor2= slide.Background.Fill.ForeColor.RGB;
                        // Office stores RGB with red in the low byte, green in the middle byte and
                        // blue in the high byte, and the string puts them back in R, G, B order.
                        // Example: RGB 255,128,0 is 255 + 128*256 = 33023, which gives blue=0,
                        // green=128, red=255 and "#ff8000".
                        int blue = bgcolor2 / (256 * 256);
                        int green = (bgcolor2 - blue * 256 * 256) / 256;
                        int red = bgcolor2 - blue * 256 * 256 - green * 256;
                        // PadLeft(2) keeps each channel at two digits, so a green of 8 becomes 08
                        // rather than 8 and the string is always seven characters.
                        // Convert.ToString in base 16 writes lowercase letters, which is why later
                        // comparisons test #ffffff and #000000 in lowercase.
                        string background_color = "#" + Convert.ToString(red, 16).PadLeft(2, '0') + Convert.ToString(green, 16).PadLeft(2, '0') + Convert.ToString(blue, 16).PadLeft(2, '0');
                        

                        // Each slide gets its own pages wrapper holding one page element. The
                        // safe-line and bleed-line values are the same fixed numbers on every
                        // page.
                        xmlContent += "    <pages id=\"" + slidescount + "\" name=\"\" type=\"paging\" safelineT=\"3\" safelineB=\"3\" safelineL=\"3\" safelineR=\"3\" bleedlineT=\"3\" bleedlineB=\"3\" bleedlineL=\"3\" bleedlineR=\"3\">\r\n";
                        // num is ppp.Slides.Count, the same on every page, while id is the
                        // position. width and height are the slide size in pixels computed once
                        // above, so every page carries identical dimensions; only id and
                        // background_color vary from page to page.
                        xmlContent += "      <page id=\"" + slidescount + "\" num=\"" + ppp.Slides.Count +
                            "\" bleedlineTP=\"8.503937007874017\" bleedlineBP=\"8.503937007874017\" bleedlineLP=\"8.503937007874017\" bleedlineRP=\"8.503937007874017\" name=\"GGGG\" isLockpaging=\"false\" width=\""
                            + slideWidth + "\" height=\"" + slideHeight + "\" isFolio=\"false\" layout=\"8634\" autoCreat=\"0\" isMakePdf=\"true\" pagePostion=\"left\" background_color=\""
                            + background_color + "\" background_type=\"colorblock\" backImgLocalApp=\"false\" backImgFillType=\"repeat\" backImgOriginW=\"0\" backImgOriginH=\"0\" backImgID=\"0\" zheLineCount=\"0\" headerStyleID=\"2\" headerRightStyleID=\"2\" footerStyleID=\"4\" footerRightStyleID=\"4\" centerRightStyleID=\"7\" centerStyleID=\"7\" bgType=\"null\" pageEnable=\"true\" pageEnableTip=\"本页无须编辑\" autoAddShapeCode=\"false\" shapePointBy=\"LB\" pageShow=\"true\" pageInfo=\"\" maskUrl=\"\" topImgUrl=\"\" pic_style=\"0\" turnPageEffect=\"V2\" curMaskPageType=\"0\" curIsGroup=\"false\" bgMusicUrl=\"\" background_alpha=\"1\" background_blur=\"0\" curIsMaskPage=\"false\">\r\n";
                        // The scene element is the same fixed block on every page and is written
                        // before any shape element.
                        xmlContent += "        <scene>\r\n";
                        xmlContent += "          <applinglineType direnction=\"v\" pagesType=\"paging\" showPart=\"none\" applingImgdir=\"\" forPageCount=\"1\"/>\r\n";
                        xmlContent += "        </scene>\r\n";
                        // The maximum is set again for every slide to the same count. For a
                        // five-slide deck both bars have maximum 5 and, after the increments at
                        // the end of each slide, reach 5.
                        progressBar1.Maximum = ppp.Slides.Count;
                        toolStripProgressBar1.Maximum = ppp.Slides.Count;
                        // The label shows the total page count, while toolStripStatusLabel2 below
                        // reports the number of pages finished.
                        toolStripStatusLabel3.Text = "PPT共有" + ppp.Slides.Count + "页";
                        // outputfilename is reassigned for every shape but stays the same
                        // throughout a run, since it depends only on the output text box.
                        string outputfilename = "";
                         // Shapes are visited in the slide's collection order. Each becomes at
                         // most one element, chosen by the first matching branch below, and a
                         // shape that matches no branch is left out. A group counts as one shape
                         // here, because its members are not visited on their own.
                         foreach (Microsoft.Office.Interop.PowerPoint.Shape sh2 in slide.Shapes)
                        {
                            // A new generator seeded from a fresh GUID's hash is made for every
                            // shape, and only its first Next() value is used. That value is a
                            // non-negative int that names the PNG file and is reused as
                            // cur_pic_data_id, the pic id and the pic cach_url, tying the img
                            // element to its pic entry.
                            Random ran = new Random(Guid.NewGuid().GetHashCode());

                            int ranoutput = ran.Next();
                            DateTime crtime = DateTime.Now;
                            // The date part joins year, month and day as plain numbers with no
                            // zero padding or separator. It is the same for every image of a run
                            // unless the run crosses midnight, and it also fills the upload,
                            // create and update times of each pic entry.
                            string crtime2 = crtime.Year.ToString() + crtime.Month.ToString() + crtime.Day.ToString();
                            string imgname = "Lantenor" + ranoutput + "_" + crtime2;
                            
                            // These pixel values are computed for every shape but are used only by
                            // the image branches; the text branch works out the same values again
                            // as x, y, scalewd and scalehg. A shape 225 points wide gives widthtd
                            // 300.
                            float widthtd = sh2.Width / (float)72.0000 * (float)96.0000;
                            float heightid = sh2.Height / (float)72.0000 * (float)96.0000; ;
                            float lx = sh2.Left / (float)72.0000 * (float)96.0000;
                            float ly = sh2.Top / (float)72.0000 * (float)96.0000;
                            // zoom, origin_width and origin_height stay 0 until an image branch
                            // measures the exported PNG. rotation stays 0 for slide shapes, so
                            // both rotation attributes of slide images are 0; only the master loop
                            // reads a shape's Rotation.
                            float zoom = 0;
                            float rotation = 0;
                            float origin_width = 0;
                            float origin_height = 0;
                            float zOrderPosition = sh2.ZOrderPosition;
                            // order_index is the shape's Id and becomes the img index attribute.
                            // It identifies the shape within its slide and is not a running count
                            // of elements on the page.
                            int order_index = sh2.Id;
                            
                            
                            // Images go to outPath\<output name without extension>\, and the XML
                            // refers to them by the relative path <name>\<image>.png. For an
                            // output file named demo.xml the folder is demo, and src starts with
                            // demo\Lantenor.
                            outputfilename = Path.GetFileNameWithoutExtension(txtOutputPath.Text);
                            // imgpath is the absolute file that Export writes. It is built with
                            // Path.DirectorySeparatorChar, while the relative paths below use a
                            // literal backslash.
                            string imgpath = outPath+Path.DirectorySeparatorChar+ outputfilename + Path.DirectorySeparatorChar + imgname + ".png";
                            string jspath = outPath + Path.DirectorySeparatorChar + outputfilename + Path.DirectorySeparatorChar + imgname + ".png";
                            string backjpg = outPath + Path.DirectorySeparatorChar + outputfilename + Path.DirectorySeparatorChar + "back.jpg";
                            // bkpath and jsbkpath hold the same relative text. The slide branches
                            // use jsbkpath for img src and origin_src and bkpath for the pic url,
                            // so the two references to one image always match.
                            string bkpath = outputfilename + "\\" + imgname + ".png";
                            string jsbkpath = outputfilename + "\\" + imgname + ".png";
                            string bkfilename = imgname + ".png";
                            string jsfilename = imgname + ".png";
                            // Directory.CreateDirectory also succeeds when the folder already
                            // exists, so the Exists test only avoids a redundant call. The folder
                            // is the same for every shape in the run.
                            try {
                                if (!Directory.Exists(outPath+Path.DirectorySeparatorChar+ outputfilename))
                                {

                                    Directory.CreateDirectory(outPath + Path.DirectorySeparatorChar + outputfilename);

                                }
                            }
                             catch (Exception ex)
                            {
                                // Rethrowing sends the failure to the outer catch, which shows its
                                // message; the XML built so far is discarded and the output file
                                // stays empty.
                                throw ex;
                            }

                            // The text test runs before any type test. A text box or placeholder
                            // with a text frame is written as textFlow even when its text is
                            // empty. An auto shape with a text frame skips this branch and can
                            // only appear as an image, through the shapes option, with its text
                            // flattened into the picture.
                            if (sh2.HasTextFrame == Microsoft.Office.Core.MsoTriState.msoTrue && sh2.Type != Microsoft.Office.Core.MsoShapeType.msoAutoShape)
                            {
                                // 如果Shape存在文字，且不属于自选图形
                                string tText = sh2.TextFrame.TextRange.Text;
                                string fontFamily = "微软雅黑";
                                // Only a null name keeps the default family; any name PowerPoint
                                // reports for the range replaces it, and that one family is then
                                // applied to every character span of the box.
                                if (sh2.TextFrame.TextRange.Font.Name != null)
                                {
                                    fontFamily = sh2.TextFrame.TextRange.Font.Name;
                                }
                                // Length counts the characters that the loop below visits by
                                // 1-based position. With a length of 0 the loop never runs and
                                // spans stays empty; the markup still closes, because textInput
                                // supplies both the opening &lt; and the closing /p&gt;, giving
                                // &lt;/p&gt;.
                                int textlen = sh2.TextFrame.TextRange.Length;
                                string spans = "";
                                // The shape's fill fore colour becomes the textFlow bgColor. Pure
                                // white and pure black are both replaced by -1, so a box filled
                                // white and a box filled black produce the same bgColor.
                                int bgcolor = sh2.Fill.ForeColor.RGB;
                                // This uses the same byte order as the slide background, and the
                                // string is #RRGGBB.
                                int bgBlue = bgcolor / (256 * 256);
                                int bgGreen = (bgcolor - bgBlue * 256 * 256) / 256;
                                int bgRed = bgcolor - bgBlue * 256 * 256 - bgGreen * 256;
                                string bgcol = "#" + Convert.ToString(bgRed, 16).PadLeft(2, '0') + Convert.ToString(bgGreen, 16).PadLeft(2, '0') + Convert.ToString(bgBlue, 16).PadLeft(2, '0');
                                // The single bar is the non-short-circuit OR; both comparisons are
                                // evaluated, and the result is the same as with the double bar.
                                if (bgcol == "#ffffff" | bgcol == "#000000")
                                {
                                    bgcol = "-1";
                                }
                                // The swap happens after the null default above, so a range in
                                // Calibri or Calibri Light ends up as 宋体 in autoFontFamily, in the
                                // TextFlow fontFamily and in every span. Other family names pass
                                // through unchanged.
                                if (fontFamily == "Calibri Light" | fontFamily == "Calibri")
                                {
                                    fontFamily = "宋体";
                                    
                                }
                                // szf is the whole range's size converted from points to pixels,
                                // 18 pt giving 24 px. It is used only for autoFontSize and the
                                // TextFlow default size, while each span carries its own character
                                // size.
                                float szf = sh2.TextFrame.TextRange.Font.Size / (float)72.0000 * (float)96.0000;// 字体的大小
                                string bold = "";
                                string italic = "";
                                string underline = "";
                                // blockPro starts as top-to-bottom and becomes rl only for the
                                // far-east vertical orientation; every other orientation,
                                // including rotated horizontal text, stays tb. The value goes into
                                // both the textFlow blockPro attribute and the TextFlow
                                // blockProgression.
                                string blockPro = "tb";  // 竖排 rl
                                if (sh2.TextFrame.Orientation == Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationVerticalFarEast)
                                {
                                    blockPro = "rl";
                                }
                                // The loop runs for i from 1 to textlen, because PowerPoint
                                // character positions start at 1; text of length 3 reads
                                // Characters(1,1), (2,1) and (3,1). Paragraph breaks count as
                                // characters, so they become spans inside the single p element
                                // rather than separate paragraphs.
                                for (int i = 1; i < textlen+1; i++)
                                {
                                    // The three style strings are cleared at the top of every
                                    // pass, so a bold character does not make the following plain
                                    // character bold.
                                    bold = "";
                                    italic = "";
                                    underline = "";
                                    
                                    // Each character's own size is converted the same way: a 12 pt
                                    // character gives a fontSize of 16 in its span, even when the
                                    // box default szf differs.
                                    float szf1 = sh2.TextFrame.TextRange.Characters(i, 1).Font.Size / (float)72.0000 * (float)96.0000;
                                    string txtchar = sh2.TextFrame.TextRange.Characters(i, 1).Text;

                                    // The character's font colour is read separately for every
                                    // position, so a box whose text mixes colours keeps each
                                    // colour in its span.
                                    int fontcor = sh2.TextFrame.TextRange.Characters(i, 1).Font.Color.RGB;
                                    // The per-character colour uses the same byte order, so fontcolor
                                    // comes out as #RRGGBB; a value of 255 (pure red) gives "#ff0000".
                                    int fontBlue = fontcor / (256 * 256);
                                    int fontGreen = (fontcor - fontBlue * 256 * 256) / 256;
                                    int fontRed = fontcor - fontBlue * 256 * 256 - fontGreen * 256;
                                    string fontcolor = "#" + Convert.ToString(fontRed, 16).PadLeft(2, '0') + Convert.ToString(fontGreen, 16).PadLeft(2, '0') + Convert.ToString(fontBlue, 16).PadLeft(2, '0');
                                    // Each style is set only when the character reports exactly
                                    // msoTrue; anything else leaves the attribute empty, so the
                                    // span carries fontWeight, fontStyle and textDecoration with
                                    // no value.
                                    if (sh2.TextFrame.TextRange.Characters(i, 1).Font.Bold == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    { bold = "bold"; }
                                    if (sh2.TextFrame.TextRange.Characters(i, 1).Font.Italic == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    { italic = "italic"; }
                                    if (sh2.TextFrame.TextRange.Characters(i, 1).Font.Underline == Microsoft.Office.Core.MsoTriState.msoTrue)
                                    { underline = "underline"; }
                                    // Each character becomes its own span, written already
                                    // entity-escaped. Every fragment ends with the "&lt;" that
                                    // opens the next tag. The textInput markup below supplies the
                                    // first "&lt;", and its trailing "/p&gt;" closes the
                                    // paragraph. So three characters give
                                    // &lt;span…&gt;a&lt;/span&gt;&lt;span…&gt;b&lt;/span&gt;&lt;span…&gt;c&lt;/span&gt;&lt;/p&gt;.
                                    // Changing either end of this fragment breaks that chain.
                                    // The character is escaped twice, for the TextFlow markup and
                                    // then for this document, so "&" or "<" reads back as itself.
                                    spans += "span color=\"" + fontcolor + "\"   fontSize=\"" + szf1 + "\" fontFamily=\"" + fontFamily + "\" fontStyle=\"" + italic + "\" fontWeight=\"" + bold + "\"  textDecoration=\"" + underline + "\" &gt;" + System.Security.SecurityElement.Escape(System.Security.SecurityElement.Escape(txtchar)) + "&lt;/span&gt;&lt;";
                                }

                                // These four values equal lx, ly, widthtd and heightid computed
                                // for the shape above, so a text box sits at the same pixel
                                // position and size as an image of that shape would.
                                float x = sh2.Left / (float)72.0000 * (float)96.0000;  // 贴图左边界
                                float y = sh2.Top / (float)72.0000 * (float)96.0000;  // 贴图上边界
                                float scalewd = sh2.Width / (float)72.0000 * (float)96.0000;
                                float scalehg = sh2.Height / (float)72.0000 * (float)96.0000;
                                // Every textFlow gets the same fixed id, index 1, rotation 0 and a
                                // black autoColor; position and size come from the shape,
                                // autoFontSize and autoFontFamily from the range, and bgColor is
                                // the fill colour or -1.
                                xmlContent +=
                                        "      <textFlow id=\"1449118240295\" x=\"" + x + "\" y=\"" + y + "\" rotation=\"0\" Width=\"" + scalewd + "\" Height=\"" + scalehg +
                                        "\" index=\"1\" type=\"content\" isShow=\"1\" islock=\"0\" pageShowType=\"pageNum\" spingMaxFz=\"12\" autoTextAlign=\"left\" autoFontSize=\"" + szf +
                                        "\" autoColor=\"0x000000\" autoFontFamily=\"" + fontFamily + "\" headerOrFooterPostion=\"0\" shadows=\"false\" canResize=\"true\" canReoption=\"true\" shadowsColor=\"#000000\" shadowsAlapa=\"0.5\" shadowsDistance=\"4\" shadowsAngle=\"45\" txtGroupID=\"\" mothersetPostion=\"none\" bgAlpha=\"1\" groupID=\"\" bgColor=\"" + bgcol + "\" blockPro=\"" + blockPro +
                                        "\" borType=\"rect\" borGraphicsCorner=\"15\" verTextAligh=\"\" addtextVer=\"2\" borColor=\"-1\" borAlpha=\"1\" borWeigt=\"3\" linkType=\"none\" linkUrl=\"\" showContentID=\"\" isVisible=\"true\" isVectorText=\"0\" itemCusName=\"\">\r\n";

                                // The whole TextFlow document is stored as entity-escaped text,
                                // starting with &lt;![CDATA[, so a reader that unescapes textInput
                                // once gets a CDATA section holding TextFlow markup whose span
                                // text is still escaped once. lineHeight, padding and alignment
                                // are fixed values, and the colour is black by default.
                                xmlContent +=
                                        "        <textInput>&lt;![CDATA[&lt;TextFlow blockProgression=\"" + blockPro + "\" color=\"#000000\" fontFamily=\"" + fontFamily + "\" fontSize=\"" + szf + "\" justificationRule=\"eastAsian\" lineHeight=\"150%\" paddingBottom=\"0\" paddingLeft=\"2.415\" paddingRight=\"2.415\" textAlign=\"left\" whiteSpaceCollapse=\"preserve\" version=\"2.0.0\" xmlns=\"http://ns.adobe.com/textLayout/2008\"&gt;&lt;p textAlign=\"left\"&gt;&lt;" + spans + "/p&gt;&lt;/TextFlow&gt;]]&gt;</textInput>";
                                // No line break follows the closing textInput tag, so the closing
                                // textFlow tag starts on the same line right after it.
                                xmlContent += "      </textFlow>\r\n";
                            }
                            else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoPicture)
                            {
                                // Each image branch repeats these steps. Five arguments go through
                                // late binding to a member named Export on the COM shape: the
                                // target path, PNG format, two zeros and a scale-to-fit mode. The
                                // shape is written to imgpath inside the per-output folder.
                                object[] args = new object[5];
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                // InvokeMember looks the member up by name at run time, so if the
                                // call fails for a shape, the exception reaches the outer catch
                                // and ends the whole conversion instead of skipping just that
                                // shape.
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                // rargs is the same array as args, so this reads back the path
                                // that was passed in; the PNG is then opened from that path only
                                // to measure it.
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    // The image is read only for its pixel size and is disposed
                                    // before the stream closes, releasing the file; the PNG itself
                                    // stays in the folder as part of the output.
                                    Image image = Image.FromStream(fs);
                                    // Pixel sizes are scaled by 96/72 like the point values, so a
                                    // PNG 300 pixels wide gives origin_width 400. zoom is the
                                    // shape's pixel width over that: a 225-point shape, 300 px,
                                    // over 400 gives 0.75. Height is not part of zoom.
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }
                                
                                // src and origin_src both point at the relative PNG path, and id
                                // is the page index shared by every image on the page. lx, ly,
                                // LWidth and LHeight place the shape in page pixels, and
                                // cur_pic_data_id links the element to the pic entry with the same
                                // id. Slide images are written unlocked with type image.
                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                // filterStyle is the same fixed block for every image, slide and
                                // master alike; no filter values are taken from the shape.
                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                // Each exported image also adds one pic entry to books. Its width
                                // and height are NaN while originWidth and originHeight repeat the
                                // measured sizes, and imgSize is the same fixed number for every
                                // image rather than the file's length.
                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + bkfilename + "\" url=\"" + bkpath + "\" large_url=\"" + bkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                           
                            else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoChart&&chart.Checked)
                            {
                                // This branch differs from the picture branch only in its
                                // condition. The chart is rendered to a PNG like any other shape,
                                // so its data series and labels are not carried into the markup.
                                object[] args = new object[5];
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + bkfilename + "\" url=\"" + bkpath + "\" large_url=\"" + bkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                            else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape&&shapes.Checked)
                            {
                                // All auto shapes, with or without text, reach this branch when
                                // the shapes box is checked.
                                object[] args = new object[5];
                                // Text inside an auto shape is rendered into the exported picture;
                                // none of it becomes an editable textFlow, because the text branch
                                // above excludes auto shapes.
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                // The element for an auto shape has the same form as for a
                                // picture, including rotation 0, so the shape's placement comes
                                // only from lx, ly, LWidth and LHeight.
                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" +origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" +widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + bkfilename + "\" url=\"" + bkpath + "\" large_url=\"" + bkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                            else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoSmartArt && shapes.Checked)
                            {
                                // SmartArt is also gated by the shapes box.
                                object[] args = new object[5];
                                // A SmartArt graphic is exported as one flattened image; its nodes
                                // and their text are not written as separate elements.
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books += 
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + bkfilename + "\" url=\"" + bkpath + "\" large_url=\"" + bkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                            else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoShapeTypeMixed)
                            {
                                // Shapes reporting the mixed type value are exported here, without
                                // any checkbox gating.
                                object[] args = new object[5];
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + bkfilename + "\" url=\"" + bkpath + "\" large_url=\"" + bkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";


                            }
                                         //msoFreeform
                              else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoFreeform)
                            {
                                // Freeform drawings are exported whatever the checkbox state;
                                // among the slide branches only charts, auto shapes and SmartArt
                                // depend on a checkbox.
                                object[] args = new object[5];
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + bkfilename + "\" url=\"" + bkpath + "\" large_url=\"" + bkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                            else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoGroup)
                            {
                                // A group is exported as one PNG covering all its members, with
                                // lx, ly and LWidth taken from the group's bounding box. Member
                                // text is not converted to textFlow, because the members are never
                                // visited on their own.
                                object[] args = new object[5];
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + bkfilename + "\" url=\"" + bkpath + "\" large_url=\"" + bkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                             else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoDiagram)
                             {
                                // Diagram shapes take the same image path, independent of the
                                // chart and shapes boxes.
                                object[] args = new object[5];
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + bkfilename + "\" url=\"" + bkpath + "\" large_url=\"" + bkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                            else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoLine)
                            {
                                // zoom uses widths only, so for a perfectly vertical line of width
                                // 0, widthtd and therefore zoom are 0, while LHeight still carries
                                // the line's length.
                                object[] args = new object[5];
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + bkfilename + "\" url=\"" + bkpath + "\" large_url=\"" + bkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                            else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoTable)
                            {
                                // A table becomes one image of the whole grid. Its cell text is
                                // not converted, because the table reaches this branch only after
                                // failing the text test.
                                object[] args = new object[5];
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + bkfilename + "\" url=\"" + bkpath + "\" large_url=\"" + bkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                            else if (sh2.Type != Microsoft.Office.Core.MsoShapeType.msoChart && sh2.Type != Microsoft.Office.Core.MsoShapeType.msoAutoShape && sh2.Type != Microsoft.Office.Core.MsoShapeType.msoSmartArt)
                            {
                                // Any shape type not matched above is exported as an image in the
                                // same way; charts and shapes whose box is unchecked are left out.
                                object[] args = new object[5];
                                // Shapes reaching this point have a type not tested above, for
                                // example a placeholder that failed the text test. They are
                                // exported and measured with the same steps as the named branches.
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                // As in every slide branch, this element is unlocked, has type
                                // image and rotation 0, and its pic entry is added to books right
                                // after.
                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + bkfilename + "\" url=\"" + bkpath + "\" large_url=\"" + bkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }
                          

                        }
                         //母板部分
                         foreach (Microsoft.Office.Interop.PowerPoint.Shape sh2 in Inppp.SlideMaster.Shapes)
                        {
                            // Master shapes are read from Inppp on every slide, so each master
                            // image is exported again with a new name for every page. A deck of 10
                            // slides with 2 master pictures writes 20 such files and adds 20 pic
                            // entries, each pointing at its own copy.
                            Random ran = new Random(Guid.NewGuid().GetHashCode());
                            int ranoutput = ran.Next();
                            DateTime crtime = DateTime.Now;
                            string crtime2 = crtime.Year.ToString() + crtime.Month.ToString() + crtime.Day.ToString();
                            string imgname = "Lantenor" + ranoutput + "_" + crtime2;
                            float widthtd = sh2.Width / (float)72.0000 * (float)96.0000;
                            float heightid = sh2.Height / (float)72.0000 * (float)96.0000; ;
                            float lx = sh2.Left / (float)72.0000 * (float)96.0000;
                            float ly = sh2.Top / (float)72.0000 * (float)96.0000;
                            float zoom = 0;
                            // Unlike slide shapes, master shapes carry their Rotation into both
                            // rotation and l_rotation; a master shape turned 15 degrees is written
                            // with 15 in both.
                            float rotation = sh2.Rotation;
                            float origin_width = 0;
                            float origin_height = 0;
                            float zOrderPosition = sh2.ZOrderPosition;
                            int order_index = sh2.Id;
                            // The image folder is the same one used for slide shapes, so master
                            // and slide PNGs sit side by side and differ only in their random
                            // names.
                            outputfilename = Path.GetFileNameWithoutExtension(txtOutputPath.Text);
                            string imgpath = outPath + Path.DirectorySeparatorChar + outputfilename + Path.DirectorySeparatorChar + imgname + ".png";
                            string jspath = outPath + Path.DirectorySeparatorChar + outputfilename + Path.DirectorySeparatorChar + imgname + ".png";
                            string backjpg = outPath + Path.DirectorySeparatorChar + outputfilename + Path.DirectorySeparatorChar + "back.jpg";
                            string bkpath = outputfilename + "\\" + imgname + ".png";
                            string jsbkpath = outputfilename + "\\" + imgname + ".png";
                            string bkfilename = imgname + ".png";
                            string jsfilename = imgname + ".png";
                            try
                            {
                                if (!Directory.Exists(outPath + Path.DirectorySeparatorChar + outputfilename))
                                {

                                    Directory.CreateDirectory(outPath+ Path.DirectorySeparatorChar + outputfilename);

                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure to create the image folder is only shown here, and the
                                // master loop carries on. The same failure in the slide loop ends
                                // the conversion.
                                MessageBox.Show(ex.Message);
                            }
                            // Only picture, chart, auto shape, freeform and group master shapes
                            // are emitted. Master placeholders and every other type are skipped,
                            // and none of these branches depend on the chart or shapes checkboxes.
                            if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoPicture)
                            {
                                object[] args = new object[5];
                                // The export, reading back and measuring follow the same steps as
                                // the slide branches, writing into the same folder.
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                // Master elements differ from slide images in islock 1 and type
                                // bg. They are appended after the slide's own shapes, so within
                                // each page the master images come last in the markup.
                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"1\" mouseEnable=\"1\" type=\"bg\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                // The master pic entries use jsfilename and jsbkpath, which hold
                                // the same text as bkfilename and bkpath, so they take the same
                                // form as the slide entries.
                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + jsfilename + "\" url=\"" + jsbkpath + "\" large_url=\"" + jsbkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }

                            else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoChart)
                            {
                                // Master charts are exported even when the chart box is unchecked,
                                // unlike charts placed on the slides.
                                object[] args = new object[5];
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"1\" mouseEnable=\"1\" type=\"bg\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + jsfilename + "\" url=\"" + jsbkpath + "\" large_url=\"" + jsbkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                            else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoAutoShape)
                            {
                                // Master auto shapes are exported regardless of the shapes box, so
                                // every page receives them as locked background images.
                                object[] args = new object[5];
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                // Apart from the shape's own values, the markup here matches the
                                // master picture element, including islock 1, type bg and the
                                // shape's rotation.
                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"1\" mouseEnable=\"1\" type=\"bg\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + jsfilename + "\" url=\"" + jsbkpath + "\" large_url=\"" + jsbkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                            //msoFreeform
                            else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoFreeform)
                            {
                                // Master freeform shapes follow the same steps and land on every
                                // page as locked background images.
                                object[] args = new object[5];
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"1\" mouseEnable=\"1\" type=\"bg\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + jsfilename + "\" url=\"" + jsbkpath + "\" large_url=\"" + jsbkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                            else if (sh2.Type == Microsoft.Office.Core.MsoShapeType.msoGroup)
                            {
                                // A master group is exported as one image of its bounding box,
                                // just as a group on a slide is.
                                object[] args = new object[5];
                                args[0] = imgpath;
                                args[1] = Microsoft.Office.Interop.PowerPoint.PpShapeFormat.ppShapeFormatPNG;
                                args[2] = 0;
                                args[3] = 0;
                                args[4] = Microsoft.Office.Interop.PowerPoint.PpExportMode.ppScaleToFit;
                                object[] rargs = args;
                                sh2.GetType().InvokeMember("Export", System.Reflection.BindingFlags.InvokeMethod, null, sh2, rargs);
                                string fileName11 = rargs[0].ToString();
                                using (FileStream fs = new FileStream(fileName11, FileMode.Open, FileAccess.Read))
                                {
                                    Image image = Image.FromStream(fs);
                                    origin_width = image.Width * 96;
                                    origin_height = image.Height * 96;
                                    image.Dispose();

                                    origin_width = origin_width / (float)72.0000;
                                    origin_height = origin_height / (float)72.0000;

                                    zoom = widthtd / origin_width;
                                }

                                // Every master element on a page shares that page's id, so a page
                                // with 3 slide images and 2 master images has 5 img elements with
                                // the same id.
                                xmlContent +=
                                        "      <img id=\"" + slidescount + "\" src=\"" + jsbkpath + "\" origin_src=\"" + jsbkpath + "\" file_name=\"" + jsfilename +
                                        "\" origin_width=\"" + origin_width + "\" origin_height=\"" + origin_height + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + rotation +
                                        "\" l_rotation=\"" + rotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + order_index + "\" lx=\"" + lx + "\" ly=\"" + ly + "\" LWidth=\"" + widthtd + "\" LHeight=\"" + heightid +
                                        "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"1\" mouseEnable=\"1\" type=\"bg\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + ranoutput + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";

                                xmlContent +=
                                        "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                xmlContent += "      </img>\r\n";

                                books +=
                                        "<pic id=\"" + ranoutput + "\" fileName=\"" + jsfilename + "\" url=\"" + jsbkpath + "\" large_url=\"" + jsbkpath + "\" width=\"NaN\" originWidth=\"" + origin_width + "\" height=\"NaN\" originHeight=\"" + origin_height +
                                       "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + crtime2 + "\" createTime=\"" + crtime2 + "\" updateTime=\"" + crtime2 + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + ranoutput + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }

                        }
                        
                        
                        // The counter and both bars move only after the master shapes have been
                        // appended, so the status text reports the number of pages finished; after
                        // the last slide it equals the slide count.
                        slidescount += 1;
                         toolStripStatusLabel2.Text = "正在导出第"+ slidescount + "页 请稍等……";
                        progressBar1.Value += 1;
                        toolStripProgressBar1.Value += 1;
                        // These two closing tags end the page and its pages wrapper for the
                        // current slide; every slide opens and closes its own pair.
                        xmlContent += "    </page>\r\n";
                        xmlContent += "  </pages>\r\n";
                    }

                    // After the last slide the doc element is closed, and picdata receives every
                    // pic entry gathered from slide and master images, in the order they were
                    // exported.
                    xmlContent += "    <txtStrs/>\r\n";
                    xmlContent += "  </doc>\r\n";
                    xmlContent += "  <picdata>" + books + "</picdata>\r\n";
                    xmlContent += "</UniPhoto>\r\n";
                    // The whole document goes to the file in one call, followed by an extra empty
                    // line; the writer flushes and closes when the using block ends.
                    sw.WriteLine(xmlContent);
                    sw.WriteLine();
                }
            }
            catch (Exception ex)
            {
                // Any exception from opening, exporting, measuring or writing ends up here. After
                // the message, finally re-enables the tabs and releases the COM objects, and then
                // the return skips the success message and the progress reset.
                MessageBox.Show(ex.Message);
                return;
            }
            finally
            {
                // The tabs are re-enabled on every path through the try block, whether it
                // succeeded or failed.
                tabControl1.Enabled = true;
                if (InApp != null)
                {
                  // ReleaseComObject throws an ArgumentException for an object that is not a COM
                  // object, so it is called only when IsComObject is true. Setting the field to
                  // null afterwards is what makes the check at the top reject the next click.
                  if (System.Runtime.InteropServices.Marshal.IsComObject(InApp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(InApp);
                 InApp = null;
                }
                // Inppp is still null when the Open call itself failed, so the null test skips the
                // release in that case.
                if (Inppp != null)
                {
                  if (System.Runtime.InteropServices.Marshal.IsComObject(Inppp)) System.Runtime.InteropServices.Marshal.ReleaseComObject(Inppp);
                 Inppp = null;
                }
            }
            // Reached only when no exception was caught; the finally block has already released the
            // COM objects.
            toolStripStatusLabel2.Text = "导出完成";
            // The success box shows OK and Cancel, but the result is not read, so both buttons
            // simply close it.
            MessageBox.Show("导出成功！", "错误提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
            // progressBar1 is reset only here, after success, so after a failure it keeps the
            // count it had reached.
            progressBar1.Value = 0;
        }
    }
}
