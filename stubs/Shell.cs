// Stand-in for the interop assemblies of the Windows shell (Shell32, SHDocVw):
// only the types and members that src/ calls. On Windows, the real interop assemblies take their place.
using System.Collections;

namespace Shell32
{
    public interface Shell
    {
        Folder NameSpace(object vDir);
    }

    public interface Folder
    {
        FolderItems Items();
    }

    public interface FolderItems
    {
        int Count { get; }
    }

    public enum ShellSpecialFolderConstants
    {
        ssfBITBUCKET = 10
    }
}

namespace SHDocVw
{
    public interface ShellWindows : IEnumerable
    {
    }

    public interface InternetExplorer
    {
        string FullName { get; }
        string LocationURL { get; }
    }
}
