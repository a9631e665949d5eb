// Stand-in for the Word interop assembly (Microsoft.Office.Interop.Word):
// only the types and members that src/ calls. On Windows with Office, the real interop assembly takes its place.
namespace Microsoft.Office.Interop.Word
{
    public interface Application
    {
        Documents Documents { get; }
        Document ActiveDocument { get; }
    }

    public interface Documents
    {
        int Count { get; }
    }

    public interface Document
    {
        string Name { get; }
        Range Content { get; }
        Paragraphs Paragraphs { get; }
        PageSetup PageSetup { get; }
        Tables Tables { get; }
        Range Range(object Start, object End);
    }

    public interface Paragraphs
    {
        Paragraph this[int Index] { get; }
    }

    public interface Paragraph
    {
        Range Range { get; }
    }

    public interface Range
    {
        string Text { get; }
        Font Font { get; }
        ParagraphFormat ParagraphFormat { get; }
        InlineShapes InlineShapes { get; }
    }

    public interface Font
    {
        string Name { get; }
        float Size { get; }
        int Bold { get; }
        /// <summary>
        /// Underline is an int here, unlike the Word interop, which types it as the WdUnderline
        /// enumeration.
        /// </summary>
        int Underline { get; }
        ColorFormat TextColor { get; }
    }

    public interface ColorFormat
    {
        int RGB { get; }
    }

    public interface ParagraphFormat
    {
        float LineSpacing { get; }
        WdParagraphAlignment Alignment { get; }
    }

    public enum WdParagraphAlignment
    {
        wdAlignParagraphLeft = 0,
        wdAlignParagraphCenter = 1,
        wdAlignParagraphRight = 2,
        wdAlignParagraphJustify = 3
    }

    public interface InlineShapes
    {
        int Count { get; }
    }

    public interface PageSetup
    {
        WdOrientation Orientation { get; }
    }

    public enum WdOrientation
    {
        wdOrientPortrait = 0,
        wdOrientLandscape = 1
    }

    public interface Tables
    {
        int Count { get; }
        Table this[int Index] { get; }
    }

    public interface Table
    {
        Cell Cell(int Row, int Column);
    }

    public interface Cell
    {
        Range Range { get; }
    }
}
