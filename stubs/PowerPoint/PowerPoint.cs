// Stand-in for PowerPoint's interop assembly (Microsoft.Office.Interop.PowerPoint) and the Office
// core enums (Microsoft.Office.Core). PowerPoint is a host program that these machines lack, so
// this reads the .pptx itself with DocumentFormat.OpenXml and hands the program the deck's own
// sizes, shapes, types, text, fonts and colours: only the members PPTZHLantenor calls. Rendering
// is not rebuilt: Shape.Export writes a picture's own image and a blank PNG for every other shape,
// Slide.Export a JPEG filled with the slide's background colour. A binary .ppt is refused.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using DocumentFormat.OpenXml;
using DocumentFormat.OpenXml.Packaging;
using Microsoft.Office.Core;
using A = DocumentFormat.OpenXml.Drawing;
using P = DocumentFormat.OpenXml.Presentation;

namespace Microsoft.Office.Core
{
    /// <summary>
    /// Only msoTrue and msoFalse exist here, so this stub never reports msoTriStateMixed.
    /// PowerPoint returns that for Bold, Italic or Underline of a range whose characters differ,
    /// while TextRange.Font here reads only the first character.
    /// </summary>
    public enum MsoTriState { msoTrue = -1, msoFalse = 0 }

    public enum MsoShapeType
    {
        msoShapeTypeMixed = -2, msoAutoShape = 1, msoChart = 3, msoFreeform = 5, msoGroup = 6, msoLine = 9,
        msoPicture = 13, msoPlaceholder = 14, msoTextBox = 17, msoTable = 19, msoDiagram = 21, msoSmartArt = 24
    }

    public enum MsoTextOrientation
    {
        msoTextOrientationHorizontal = 1, msoTextOrientationUpward = 2, msoTextOrientationDownward = 3,
        msoTextOrientationVerticalFarEast = 4
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    public enum PpShapeFormat { ppShapeFormatPNG = 2 }

    public enum PpExportMode { ppScaleToFit = 2 }

    public class Application
    {
        /// <summary>
        /// Constructing this starts nothing, unlike the interop Application, which launches or
        /// attaches to a PowerPoint process.
        /// </summary>
        public Presentations Presentations { get; } = new Presentations();
    }

    public class Presentations
    {
        /// <summary>Reads the whole deck at once, so the file is closed again when this returns.</summary>
        public Presentation Open(string FileName, MsoTriState ReadOnly, MsoTriState Untitled, MsoTriState WithWindow)
        {
            // ReadOnly, Untitled and WithWindow are ignored and no window ever opens. PowerPoint
            // honours them and shows the deck in a window when WithWindow is msoTrue.
            using (PresentationDocument document = PresentationDocument.Open(FileName, false))
            {
                return new Presentation(document.PresentationPart);
            }
        }
    }

    public class Presentation
    {
        internal Presentation(PresentationPart part)
        {
            P.SlideSize size = part.Presentation.SlideSize;
            PageSetup = new PageSetup { SlideWidth = size.Cx / Shape.EmuPerPoint, SlideHeight = size.Cy / Shape.EmuPerPoint };
            SlideMasterPart masterPart = part.SlideMasterParts.First();
            SlideMaster = new Master { Shapes = new Shapes(masterPart, masterPart.SlideMaster.CommonSlideData) };
            Slides = new Slides(part.Presentation.SlideIdList.Elements<P.SlideId>()
                .Select(id => new Slide((SlidePart)part.GetPartById(id.RelationshipId))).ToList());
        }

        public PageSetup PageSetup { get; }
        public Slides Slides { get; }
        public Master SlideMaster { get; }
    }

    public class PageSetup
    {
        public float SlideWidth { get; internal set; }
        public float SlideHeight { get; internal set; }
    }

    public class Master
    {
        public Shapes Shapes { get; internal set; }
    }

    public class Slides : IEnumerable
    {
        readonly List<Slide> slides;
        internal Slides(List<Slide> slides) { this.slides = slides; }
        public int Count { get { return slides.Count; } }
        public IEnumerator GetEnumerator() { return slides.GetEnumerator(); }
    }

