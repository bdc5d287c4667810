/*
 * Base window that keeps its resources in step with ThemeManager and can add a light/dark toggle
 * button over its content. The constructor subscribes to the static ThemeChanged event and
 * OnClosed unsubscribes, so a closed window stops receiving it. OnInitialized applies the current
 * theme and, if ShowThemeToggle is still true, injects the button. Each theme change then
 * reapplies resources, swaps the button icon and recolours tab headers. Tab headers are also
 * recoloured whenever a selection change bubbles up.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using ZALVIREX.Resources.Services;

namespace ZALVIREX.Resources.Controls
{
    public class ThemedWindow : HandyControl.Controls.Window
    {
        private static readonly Uri LightIconUri = new("pack://application:,,,/TopMatrix.Resources;component/Resources/Icons/Common/theme-light.png");

        private static readonly Uri DarkIconUri = new("pack://application:,,,/TopMatrix.Resources;component/Resources/Icons/Common/theme-dark.png");

        /// <summary>
        /// Null until EnsureThemeToggle creates the button; a non-null value also stops a second
        /// injection.
        /// </summary>
        private Button? _toggleButton;
        private Image? _toggleImage;

        /// <summary>
        /// Read only in OnInitialized, so it must be set in XAML or before initialization ends;
        /// later changes neither add nor remove the button.
        /// </summary>
        public bool ShowThemeToggle { get; set; } = true;

        public ThemedWindow()
        {
            ThemeManager.ThemeChanged += OnThemeChanged;
            // SelectionChanged bubbles up from any tab control inside the window.
            AddHandler(Selector.SelectionChangedEvent, new SelectionChangedEventHandler((s, args) => ApplyTabItemForegrounds(this)));
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            ThemeManager.ApplyTo(this.Resources);

            if (ShowThemeToggle)
            {
                EnsureThemeToggle();
            }
        }

        protected override void OnClosed(EventArgs e)
        {
            ThemeManager.ThemeChanged -= OnThemeChanged;
            base.OnClosed(e);
        }

        private void OnThemeChanged()
        {
            ThemeManager.ApplyTo(Resources);
            UpdateToggleIcon();
            // Tab foregrounds are set as local brush values, so they do not follow a theme switch
            // by themselves and are looked up again here.
            ApplyTabItemForegrounds(this);
        }

        /// <summary>
        /// Recurses depth-first through the whole visual tree, including inside each TabItem, so
        /// nested tab controls are covered; only tabs already in the visual tree are reached.
        /// </summary>
        private static void ApplyTabItemForegrounds(DependencyObject parent)
        {
            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is TabItem tab)
                {
                    // Inactive tabs use secondary text, active tabs use primary text
                    var key = tab.IsSelected ? "PrimaryTextBrush" : "SecondaryTextBrush";
                    // If the key resolves to nothing, or to something other than a Brush, the tab
                    // keeps its current foreground.
                    if (tab.TryFindResource(key) is Brush brush)
                        tab.Foreground = brush;
                }
                ApplyTabItemForegrounds(child);
            }
        }

        private void EnsureThemeToggle()
        {
            if (_toggleButton != null)
                return;

            // A window with no content, or with non-element content such as a plain string, gets
            // no toggle.
            if (Content is not UIElement content)
                return;

            Grid hostGrid;
            // An empty Grid is not reused; it takes the else branch and is wrapped like any other
            // content.
            if (content is Grid existingGrid && existingGrid.Children.Count > 0)
            {
                foreach (var child in existingGrid.Children)
                {
                    // A button tagged ThemeToggle already in the grid, such as one declared in
                    // XAML, stops injection; _toggleImage then stays null, so UpdateToggleIcon
                    // does nothing for this window.
                    if (child is Button b && (b.Tag as string) == "ThemeToggle")
                        return;
                }

                // The button is added without row or column settings, so it sits in cell 0,0 of a
                // reused grid, pinned to that cell's top-right corner.
                hostGrid = existingGrid;
            }
            else
            {
                hostGrid = new Grid();
                hostGrid.Children.Add(content);
                this.Content = hostGrid;
            }

            _toggleImage = new Image
            {
                Width = 17,
                Height = 17
            };

            _toggleButton = new Button
            {
                Width = 35,
                Height = 35,
                Padding = new Thickness(0),
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Top,
                Margin = new Thickness(0, 10, 10, 0),
                ToolTip = "Toggle Light/Dark Theme",
                Tag = "ThemeToggle",
                Content = _toggleImage,
                Background = Brushes.Transparent,
                BorderThickness = new Thickness(0)
            };

            _toggleButton.Click += (s, args) => ThemeManager.ToggleTheme();

            // The high z-index keeps the button drawn above sibling content that shares its cell.
            Panel.SetZIndex(_toggleButton, 100);
            hostGrid.Children.Add(_toggleButton);

            // Sets the first icon now; later icon changes arrive through OnThemeChanged.
            UpdateToggleIcon();
        }

        private void UpdateToggleIcon()
        {
            // There is no image to update when this window never injected its own toggle.
            if (_toggleImage == null)
                return;

            // In dark theme, show light icon
            _toggleImage.Source = new System.Windows.Media.Imaging.BitmapImage(ThemeManager.IsDark ? LightIconUri : DarkIconUri);
        }
    }
}
