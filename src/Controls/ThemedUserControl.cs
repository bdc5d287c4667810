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
            ThemeManager.ThemeChanged += OnThemeChanged;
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
        /// Once unsubscribed here, a control loaded again is not re-subscribed and will miss later
        /// theme changes.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ThemeManager.ThemeChanged -= OnThemeChanged;
        }
    }
}