    public class Slide
    {
        internal Slide(SlidePart part)
        {
            Shapes = new Shapes(part, part.Slide.CommonSlideData);
            SlideLayoutPart layout = part.SlideLayoutPart;
            // A slide without a background of its own shows its layout's, else its master's.
            int? colour = new[] { part.Slide.CommonSlideData, layout?.SlideLayout.CommonSlideData, layout?.SlideMasterPart?.SlideMaster.CommonSlideData }
                .Select(data => Shape.Rgb(data?.Background?.BackgroundProperties?.GetFirstChild<A.SolidFill>()))
                .FirstOrDefault(rgb => rgb != null);
            Background = new ShapeRange { Fill = new FillFormat(colour ?? 0xFFFFFF) };
        }

        public ShapeRange Background { get; }
        public Shapes Shapes { get; }

        /// <summary>Writes a JPEG of the asked size in the slide's background colour.</summary>
        public void Export(string FileName, string FilterName, int ScaleWidth, int ScaleHeight)
        {
            // FilterName is ignored, so the file is JPEG whatever filter is named, while
            // PowerPoint writes the format FilterName names, such as PNG for "PNG".
            int rgb = Background.Fill.ForeColor.RGB;
            using (Bitmap bitmap = new Bitmap(ScaleWidth, ScaleHeight))
            {
                using (Graphics graphics = Graphics.FromImage(bitmap))
                {
                    graphics.Clear(Color.FromArgb(rgb & 0xFF, (rgb >> 8) & 0xFF, (rgb >> 16) & 0xFF));
                }
                using (FileStream stream = new FileStream(FileName, FileMode.Create))
                {
                    bitmap.Save(stream, ImageFormat.Jpeg);
                }
            }
        }
    }

    public class ShapeRange
    {
        public FillFormat Fill { get; internal set; }
    }

    public class FillFormat
    {
        internal FillFormat(int rgb) { ForeColor = new ColorFormat { RGB = rgb }; }
        public ColorFormat ForeColor { get; }
    }

    public class ColorFormat
    {
        /// <summary>Packed as Office packs it: red + green * 256 + blue * 65536.</summary>
        public int RGB { get; internal set; }
    }

    public class Shapes : IEnumerable
    {
        readonly List<Shape> shapes = new List<Shape>();

        /// <summary>The top-level shapes of a slide or master, in the order the file draws them.</summary>
        internal Shapes(OpenXmlPart part, P.CommonSlideData data)
        {
            // Other kinds of element, such as an mc:AlternateContent wrapper or a p:contentPart
            // holding ink, are skipped and take no ZOrderPosition. PowerPoint lists them as
            // shapes.
            foreach (OpenXmlElement element in data.ShapeTree.ChildElements)
            {
                if (element is P.Shape || element is P.Picture || element is P.GroupShape || element is P.ConnectionShape || element is P.GraphicFrame)
                {
                    shapes.Add(new Shape(part, element, shapes.Count + 1));
                }
            }
        }

        public int Count { get { return shapes.Count; } }
        public IEnumerator GetEnumerator() { return shapes.GetEnumerator(); }
    }

    public class Shape
    {
        internal const float EmuPerPoint = 12700f;
        readonly byte[] picture;

        internal Shape(OpenXmlPart part, OpenXmlElement element, int zOrder)
        {
            ZOrderPosition = zOrder;
            Id = (int)element.Descendants<P.NonVisualDrawingProperties>().First().Id.Value;
            Type = TypeOf(element);
            OpenXmlElement properties = element.GetFirstChild<P.ShapeProperties>();
            Fill = new FillFormat(Rgb(properties?.GetFirstChild<A.SolidFill>()) ?? 0xFFFFFF);
            OpenXmlElement xfrm = element.Descendants().FirstOrDefault(e => e.LocalName == "xfrm");
            P.PlaceholderShape placeholder = element.Descendants<P.PlaceholderShape>().FirstOrDefault();
            if (xfrm == null && placeholder != null)
            {
                xfrm = InheritedTransform(part, placeholder);
            }
            Left = Attribute(xfrm, "off", "x") / EmuPerPoint;
            Top = Attribute(xfrm, "off", "y") / EmuPerPoint;
            Width = Attribute(xfrm, "ext", "cx") / EmuPerPoint;
            Height = Attribute(xfrm, "ext", "cy") / EmuPerPoint;
            Rotation = Attribute(xfrm, null, "rot") / 60000f;
            P.TextBody body = element.GetFirstChild<P.TextBody>();
            HasTextFrame = element is P.Shape && Type != MsoShapeType.msoLine ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            if (HasTextFrame == MsoTriState.msoTrue)
            {
                TextFrame = new TextFrame(body);
            }
            string embed = element.Descendants<A.Blip>().FirstOrDefault()?.Embed?.Value;
            if (element is P.Picture && embed != null)
            {
                using (Stream stream = part.GetPartById(embed).GetStream())
                using (MemoryStream copy = new MemoryStream())
                {
                    stream.CopyTo(copy);
                    picture = copy.ToArray();
                }
            }
        }

