// Stand-in for Microsoft Office's ribbon interfaces (Office.Core): not part of ELRITRA.
namespace Microsoft.Office.Core
{
    public interface IRibbonControl { string Id { get; } }

    public interface IRibbonUI { }

    public interface IRibbonExtensibility { string GetCustomUI(string RibbonID); }
}
