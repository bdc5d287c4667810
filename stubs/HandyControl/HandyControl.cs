// Stand-in for HandyControl, which the package registry here does not serve. It holds only what
// TopMatrix.Resources calls: the window base class, the search bar and the XAML namespace mapping.
using System.Windows.Markup;

[assembly: XmlnsDefinition("https://handyorg.github.io/handycontrol", "HandyControl.Controls")]

namespace HandyControl.Controls
{
    /// <summary>Stands in for HandyControl's window: a plain WPF window.</summary>
    public class Window : System.Windows.Window
    {
    }

    /// <summary>Stands in for HandyControl's search bar: a plain text box.</summary>
    public class SearchBar : System.Windows.Controls.TextBox
    {
    }
}