        public float Left { get; }
        public float Top { get; }
        public float Width { get; }
        public float Height { get; }
        public float Rotation { get; }
        public int ZOrderPosition { get; }
        public int Id { get; }
        public MsoShapeType Type { get; }
        public MsoTriState HasTextFrame { get; }
        public FillFormat Fill { get; }
        public TextFrame TextFrame { get; }

        /// <summary>
        /// Writes a PNG of the shape's size at 96 DPI, fitted inside ScaleWidth x ScaleHeight when
        /// both are given: the picture's own image for a picture, a blank image otherwise.
        /// </summary>
        public void Export(string PathName, PpShapeFormat Filter, int ScaleWidth, int ScaleHeight, PpExportMode ExportMode)
        {
            float width = Math.Max(1, Width / 72 * 96), height = Math.Max(1, Height / 72 * 96);
            if (ScaleWidth > 0 && ScaleHeight > 0)
            {
                float scale = Math.Min(ScaleWidth / width, ScaleHeight / height);
                width *= scale;
                height *= scale;
            }
            using (Bitmap bitmap = new Bitmap(Math.Max(1, (int)Math.Round(width)), Math.Max(1, (int)Math.Round(height))))
            {
                bitmap.SetResolution(96, 96);
                if (picture != null)
                {
                    using (MemoryStream stream = new MemoryStream(picture))
                    using (Image image = Image.FromStream(stream))
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    {
                        graphics.DrawImage(image, 0, 0, bitmap.Width, bitmap.Height);
                    }
                }
                using (FileStream stream = new FileStream(PathName, FileMode.Create))
                {
                    bitmap.Save(stream, ImageFormat.Png);
                }
            }
        }

        static MsoShapeType TypeOf(OpenXmlElement element)
        {
            if (element is P.Picture) return MsoShapeType.msoPicture;
            if (element is P.GroupShape) return MsoShapeType.msoGroup;
            if (element is P.ConnectionShape) return MsoShapeType.msoLine;
            if (element is P.GraphicFrame)
            {
                string uri = element.Descendants<A.GraphicData>().First().Uri.Value;
                // Any other graphic frame, such as an embedded OLE object, is reported as
                // msoShapeTypeMixed, where PowerPoint gives its own type, such as
                // msoEmbeddedOLEObject.
                return uri.EndsWith("/table") ? MsoShapeType.msoTable
                    : uri.EndsWith("/chart") ? MsoShapeType.msoChart
                    : uri.EndsWith("/diagram") ? MsoShapeType.msoSmartArt : MsoShapeType.msoShapeTypeMixed;
            }
            P.Shape shape = (P.Shape)element;
            if (shape.Descendants<P.PlaceholderShape>().Any()) return MsoShapeType.msoPlaceholder;
            if (shape.NonVisualShapeProperties.NonVisualShapeDrawingProperties.TextBox?.Value == true) return MsoShapeType.msoTextBox;
            if (shape.ShapeProperties?.GetFirstChild<A.CustomGeometry>() != null) return MsoShapeType.msoFreeform;
            if (shape.ShapeProperties?.GetFirstChild<A.PresetGeometry>()?.Preset?.InnerText == "line") return MsoShapeType.msoLine;
            return MsoShapeType.msoAutoShape;
        }

        /// <summary>A placeholder without a position of its own takes its layout's, else its master's.</summary>
        static OpenXmlElement InheritedTransform(OpenXmlPart part, P.PlaceholderShape placeholder)
        {
            SlideLayoutPart layout = (part as SlidePart)?.SlideLayoutPart;
            OpenXmlPart[] parents = { layout, layout?.SlideMasterPart };
            foreach (OpenXmlPart parent in parents.Where(p => p != null))
            {
                foreach (P.PlaceholderShape match in parent.RootElement.Descendants<P.PlaceholderShape>())
                {
                    bool same = placeholder.Index != null ? match.Index?.Value == placeholder.Index.Value
                        : match.Type?.InnerText == placeholder.Type?.InnerText;
                    OpenXmlElement xfrm = match.Ancestors<P.Shape>().First().ShapeProperties?.Transform2D;
                    if (same && xfrm != null) return xfrm;
                }
            }
            return null;
        }

