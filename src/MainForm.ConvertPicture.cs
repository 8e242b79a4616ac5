/*
 * Turns the presentation named in the input box into one XML document with a UniPhoto root,
 * written to the output path, plus a folder of PNG images, one for each exported shape. The click
 * handler opens the file through the PowerPoint application object held in InApp and reads the
 * page size to pick widescreen or standard labels. It then walks each slide: it writes a page
 * entry with the slide's background colour, exports each slide shape of a handled type and then
 * each handled slide-master shape through Shape.Export, and measures every PNG to set its zoom.
 * Two strings grow side by side: bodyXML holds the page layout with one img entry per image, and
 * DataXML holds a catalogue of pic entries, joined to the img entries by a shared random key. The
 * text is written only after the last slide. The finally block then releases both COM objects and
 * clears InApp and Inppp, so each InApp serves one conversion.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Reflection;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

namespace PPTZHLantenor
{
    /// <summary>
    ///程序主窗体
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// All of the work happens inside this one click handler with no background thread, so
        /// every Office call, image export and file write happens in order on the form's thread.
        /// Three guards run first, and each returns with a message before anything is touched.
        /// After them the try block owns every side effect, and its finally block is the one place
        /// that gives the COM objects back. The result is a message box, either the exception text
        /// or the success note, plus the files on disk.
        /// </summary>
        private void btnConvertPicture_Click(object sender, EventArgs e)
        {
            // InApp is the PowerPoint application object this method needs. The finally block
            // below sets it to null after every run, successful or not, so a second click finds it
            // null and stops here. These three early returns sit before the try, so the finally
            // does not run for them: the tabs keep their state and nothing is released.
            if (InApp == null)
            {
                MessageBox.Show("没有找到PPT或者已经转换过，是否重新转换", "提示：");
                return;
            }
            // Both paths are read once from the text boxes here. outputPath is the XML file that
            // the StreamWriter below creates or overwrites. The shape loops read
            // txtOutputPath.Text again for each shape to name the image folder.
            string inputPath = txtInputPath.Text;
            string outputPath = txtOutputPath.Text;
            // File.Exists returns false for null, for an empty string and for a path that names a
            // directory, so this one check also covers an unset input box. The extension is not
            // checked here; a file PowerPoint cannot open fails later at Presentations.Open and
            // ends in the catch.
            if (!System.IO.File.Exists(inputPath))
            {
                MessageBox.Show("请选择文件");
                return;
            }


            // The null test comes first so Trim is never called on null. Text made only of spaces
            // trims to an empty string and is rejected. Only emptiness is checked; whether the
            // folder of outputPath exists is found out when the StreamWriter opens.
            if (outputPath == null || string.IsNullOrEmpty(outputPath.Trim()))
            {
                MessageBox.Show("请选择输出目录");
                return;
            }

            // outPath, not outputPath, is the folder under which the image subfolder is built for
            // every shape. This creation runs before the try, so an exception from CreateDirectory
            // here leaves the method without the catch's message box and without the finally
            // block.
            if (!Directory.Exists(outPath))
            {
                Directory.CreateDirectory(outPath);
            }


            // The catch shows every exception and returns. So the status text, the success message and the
            // progress reset after the finally only run when every slide was converted.
            try
            {
                // The tabs stay disabled while the DoEvents calls below let clicks through.
                tabControl1.Enabled = false;
                //选中的pptx文件打开方法
                using (System.IO.StreamWriter newFilePPtx = new System.IO.StreamWriter(outputPath))
                {
                    // The three flags are ReadOnly true, Untitled true and WithWindow false, so
                    // the presentation opens as an untitled copy without a visible window. Inppp
                    // holds it until the finally block releases it. The writer above has already
                    // created or emptied the output file by this point, so a failure here leaves
                    // that file empty.
                    Inppp = InApp.Presentations.Open(inputPath,
                    MsoTriState.msoTrue, MsoTriState.msoTrue, MsoTriState.msoFalse);
                    //获取文档的类型 分为宽屏或者标准
                    float slideWidth = Inppp.PageSetup.SlideWidth / 72.0f * 96.0f;
                    // PageSetup gives the size in points; dividing by 72 and multiplying by 96
                    // gives pixels at 96 per inch. Example: a 720 by 540 point page becomes 960 by
                    // 720, and a 960 by 540 point page becomes 1280 by 720. These two values go
                    // unchanged into the width and height of every page entry.
                    float slideHeight = Inppp.PageSetup.SlideHeight / 72.0f * 96.0f;
                    // ratio is width over height. The 96/72 factor cancels, so it equals the ratio in
                    // points. Example: 960/720 gives about 1.3333 and 1280/720 about 1.7778.
                    float ratio = slideWidth / slideHeight;
                    // userSubject, youtFname and productCode start empty or zero, but both
                    // branches below assign all three, so no output ever carries those starting
                    // values.
                    string userSubject = "";
                    string youtFname = "";
                    // The literal has more digits than a float keeps, so it is rounded to the
                    // nearest float when assigned, and that rounded value is what ratio is
                    // compared against.
                    float widescreen = 1.777777778f;
                    int productCode = 0;
                    // This is an exact float comparison. Only a size whose ratio gives the very
                    // same float as widescreen counts as 16:9, for example 1280/720. Every other ratio,
                    // including 16:10 and custom sizes, takes the 4:3 labels, the 4:3 file name
                    // and productCode 1415.
                    if (ratio == widescreen)
                    {
                        // In the widescreen case, the label goes into userSubject and productName,
                        // the file name into youtFname, and 1414 into productID in the config
                        // block. Nothing else in the output depends on this choice; page sizes
                        // come straight from slideWidth and slideHeight.
                        userSubject = "宽屏(16:9)";
                        youtFname = "宽屏(169).tu";
                        productCode = 1414;
                    }
                    else
                    {
                        // This standard case is taken for every ratio that is not the exact
                        // widescreen float, for example 960 / 720 = 1.3333. The same three fields
                        // get the 4:3 label, the 4:3 file name and 1415.
                        userSubject = "标准(4:3)";
                        youtFname = "标准(43).tu";
                        productCode = 1415;
                    }


                    // bodyXML collects the whole document in order, from the root to its closing
                    // tag. DataXML collects only the pic catalogue entries and is spliced into
                    // bodyXML once, inside picdata, after the last slide. Every export branch adds
                    // exactly one entry to each, so the two lists stay the same length and in the
                    // same order.
                    string bodyXML = "";
                    string DataXML = "";

                    // The document is built by plain concatenation with no escaping. userSubject and
                    // youtFname are fixed strings, but file names go into attributes raw. The output
                    // stays well-formed only while the output file name holds no &, < or double
                    // quote.
                    bodyXML += "<UniPhoto>\r\n";
                    // videodata is written as an empty element. The config block that follows is
                    // constant text except for productID, userSubject, productName and youtFname,
                    // which come from the slide size choice.
                    bodyXML += "  <videodata/>\r\n";
                    bodyXML += "  <config>\r\n";
                    bodyXML += "    <isUseEbook>true</isUseEbook>\r\n";
                    // shopingItemID is written as the literal four-letter text null inside the
                    // element, not left out or emptied.
                    bodyXML += "    <shopingItemID>" + "null" + "</shopingItemID>\r\n";
                    // productCode is an int, so it is written as plain digits with no culture
                    // formatting, either 1414 or 1415.
                    bodyXML += "    <productID>" + productCode + "</productID>\r\n";
                    bodyXML += "    <initProXmlSev>null</initProXmlSev>\r\n";
                    bodyXML += "    <moduleType>7</moduleType>\r\n";
                    // sysStyleId here, like moduleType above and themeID below, is a fixed number
                    // copied unchanged into every file this method produces.
                    bodyXML += "    <sysStyleId>112142</sysStyleId>\r\n";
                    bodyXML += "    <byAiCreate>no</byAiCreate>\r\n";
                    // userSubject appears twice in the config: here on its own, and again after
                    // the fixed prefix inside productName, so both change together with the 16:9
                    // or 4:3 choice.
                    bodyXML += "    <userSubject>" + userSubject + "</userSubject>\r\n";
                    bodyXML += "    <editInOffline>no</editInOffline>\r\n";
                    bodyXML += "    <themeName>" + "空白模板" + "</themeName>\r\n";
                    bodyXML += "    <themeID>2900</themeID>\r\n";
                    bodyXML += "    <createFromtut>no</createFromtut>\r\n";
                    bodyXML += "    <canSetProSize>false</canSetProSize>\r\n";
                    bodyXML += "    <opusTitle/>\r\n";
                    bodyXML += "    <opusAutor/>\r\n";
                    // opusID is fixed text, so every file produced carries the same value here
                    // whatever presentation it came from.
                    bodyXML += "    <opusID>41E3561E-E759-9C66-2203-7B94CAF5DA6A</opusID>\r\n";
                    bodyXML += "    <isForWeb>false</isForWeb>\r\n";
                    bodyXML += "    <productName>幻灯演示:" + userSubject + "</productName>\r\n";
                    // diff and version are constants written as they stand, the same in every
                    // output.
                    bodyXML += "    <diff>1449118231013</diff>\r\n";
                    bodyXML += "    <version>4.1.1</version>\r\n";
                    // youtFname is one of the two fixed names chosen above; it has no link to the
                    // name of the output file or the input file.
                    bodyXML += "    <youtFname>" + youtFname + "</youtFname>\r\n";
                    bodyXML += "  </config>\r\n";
                    // The doc element's attributes are all fixed, including its own productID,
                    // which stays 1413 whatever productCode the config block received. Pages
                    // follow as children of doc, one pages element per slide.
                    bodyXML += "  <doc productID=\"1413\" usingNote=\"false\" coverTogether=\"true\" appingline=\"assets/images/appingLine_calend.png\" minpage=\"0\" maxpage=\"100\" isShowHeader=\"false\" isShowFooter=\"false\" coverPage23=\"yes\" frameImgUrl=\"\" frameWidth=\"0\" frameHeight=\"0\" txtRangLimit=\"yes\" autoFlow=\"off\" turnModel=\"V2\" dpi=\"72\" version=\"411\">\r\n";

                    //获取每一张ppt
                    int inPageCut = 0;
                    // Only Minimum is set before the loop. Maximum is set inside it, and Value
                    // goes back to 0 only after a successful run, so after a failed run the bar
                    // keeps the value it reached.
                    progressBar1.Minimum = 0;
                    // Slides are walked in the presentation's order, and inPageCut numbers them
                    // from 0. With no slides the loop body never runs: the output still gets the
                    // config block, an empty doc and an empty picdata, and the success message
                    // still shows.
                    foreach (Slide inSlide in Inppp.Slides)
                    {
                        // Office packs this colour with red in the low byte. The string is written
                        // low byte first, so it comes out as red, green, blue.
                        int RGBback = inSlide.Background.Fill.ForeColor.RGB;
                        // Example: 16711680 (0xFF0000) gives blue=255, green=0, red=0 and the string
                        // "#0000ff". A value of 255 gives blue=0, green=0, red=255 and "#ff0000".
                        int blue = RGBback / (256 * 256);
                        // green takes what is left after the blue part is removed and divides it
                        // by 256. Example: pure green is 0x00FF00, which is 65280; blue is 0, and
                        // green is 65280 / 256 = 255.
                        int green = (RGBback - (blue * 256 * 256)) / 256;
                        // red is the remainder below 256 once blue and green are removed; for
                        // 65280 it is 65280 - 0 - 255 * 256 = 0.
                        int red = RGBback - (blue * 256 * 256) - (green * 256);
                        // Convert.ToString with base 16 gives lower-case digits and no leading
                        // zero, so PadLeft widens each part to two characters. Example: red 10,
                        // green 5 and blue 255 give "0a", "05" and "ff", and the string "#0a05ff".
                        string color = "#" + Convert.ToString(red, 16).PadLeft(2, '0') + Convert.ToString(green, 16).PadLeft(2, '0') + Convert.ToString(blue, 16).PadLeft(2, '0');
                        // Each slide gets a pages wrapper and, inside it, one page element; both
                        // use inPageCut as their id, so the first slide is 0. The page element
                        // stays open until the closing tags after both shape loops, and every img
                        // entry for this slide goes inside it.
                        bodyXML += "    <pages id=\"" + inPageCut + "\" name=\"\" type=\"paging\" safelineT=\"3\" safelineB=\"3\" safelineL=\"3\" safelineR=\"3\" bleedlineT=\"3\" bleedlineB=\"3\" bleedlineL=\"3\" bleedlineR=\"3\">\r\n";
                        // slideWidth, slideHeight and all later floats are turned into text with the current
                        // culture. On a system that uses a comma as decimal separator, these
                        // attributes get commas. width and height are the same on every page, and
                        // num is the total slide count, not this page's number.
                        bodyXML += "      <page id=\"" + inPageCut + "\" num=\"" + Inppp.Slides.Count + "\" bleedlineTP=\"8.503937007874017\" bleedlineBP=\"8.503937007874017\" bleedlineLP=\"8.503937007874017\" bleedlineRP=\"8.503937007874017\" name=\"GGGG\" isLockpaging=\"false\" width=\"" + slideWidth + "\" height=\"" + slideHeight + "\" isFolio=\"false\" layout=\"8634\" autoCreat=\"0\" isMakePdf=\"true\" pagePostion=\"left\" background_color=\"" + color + "\" background_type=\"colorblock\" backImgLocalApp=\"false\" backImgFillType=\"repeat\" backImgOriginW=\"0\" backImgOriginH=\"0\" backImgID=\"0\" zheLineCount=\"0\" headerStyleID=\"2\" headerRightStyleID=\"2\" footerStyleID=\"4\" footerRightStyleID=\"4\" centerRightStyleID=\"7\" centerStyleID=\"7\" bgType=\"null\" pageEnable=\"true\" pageEnableTip=\"本页无须编辑\" autoAddShapeCode=\"false\" shapePointBy=\"LB\" pageShow=\"true\" pageInfo=\"\" maskUrl=\"\" topImgUrl=\"\" pic_style=\"0\" turnPageEffect=\"V2\" curMaskPageType=\"0\" curIsGroup=\"false\" bgMusicUrl=\"\" background_alpha=\"1\" background_blur=\"0\" curIsMaskPage=\"false\">\r\n";
                        // The scene block is the same fixed text for every page and comes before
                        // the page's image entries.
                        bodyXML += "        <scene>\r\n";
                        bodyXML += "          <applinglineType direnction=\"v\" pagesType=\"paging\" showPart=\"none\" applingImgdir=\"\" forPageCount=\"1\"/>\r\n";
                        bodyXML += "        </scene>\r\n";
                        // Maximum is reassigned on every slide with the same count, so it already
                        // holds the total before the first Value increment at the end of this
                        // iteration. On a full run Value ends at Slides.Count, which equals
                        // Maximum.
                        progressBar1.Maximum = Inppp.Slides.Count;
                        // The total is shown here, with the same text on every slide; the per-page
                        // progress text goes into a different label at the end of the iteration.
                        toolStripStatusLabel3.Text = "PPT共有" + Inppp.Slides.Count + "页";
                        // outstr is declared once per slide but is set again for each shape from
                        // the output box.
                        string outstr = "";
                        // 遍历每一个shape 的类型

                        foreach (Shape shape in inSlide.Shapes)
                        {
                            // A new Random is created for each shape, seeded from a new Guid, since
                            // clock seeds repeat within one tick. RandKey ends up in the image
                            // file name, in cur_pic_data_id on the img entry, and as the id of the
                            // pic entry in the catalogue. That shared value is the only link
                            // between an image and its catalogue record.
                            Random ran = new Random(Guid.NewGuid().GetHashCode());
                            // Random.Next with no arguments returns a value from 0 up to
                            // int.MaxValue - 1, so the key is never negative and the file name
                            // never carries a minus sign. Each shape draws its own key, so two
                            // shapes share a file name only if two draws happen to match.
                            int RandKey = ran.Next();
                            DateTime dt = System.DateTime.Now;
                            string year = dt.Year.ToString();
                            string month = dt.Month.ToString();
                            string day = dt.Day.ToString();
                            // time is built from the local date with no zero padding: the year,
                            // then the month, then the day, each as plain digits. Month 1 with day
                            // 12 and month 11 with day 2 both end in 112. The clock is read once
                            // per shape, and the same string also fills the three time attributes
                            // of the pic entry.
                            string time = year + month + day;
                            // gigyoutuId is the common stem. The PNG on disk, the src and
                            // file_name values of the img entry, and the fileName and url values
                            // of the pic entry are all built from it with .png added. The pic
                            // entry's cach_url uses RandKey alone instead.
                            string gigyoutuId = "Lantenor" + RandKey + "_" + time;

                            // Shape size and position come in points from the slide's top-left
                            // corner and are turned into pixels the same way as the page size.
                            // Example: a shape at Left 72 and Top 36 that is 144 points wide gets
                            // lx 96, ly 48 and LWidth 192.
                            float shwidth = shape.Width / 72.0f * 96.0f;
                            float shheight = shape.Height / 72.0f * 96.0f;
                            float left = shape.Left / 72.0f * 96.0f;
                            float top = shape.Top / 72.0f * 96.0f;
                            // zoom stays 0 unless an export branch below measures the PNG.
                            // shapeRotation stays 0 for every slide shape, so slide entries are
                            // written with rotation 0; only the master loop reads Shape.Rotation.
                            float zoom = 0;
                            float shapeRotation = 0;

                            // zwidth and zheight start at 0 and are set only inside an export
                            // branch. A shape that takes no branch adds nothing to either XML
                            // string, so these zeros never reach the output.
                            float zheight = 0, zwidth = 0;
                            int ZIndex = shape.ZOrderPosition;
                            // The PowerPoint shape Id is written as the img entry's index
                            // attribute; it is the only per-shape number that comes from the
                            // presentation rather than from RandKey.
                            int id = shape.Id;

                            // The folder name is the output file's name without its extension,
                            // read from the text box again for every shape. Example: an output
                            // named demo.xml gives demo, so images go into a demo folder under
                            // outPath.
                            outstr = Path.GetFileNameWithoutExtension(txtOutputPath.Text);
                            //图片路径
                            string tuPath = outPath + Path.DirectorySeparatorChar + outstr + Path.DirectorySeparatorChar + gigyoutuId + ".png";
                            //背景路径
                            string bgPath = outPath + Path.DirectorySeparatorChar + outstr + Path.DirectorySeparatorChar + gigyoutuId + ".png";
                            //页面背景
                            string outPageBg = outPath + Path.DirectorySeparatorChar + outstr + Path.DirectorySeparatorChar + "back.jpg";
                            //XML图片保存的数据
                            string itemStr = outstr + "\\" + gigyoutuId + ".png";
                            // itemStr and bigItemStr are the same relative path: the folder name,
                            // a backslash, gigyoutuId and .png. The backslash is written literally
                            // into the XML, while the path on disk is joined with
                            // Path.DirectorySeparatorChar.
                            string bigItemStr = outstr + "\\" + gigyoutuId + ".png";
                            string cachItemStr = gigyoutuId + ".png";
                            // fileNameStr is the bare file name with no folder, used in file_name
                            // and fileName.
                            string fileNameStr = gigyoutuId + ".png";

                            //首先创建用于保存图片的文件夹
                            try
                            {
                                // The folder check runs for every shape, although it is the same
                                // folder each time; after the first success it finds the folder
                                // present and does nothing.
                                if (!Directory.Exists(outPath + Path.DirectorySeparatorChar + outstr))
                                {
                                    Directory.CreateDirectory(outPath + Path.DirectorySeparatorChar + outstr);
                                }
                            }
                            catch (Exception dirEx)
                            {
                                // A failure to create the folder is shown and then passed over,
                                // and the shape goes on to its export. For a shape that takes an
                                // export branch, either the export call or the FileStream below
                                // then throws into the outer catch.
                                MessageBox.Show(dirEx.Message);
                            }




                            //文本框,图片转换使用ppshape.png
                            if (shape.HasTextFrame == MsoTriState.msoTrue && shape.Type != MsoShapeType.msoAutoShape)
                            {
                                // This first branch takes any shape with a text frame except
                                // autoshapes, such as text boxes, whatever the checkboxes say and
                                // before any of the type branches below. It passes 1920 and 1080
                                // as the two scale values, where every other branch passes 0.
                                object[] obj = new object[5];
                                // The array holds the five arguments in the order Export takes
                                // them: target path, image format, the two scale values and the
                                // export mode. InvokeMember passes the array as the argument list,
                                // so obj[0] can be read back afterwards.
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 1920;
                                obj[3] = 1080;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                // strpic is read back from obj[0], which still holds tuPath, so
                                // the file opened is the one Export was told to write.
                                string strpic = obj[0].ToString();
                                // FileMode.Open throws if Export wrote no file. That exception
                                // ends the whole conversion through the catch below, and no XML
                                // is written.
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    // The image is decoded from the open stream only to read its
                                    // pixel width and height. It is disposed at once, and the
                                    // stream closes at the end of the using block, so the PNG is
                                    // not held open afterwards.
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    // zoom compares the shape's width on the page with the scaled
                                    // PNG width; the height plays no part. Example: a shape 144
                                    // points wide has shwidth 192, and with zwidth 512 the zoom is
                                    // 192 / 512 = 0.375.
                                    zoom = shwidth / zwidth;
                                }




                                // The img entry takes its id from inPageCut, so all images on one
                                // page share that id. index takes the shape Id and cur_pic_data_id
                                // takes RandKey. Slide shapes are written with type image and
                                // islock 0, which sets them apart from the master entries later in
                                // the page.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                // The filterStyle child is the same fixed text in every branch of
                                // both loops.
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                // The img element closes here. The matching pic entry for DataXML
                                // follows, with RandKey as its id, the same file name and url,
                                // originWidth and originHeight from zwidth and zheight, and
                                // imgSize fixed at 6672 whatever the file's real size.
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }
                            else if (shape.Type == MsoShapeType.msoPicture)
                            {
                                // Pictures reach this branch only when the first branch did not
                                // match. From here on, every branch passes 0 in both scale slots.
                                object[] obj = new object[5];
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                // As in the text branch, the path comes back from obj[0] and is
                                // opened read-only; a missing PNG throws and ends the whole run.
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    // This is the same measurement as in the text branch: a 300 by
                                    // 200 pixel PNG gives zwidth 400 and zheight about 266.67.
                                    zoom = shwidth / zwidth;
                                }



                                // The only textual difference from the other slide branches is
                                // that src uses bigItemStr instead of itemStr. Both strings are
                                // built the same way, so the written value is identical.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + bigItemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }
                            else if (shape.Type == MsoShapeType.msoChart && chart.Checked == true)//图表
                            {
                                // Charts take this branch only while the chart box is checked.
                                // With the box unchecked, a chart is left out.
                                object[] obj = new object[5];
                                // This chart branch fills the five slots exactly as the picture
                                // branch does, with a new array for each shape.
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    // zoom example: a chart 360 points wide has shwidth 480; if
                                    // its PNG is 720 pixels wide, zwidth is 960 and zoom is 0.5.
                                    zoom = shwidth / zwidth;
                                }

                                // The entry layout is the same as in the other slide branches:
                                // type image, islock 0 and rotation 0.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }
                            else if (shape.Type == MsoShapeType.msoAutoShape && shapes.Checked == true)
                            {
                                // Autoshapes come here only while the shapes box is checked; with it
                                // unchecked they are left out. Autoshapes that carry text also
                                // arrive here, because the first branch excludes them.
                                object[] obj = new object[5];
                                // This is the only slide branch that can export an autoshape,
                                // since the first branch and the last branch both exclude that
                                // type.
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    // zoom example: an autoshape 90 points wide has shwidth 120; a
                                    // PNG 240 pixels wide gives zwidth 320 and zoom 0.375.
                                    zoom = shwidth / zwidth;
                                }

                                // This appends one img entry for the autoshape. Like every slide
                                // entry, it goes inside the page opened for the current slide.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }


                            else if (shape.Type == MsoShapeType.msoSmartArt && shapes.Checked == true)
                            {
                                // SmartArt uses the same shapes box as autoshapes. With the box
                                // unchecked, SmartArt is left out.
                                object[] obj = new object[5];
                                // The SmartArt branch uses the same five arguments, so the whole
                                // SmartArt object becomes one PNG, one img entry and one pic
                                // entry.
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    // zoom example: equal widths give 1, for instance shwidth 200
                                    // with a PNG 150 pixels wide, since 150 * 96 / 72 = 200.
                                    zoom = shwidth / zwidth;
                                }

                                // The SmartArt entry carries the same attributes as every other
                                // slide entry; nothing in the XML records that it came from
                                // SmartArt.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }

                            else if (shape.Type == MsoShapeType.msoShapeTypeMixed)
                            {
                                // This branch is taken when Shape.Type reports the mixed value. No
                                // checkbox gates this branch or any later one in the slide loop.
                                object[] obj = new object[5];
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    // The width ratio is computed here as in every branch, so a
                                    // mixed-type shape gets a zoom by the same rule.
                                    zoom = shwidth / zwidth;
                                }

                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }

                            else if (shape.Type == MsoShapeType.msoFreeform)
                            {
                                // Freeform shapes are exported whatever the shapes checkbox says;
                                // that box gates only autoshapes and SmartArt.
                                object[] obj = new object[5];
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    zoom = shwidth / zwidth;
                                }

                                // The freeform entry uses itemStr for src and bigItemStr for
                                // origin_src, which hold the same path.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }

                            else if (shape.Type == MsoShapeType.msoGroup)
                            {
                                // A group is exported as a single PNG of the whole group. Its
                                // members are not visited one by one, so the group yields one img
                                // entry and one pic entry.
                                object[] obj = new object[5];
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    zoom = shwidth / zwidth;
                                }

                                // The group's index is the group shape's own Id, and its lx, ly,
                                // LWidth and LHeight are the group's outer box in pixels.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }

                            else if (shape.Type == MsoShapeType.msoDiagram)
                            {
                                // This diagram branch also has no checkbox test and writes the
                                // same kind of entry as the branches above.
                                object[] obj = new object[5];
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    zoom = shwidth / zwidth;
                                }

                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }

                            else if (shape.Type == MsoShapeType.msoLine)// 直线 图标
                            {
                                // Lines take this branch, with the same export and measurement as
                                // the others.
                                object[] obj = new object[5];
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    zoom = shwidth / zwidth;
                                }

                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }

                            else if (shape.Type == MsoShapeType.msoTable)
                            {
                                // Tables reach this branch only when the first branch did not take
                                // them, that is, when HasTextFrame is not msoTrue for the table
                                // shape.
                                object[] obj = new object[5];
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    zoom = shwidth / zwidth;
                                }

                                // Like every other branch, the table becomes one image entry; its
                                // cells are not written as separate items.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";

                            }
                            else if (shape.Type != MsoShapeType.msoChart && shape.Type != MsoShapeType.msoAutoShape && shape.Type != MsoShapeType.msoSmartArt)
                            {
                                // Every other slide shape not caught by a branch above ends up
                                // here, so it yields one PNG, one img entry and one pic entry.
                                // Charts and shapes whose box is unchecked are left out.
                                object[] obj = new object[5];
                                // This catch-all branch writes exactly the same output as the type
                                // branches above it; only the type test differs.
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    zoom = shwidth / zwidth;
                                }

                                // The entry text here matches the other slide branches, so no
                                // attribute tells a caught-all shape apart from a typed one.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"0\" mouseEnable=\"1\" type=\"image\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }
                        }


                        // After the slide's own shapes, the slide master's shapes are added to the
                        // same page. The master is the same for every slide, so each page gets
                        // fresh exports of the same master shapes, each with its own RandKey and
                        // PNG file. Only pictures, charts, autoshapes, freeforms and groups are
                        // handled here; every other master shape type adds nothing, and none of
                        // the checkboxes apply.
                        foreach (Shape shape in Inppp.SlideMaster.Shapes)
                        {
                            // The key, the date stem and the paths are built exactly as in the
                            // slide loop, so master PNGs share the image folder and the naming
                            // scheme with slide PNGs.
                            Random ran = new Random(Guid.NewGuid().GetHashCode());
                            int RandKey = ran.Next();
                            DateTime dt = System.DateTime.Now;
                            string year = dt.Year.ToString();
                            string month = dt.Month.ToString();
                            string day = dt.Day.ToString();
                            string time = year + month + day;
                            string gigyoutuId = "Lantenor" + RandKey + "_" + time;

                            float shwidth = shape.Width / 72.0f * 96.0f;
                            float shheight = shape.Height / 72.0f * 96.0f;
                            float left = shape.Left / 72.0f * 96.0f;
                            float top = shape.Top / 72.0f * 96.0f;
                            float zoom = 0;
                            // Unlike slide shapes, master shapes keep their rotation in degrees
                            // from Shape.Rotation, and that value is written into both rotation
                            // and l_rotation.
                            float shapeRotation = shape.Rotation;

                            float zheight = 0, zwidth = 0;
                            int ZIndex = shape.ZOrderPosition;
                            int id = shape.Id;

                            // The same folder name as in the slide loop, so master images land
                            // next to the slide images.
                            outstr = Path.GetFileNameWithoutExtension(txtOutputPath.Text);
                            //图片路径
                            string tuPath = outPath + Path.DirectorySeparatorChar + outstr + Path.DirectorySeparatorChar + gigyoutuId + ".png";
                            //背景路径
                            string bgPath = outPath + Path.DirectorySeparatorChar + outstr + Path.DirectorySeparatorChar + gigyoutuId + ".png";
                            //页面背景
                            string outPageBg = outPath + Path.DirectorySeparatorChar + outstr + Path.DirectorySeparatorChar + "back.jpg";
                            //XML图片保存的数据
                            string itemStr = outstr + "\\" + gigyoutuId + ".png";
                            string bigItemStr = outstr + "\\" + gigyoutuId + ".png";
                            string cachItemStr = gigyoutuId + ".png";
                            string fileNameStr = gigyoutuId + ".png";

                            //首先创建用于保存图片的文件夹
                            try
                            {
                                if (!Directory.Exists(outPath + Path.DirectorySeparatorChar + outstr))
                                {
                                    Directory.CreateDirectory(outPath + Path.DirectorySeparatorChar + outstr);
                                }
                            }
                            catch (Exception dirEx)
                            {
                                MessageBox.Show(dirEx.Message);
                            }




                            // Master pictures are exported and measured the same way as slide
                            // pictures.
                            if (shape.Type == MsoShapeType.msoPicture)
                            {
                                object[] obj = new object[5];
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    zoom = shwidth / zwidth;
                                }

                                // Master entries differ from slide entries in three attributes:
                                // type bg, islock 1 and the real rotation. Everything else,
                                // including the id from inPageCut, follows the slide layout.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"1\" mouseEnable=\"1\" type=\"bg\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }
                            else if (shape.Type == MsoShapeType.msoChart)//图表图片
                            {
                                // Master charts are exported without checking the chart box that
                                // gates slide charts.
                                object[] obj = new object[5];
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    zoom = shwidth / zwidth;
                                }
                                // This is the same bg and locked entry as the master picture
                                // branch.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"1\" mouseEnable=\"1\" type=\"bg\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }
                            else if (shape.Type == MsoShapeType.msoAutoShape)//形状
                            {
                                // Master autoshapes also ignore the shapes checkbox, and an
                                // autoshape with text is exported here as one image.
                                object[] obj = new object[5];
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    zoom = shwidth / zwidth;
                                }
                                // The master autoshape entry is marked as background and locked,
                                // like the other master entries.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"1\" mouseEnable=\"1\" type=\"bg\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }

                            else if (shape.Type == MsoShapeType.msoFreeform)//任意多边形图
                            {
                                // Master freeforms follow the same export and entry pattern.
                                object[] obj = new object[5];
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    zoom = shwidth / zwidth;
                                }
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"1\" mouseEnable=\"1\" type=\"bg\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }

                            else if (shape.Type == MsoShapeType.msoGroup)//组合图
                            {
                                // A master group becomes one PNG and one entry, just as a slide
                                // group does.
                                object[] obj = new object[5];
                                obj[0] = tuPath;
                                obj[1] = PpShapeFormat.ppShapeFormatPNG;
                                obj[2] = 0;
                                obj[3] = 0;
                                obj[4] = PpExportMode.ppScaleToFit;

                                // 使用Invoke调用方法,因为在2003中，Shape类型中没有Export方法，需要将参数装入obj中，再使用
                                // ppShapeFormat格式为png是导出，可以导出为jpg、png等格式
                                shape.GetType().InvokeMember("Export", BindingFlags.InvokeMethod, null, shape, obj);
                                string strpic = obj[0].ToString();
                                using (System.IO.FileStream fs = new System.IO.FileStream(strpic, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                                {
                                    System.Drawing.Image objImage = System.Drawing.Image.FromStream(fs);
                                    //保存原始图形大小，此会影响到缩放比例
                                    zwidth = objImage.Width * 96;
                                    zheight = objImage.Height * 96;
                                    objImage.Dispose();
                                    zwidth = zwidth / 72.0f;
                                    zheight = zheight / 72.0f;
                                    zoom = shwidth / zwidth;
                                }
                                // This is the last kind of master entry; a master shape of any
                                // type not listed above leaves no trace on the page.
                                bodyXML += "      <img id=\"" + inPageCut + "\" src=\"" + itemStr + "\" origin_src=\"" + bigItemStr + "\" file_name=\"" + fileNameStr + "\" origin_width=\"" + zwidth + "\" origin_height=\"" + zheight + "\" alpha=\"1\" zoom=\"" + zoom + "\" rotation=\"" + shapeRotation + "\" l_rotation=\"" + shapeRotation + "\" upload_date=\"1449205562032\" taken_date=\"1448959502219\" index=\"" + id + "\" lx=\"" + left + "\" ly=\"" + top + "\" LWidth=\"" + shwidth + "\" LHeight=\"" + shheight + "\" x=\"0\" y=\"0\" lastX=\"0\" lastY=\"0\" borderVisable=\"1\" Width=\"\" Height=\"\" islock=\"1\" mouseEnable=\"1\" type=\"bg\" tipStr=\"拖图片到此处\" cach_url=\"\" cur_pic_data_id=\"" + RandKey + "\" mothersetPostion=\"none\" canChangeOnAuto=\"true\" groupID=\"\" isDrawBorderPdf=\"0\" borRectX=\"0\" borRectY=\"0\" borRectW=\"0\" borRectH=\"0\" borType=\"0\" borWeight=\"0\" borColor=\"0\" borAlpha=\"1\" borGraphicsCorner=\"0\" linkType=\"none\" linkUrl=\"\" imgGroupPPSColorF=\"#FFF\" imgGroupPPSColorS=\"#9B9B9B\" imgGroupPPSShape=\"c\" imgGroupPPSPostion=\"r\" voteCount=\"0\" showContentID=\"\" isVisible=\"true\" itemCusName=\"\">\r\n";
                                bodyXML += "         <filterStyle filterType=\"null\" masked=\"false\" channelseted=\"false\" hue=\"0\" contrast=\"0\" brightness=\"0\" saturation=\"0\" P1=\"0\" P2=\"0\" P3=\"0\" P4=\"0\" alpha=\"1\" maskImgPath=\"null\" maskImgScale=\"false\" maskImgWidth=\"NaN\" maskImgHeight=\"NaN\" maskBlur=\"0\" blurUsed=\"false\" autoLevels=\"false\" horizontalRotation=\"false\" verticalRotation=\"false\" borderUrl=\"\" picStyle=\"0\" localAppStore=\"false\" useBorGraphics=\"false\" borGraphicsColor=\"0\" borGraphicsCorner=\"0\" borGraphicsWeight=\"0\" borGraphicsType=\"\" borGraphicsIsRect=\"false\" dropShadowed=\"false\" dropShadowAlpha=\"0.3\" dropShadowColor=\"0\" dropShadowQuality=\"5\" dropShadowDistance=\"10\" dropShadowAngle=\"45\"/>\r\n";
                                bodyXML += "      </img>\r\n";

                                //picdata
                                DataXML += "<pic id=\"" + RandKey + "\" fileName=\"" + fileNameStr + "\" url=\"" + bigItemStr + "\" large_url=\"" + bigItemStr + "\" width=\"NaN\" originWidth=\"" + zwidth + "\" height=\"NaN\" originHeight=\"" + zheight + "\" saved=\"true\" orientation=\"0\" uploadTime=\"" + time + "\" createTime=\"" + time + "\" updateTime=\"" + time + "\" used_count=\"1\" isUseAutoSj=\"false\" imgSize=\"6672\" cach_url=\"" + RandKey + ".png\" catalogName=\"未分类\" desc=\"null\"/>\r\n";
                            }
                        }




                        // inPageCut is raised only after both shape loops, so every img entry for
                        // this slide carries the page's own number and the next slide starts one
                        // higher.
                        inPageCut++;
                        // The label shows the number of pages done so far, 1 after the first
                        // slide.
                        toolStripStatusLabel2.Text = "正在导出第" + inPageCut + "页 请稍等……";
                        // Value rises by one per slide and reaches Maximum on the last slide.
                        progressBar1.Value += 1;
                        //添加具体的页面设置
                        bodyXML += "    </page>\r\n";
                        // page and pages close in the reverse of the order in which they were
                        // opened.
                        bodyXML += "  </pages>\r\n";
                    }

                    // txtStrs is an empty element placed after all pages and before doc closes.
                    bodyXML += "    <txtStrs/>\r\n";
                    bodyXML += "  </doc>\r\n";
                    // The whole pic catalogue goes in at once, after every page, so pic entries
                    // follow the same order as the img entries across all pages.
                    bodyXML += "  <picdata>" + DataXML + "</picdata>\r\n";
                    bodyXML += "</UniPhoto>\r\n";

                    // The document is written in one call, followed by one empty line, with no XML
                    // declaration at the top. StreamWriter's default encoding is UTF-8, which
                    // carries the Chinese text in the labels.
                    newFilePPtx.WriteLine(bodyXML);
                    newFilePPtx.WriteLine();
                }
            }
            catch (Exception ex)
            {
                // The return skips the status update and the success message; the finally still
                // runs.
                MessageBox.Show(ex.Message);
                return;
            }
            finally
            {
                // The tabs are enabled again on every path out of the try, including after the
                // catch's return.
                tabControl1.Enabled = true;
                // Both COM objects are released and set to null here after success and failure
                // alike; clearing InApp is what makes the next click stop at the first guard.
                if (InApp != null) { if (Marshal.IsComObject(InApp)) Marshal.ReleaseComObject(InApp); InApp = null; }
                if (Inppp != null) { if (Marshal.IsComObject(Inppp)) Marshal.ReleaseComObject(Inppp); Inppp = null; }
            }
            // This is reached only when no exception was caught.
            toolStripStatusLabel2.Text = "导出完成";
            // The dialog offers OK and Cancel, but its result is not read, so both buttons simply
            // close it.
            MessageBox.Show("导出成功！", "错误提示", MessageBoxButtons.OKCancel, MessageBoxIcon.Information);
            // Both progress bars go back to 0 only here, after a successful run.
            progressBar1.Value = 0;
            toolStripProgressBar1.Value = 0;
        }
    }
}
