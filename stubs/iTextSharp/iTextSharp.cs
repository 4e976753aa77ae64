// Replacement for iTextSharp 5 (not served by the package registry): just the iTextSharp.text and
// iTextSharp.text.pdf types and members that src/ calls, handing the layout and the PDF writing on to
// the served port iTextSharp.LGPLv2.Core (referenced under the extern alias Port).
extern alias Port;

using System.IO;
using PT = Port::iTextSharp.text;
using PP = Port::iTextSharp.text.pdf;

namespace iTextSharp.text
{
    public static class Element
    {
        public const int ALIGN_LEFT = PT.Element.ALIGN_LEFT;
        public const int ALIGN_CENTER = PT.Element.ALIGN_CENTER;
        public const int ALIGN_RIGHT = PT.Element.ALIGN_RIGHT;
        public const int ALIGN_TOP = PT.Element.ALIGN_TOP;
    }

    /// <summary>
    /// iTextSharp's Rectangle is a class with instances; here it is static with only BOX, and page
    /// sizes are the port's rectangles.
    /// </summary>
    public static class Rectangle
    {
        public const int BOX = PT.Rectangle.BOX;
    }

    public static class PageSize
    {
        public static readonly PT.Rectangle LETTER = PT.PageSize.Letter;
    }

    public class BaseColor : PT.BaseColor
    {
        public static readonly PT.BaseColor WHITE = PT.BaseColor.White;
        public static readonly PT.BaseColor BLACK = PT.BaseColor.Black;
        public static readonly PT.BaseColor RED = PT.BaseColor.Red;
        public static readonly PT.BaseColor GRAY = PT.BaseColor.Gray;
        public static readonly PT.BaseColor LIGHT_GRAY = PT.BaseColor.LightGray;

        public BaseColor(int red, int green, int blue) : base(red, green, blue) { }
    }

    public class Font : PT.Font
    {
        public enum FontFamily { HELVETICA = PT.Font.HELVETICA }

        public Font(FontFamily family, float size, int style, PT.BaseColor color) : base((int)family, size, style, color) { }
    }

    public class Phrase : PT.Phrase
    {
        public Phrase(string text) : base(text) { }
        public Phrase(string text, Font font) : base(text, font) { }
    }

    /// <summary>
    /// Unlike iTextSharp's Image, which is itself an element, this one only wraps the port's image,
    /// so it cannot go to Document.Add and reaches a page only through PdfPCell.
    /// </summary>
    public class Image
    {
        internal readonly PT.Image Port;

        private Image(PT.Image port) { Port = port; }

        public static Image GetInstance(byte[] imgb) => new Image(PT.Image.GetInstance(imgb));
        public void ScaleAbsolute(float newWidth, float newHeight) => Port.ScaleAbsolute(newWidth, newHeight);
        public void ScalePercent(float percent) => Port.ScalePercent(percent);
    }

    public class Document
    {
        internal readonly PT.Document Port;

        public Document() : this(new PT.Document()) { }
        internal Document(PT.Document port) { Port = port; }

        public PT.Rectangle PageSize => Port.PageSize;
        public bool SetPageSize(PT.Rectangle pageSize) => Port.SetPageSize(pageSize);
        public bool SetMargins(float marginLeft, float marginRight, float marginTop, float marginBottom) => Port.SetMargins(marginLeft, marginRight, marginTop, marginBottom);
        public void Open() => Port.Open();
        public bool Add(PT.IElement element) => Port.Add(element);
        public void Close() => Port.Close();
    }
}

namespace iTextSharp.text.pdf
{
    public class BaseFont
    {
        public const string HELVETICA = PP.BaseFont.HELVETICA;
        public const string CP1252 = PP.BaseFont.CP1252;

        internal readonly PP.BaseFont Port;

        private BaseFont(PP.BaseFont port) { Port = port; }

        public static BaseFont CreateFont(string name, string encoding, bool embedded) => new BaseFont(PP.BaseFont.CreateFont(name, encoding, embedded));
    }

    public class PdfContentByte
    {
        internal readonly PP.PdfContentByte Port;

        internal PdfContentByte(PP.PdfContentByte port) { Port = port; }

        public void BeginText() => Port.BeginText();
        public void SetColorFill(PT.BaseColor color) => Port.SetColorFill(color);
        public void SetFontAndSize(BaseFont bf, float size) => Port.SetFontAndSize(bf.Port, size);
        public void ShowTextAligned(int alignment, string text, float x, float y, float rotation) => Port.ShowTextAligned(alignment, text, x, y, rotation);
        public void EndText() => Port.EndText();
    }

    public class PdfWriter
    {
        private readonly PP.PdfWriter port;

        internal PdfWriter(PP.PdfWriter port) { this.port = port; }

        public static PdfWriter GetInstance(Document document, Stream os) => new PdfWriter(PP.PdfWriter.GetInstance(document.Port, os));

        public PdfPageEventHelper PageEvent { set => port.PageEvent = value; }
        public PdfContentByte DirectContent => new PdfContentByte(port.DirectContent);
        public PdfContentByte DirectContentUnder => new PdfContentByte(port.DirectContentUnder);
    }

    /// <summary>
    /// Only OnEndPage is forwarded to an overload taking these wrapper types; iTextSharp's helper
    /// lets every page event be overridden that way, but the other events here keep the port's
    /// signatures.
    /// </summary>
    public class PdfPageEventHelper : PP.PdfPageEventHelper
    {
        public override void OnEndPage(PP.PdfWriter writer, PT.Document document) => OnEndPage(new PdfWriter(writer), new Document(document));

        public virtual void OnEndPage(PdfWriter writer, Document document) { }
    }

    public class PdfPCell : PP.PdfPCell
    {
        public PdfPCell() { }
        public PdfPCell(Phrase phrase) : base(phrase) { }
        public PdfPCell(Image image) : base(image.Port) { }
        public PdfPCell(Image image, bool fit) : base(image.Port, fit) { }
        public PdfPCell(PdfPTable table) : base(table) { }
    }

    public class PdfPTable : PP.PdfPTable
    {
        public PdfPTable(int numColumns) : base(numColumns) { }

        public PdfPCell AddCell(PdfPCell cell)
        {
            base.AddCell(cell);
            return cell;
        }

        public float WriteSelectedRows(int rowStart, int rowEnd, float xPos, float yPos, PdfContentByte canvas) => base.WriteSelectedRows(rowStart, rowEnd, xPos, yPos, canvas.Port);
    }
}
