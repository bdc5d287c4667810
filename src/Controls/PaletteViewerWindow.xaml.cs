/*
 * Themed window whose only code-behind is a click handler that flips the shared light/dark theme
 * through ThemeManager.
 */
using System.Windows;
using ZALVIREX.Resources.Services;

namespace ZALVIREX.Resources.Controls
{
    public partial class PaletteViewerWindow : ThemedWindow
    {
        public PaletteViewerWindow()
        {
            InitializeComponent();
        }

        private void ToggleTheme_Click(object sender, RoutedEventArgs e)
        {
            ThemeManager.ToggleTheme();
        }
    }
}
