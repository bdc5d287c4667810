using System;
using System.Windows.Controls;
using System.Windows;
using ZALVIREX.Resources.Services;

namespace ZALVIREX.Resources.Controls
{
    public class ThemedUserControl : UserControl
    {
        /// <summary>
        /// Subscribing to a static event keeps this control alive until it is unloaded and the
        /// handler is removed.
        /// </summary>
        public ThemedUserControl()
        {
            this.Loaded += OnLoaded;
            this.Unloaded += OnUnloaded;
        }

        /// <summary>
        /// Applied after initialisation so the control's own XAML resources already exist when
        /// theme entries are added.
        /// </summary>
        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            ThemeManager.ApplyTo(this.Resources);
        }

        private void OnThemeChanged()
        {
            ThemeManager.ApplyTo(this.Resources);
        }

        /// <summary>
        /// Removing first keeps a single subscription however often the control is loaded; the
        /// theme is re-applied so a change made while it was unloaded is picked up.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            ThemeManager.ThemeChanged -= OnThemeChanged;
            ThemeManager.ThemeChanged += OnThemeChanged;
            OnThemeChanged();
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ThemeManager.ThemeChanged -= OnThemeChanged;
        }
    }
}