        static long Attribute(OpenXmlElement xfrm, string child, string name)
        {
            OpenXmlElement element = child == null ? xfrm : xfrm?.ChildElements.FirstOrDefault(e => e.LocalName == child);
            string value = element?.GetAttributes().FirstOrDefault(a => a.LocalName == name).Value;
            return value == null ? 0 : long.Parse(value);
        }

        internal static int? Rgb(A.SolidFill fill)
        {
            // Only a literal srgbClr colour is read. Theme, system and preset colours give null,
            // and transforms such as lumMod are ignored, so callers fall back to their defaults
            // where PowerPoint reports the colour actually shown.
            string hex = fill?.RgbColorModelHex?.Val?.Value;
            if (hex == null) return null;
            int value = Convert.ToInt32(hex, 16);
            return (value >> 16) | (value & 0xFF00) | ((value & 0xFF) << 16);
        }
    }

    public class TextFrame
    {
        internal TextFrame(P.TextBody body)
        {
            string vertical = body?.BodyProperties?.Vertical?.InnerText;
            Orientation = vertical == "eaVert" ? MsoTextOrientation.msoTextOrientationVerticalFarEast
                : vertical == "vert" ? MsoTextOrientation.msoTextOrientationDownward
                : vertical == "vert270" ? MsoTextOrientation.msoTextOrientationUpward
                : MsoTextOrientation.msoTextOrientationHorizontal;
            List<Font> fonts = new List<Font>();
            string text = "";
            bool first = true;
            foreach (A.Paragraph paragraph in body?.Elements<A.Paragraph>() ?? Enumerable.Empty<A.Paragraph>())
            {
                // Paragraphs are joined by "\r", which takes the format of the character before it.
                if (!first)
                {
                    text += "\r";
                    fonts.Add(fonts.LastOrDefault() ?? new Font(null));
                }
                first = false;
                foreach (OpenXmlElement part in paragraph.ChildElements)
                {
                    // Runs and fields carry text; a line break inside a paragraph is a vertical tab.
                    string piece = part is A.Break ? "\v" : (part as A.Run)?.Text?.Text ?? (part as A.Field)?.Text?.Text ?? "";
                    Font font = new Font(part.GetFirstChild<A.RunProperties>());
                    text += piece;
                    fonts.AddRange(Enumerable.Repeat(font, piece.Length));
                }
            }
            TextRange = new TextRange(text, fonts);
        }

        public MsoTextOrientation Orientation { get; }
        public TextRange TextRange { get; }
    }

    public class TextRange
    {
        readonly List<Font> fonts;

        internal TextRange(string text, List<Font> fonts)
        {
            Text = text;
            this.fonts = fonts;
        }

        public string Text { get; }
        public int Length { get { return Text.Length; } }

        /// <summary>The font of the range's first character, the defaults for an empty range.</summary>
        public Font Font { get { return fonts.FirstOrDefault() ?? new Font(null); } }

        /// <summary>Start counts from 1, as in PowerPoint.</summary>
        public TextRange Characters(int Start, int Length)
        {
            return new TextRange(Text.Substring(Start - 1, Length), fonts.GetRange(Start - 1, Length));
        }
    }

    public class Font
    {
        /// <summary>A run's own properties; what it leaves out is 18 pt black regular text with no name.</summary>
        internal Font(A.RunProperties run)
        {
            // Only the run's own properties count, and a theme font reference such as +mn-lt is
            // returned as written. PowerPoint reports the effective font inherited from paragraph,
            // placeholder, layout, master and theme, with the resolved font name.
            Name = run?.GetFirstChild<A.LatinFont>()?.Typeface?.Value;
            Size = (run?.FontSize?.Value ?? 1800) / 100f;
            Bold = run?.Bold?.Value == true ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            Italic = run?.Italic?.Value == true ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            Underline = run?.Underline != null && run.Underline.InnerText != "none" ? MsoTriState.msoTrue : MsoTriState.msoFalse;
            Color = new ColorFormat { RGB = Shape.Rgb(run?.GetFirstChild<A.SolidFill>()) ?? 0 };
        }

        public string Name { get; }
        public float Size { get; }
        public MsoTriState Bold { get; }
        public MsoTriState Italic { get; }
        public MsoTriState Underline { get; }
        public ColorFormat Color { get; }
    }
}
