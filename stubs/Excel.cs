// Stand-in for the Excel interop assembly (Microsoft.Office.Interop.Excel):
// only the types and members that src/ calls. On Windows with Office, the real interop assembly takes its place.
namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Excel's get_Range also takes an optional Cell2; omitted here.
    /// </summary>
    public interface Application
    {
        object ActiveSheet { get; }
        Workbook ActiveWorkbook { get; }
        Range get_Range(object Cell1);
    }

    public interface Workbook
    {
        string Name { get; }
    }

    public interface Worksheet
    {
        dynamic ChartObjects(object Index = null);
    }

    public interface ChartObject
    {
        Chart Chart { get; }
    }

    public interface Chart
    {
        ChartTitle ChartTitle { get; }
    }

    public interface ChartTitle
    {
        string Formula { get; }
    }

    public interface Range
    {
        dynamic Formula { get; }
        Interior Interior { get; }
    }

    public interface Interior
    {
        dynamic ColorIndex { get; }
    }
}
