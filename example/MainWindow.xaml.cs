/*
 * Shows a searchable combo box of actions, and choosing an entry runs that entry's command, which
 * wraps a plain delegate in a minimal ICommand.
 */
using System.ComponentModel;
using System.Windows.Input;
using ZALVIREX.Resources.Controls;
using ZALVIREX.Resources.CustomControls;
using ZALVIREX.Resources.Models;
using ZALVIREX.Resources.Services;

namespace ZALVIREX.Resources.Example;

public partial class MainWindow : ThemedWindow
{
    public MainWindow()
    {
        InitializeComponent();
        // Actions is created by InitializeComponent, so its items can only be set after that call.
        Actions.ItemsSource = new[]
        {
            new ActionItem("Open palette viewer", new Command(() => new PaletteViewerWindow().Show())),
            new ActionItem("Toggle theme", new Command(ThemeManager.ToggleTheme)),
            new ActionItem("Close", new Command(Close)),
        };
        // Picking an item runs its command.
        DependencyPropertyDescriptor.FromProperty(SearchableComboBox.SelectedItemProperty, typeof(SearchableComboBox))
            .AddValueChanged(Actions, (s, e) => (Actions.SelectedItem as ActionItem)?.Command.Execute(null));
    }

    private sealed class Command(Action run) : ICommand
    {
        /// <summary>
        /// CanExecute never changes, so handlers are discarded rather than stored.
        /// </summary>
        public event EventHandler? CanExecuteChanged { add { } remove { } }
        public bool CanExecute(object? parameter) => true;
        /// <summary>
        /// The parameter is ignored, and the selection hook passes null.
        /// </summary>
        public void Execute(object? parameter) => run();
    }
}
