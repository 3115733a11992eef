// Stand-in for Microsoft Office's ribbon interfaces (Office.Core, Tools.Ribbon): not part of ELRITRA.
namespace Microsoft.Office.Core
{
    public interface IRibbonControl { string Id { get; } }

    public interface IRibbonUI { }

    public interface IRibbonExtensibility { string GetCustomUI(string RibbonID); }
}

namespace Microsoft.Office.Tools.Ribbon
{
    // The add-in names this namespace in a using directive only; it needs one type to exist.
    internal class RibbonNamespace { }
}
