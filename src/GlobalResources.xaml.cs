/*
 * Loads the XAML resources first, so their merged theme skin exists, then applies the current
 * theme.
 */
using System.Windows;
using ZALVIREX.Resources.Services;

namespace ZALVIREX.Resources;

public partial class GlobalResources : ResourceDictionary
{
    public GlobalResources()
    {
        InitializeComponent();
        ThemeManager.ApplyTo(this);
    }
}
