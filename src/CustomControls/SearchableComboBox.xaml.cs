/*
 * Dropdown picker built from a toggle button and a popup that holds a search box and a list box.
 * Opening the popup clears the search, decides whether searching is offered and preselects the
 * current item. Typing filters the default collection view of ItemsSource by each item's display
 * text. Picking an item writes SelectedItem and closes the popup. The SelectedItem change callback
 * keeps the toggle button's caption in sync, including changes that arrive through a two-way
 * binding.
 */
using System;
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace ZALVIREX.Resources.CustomControls
{
    public partial class SearchableComboBox : UserControl
    {
        public static readonly DependencyProperty ItemsSourceProperty =
                DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(SearchableComboBox), new PropertyMetadata(null));

        /// <summary>
        /// Two-way by default, so a plain binding receives items picked in the list.
        /// </summary>
        public static readonly DependencyProperty SelectedItemProperty =
            DependencyProperty.Register(nameof(SelectedItem), typeof(object), typeof(SearchableComboBox), new FrameworkPropertyMetadata(
                                            null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedItemChanged));

        public static readonly DependencyProperty DisplayMemberPathProperty =
            DependencyProperty.Register(nameof(DisplayMemberPath), typeof(string), typeof(SearchableComboBox), new PropertyMetadata(string.Empty));

        public SearchableComboBox()
        {
            InitializeComponent();
        }
        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public object SelectedItem
        {
            get => GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

        public string DisplayMemberPath
        {
            get => (string)GetValue(DisplayMemberPathProperty);
            set => SetValue(DisplayMemberPathProperty, value);
        }

        private static void OnSelectedItemChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            (d as SearchableComboBox)?.UpdateDisplayText();
        }

        private void PART_ToggleButton_Click(object sender, RoutedEventArgs e)
        {
            PART_Popup.IsOpen = !PART_Popup.IsOpen;
        }

        private void PART_Popup_Opened(object sender, EventArgs e)
        {
            // Clearing the text raises TextChanged when text was present, which removes the filter
            // left from the last opening so the full list shows again.
            PART_SearchBox.Text = string.Empty;
            var count = 0;
            if (ItemsSource != null)
            {
                if (ItemsSource is ICollection collection)
                {
                    count = collection.Count;
                }
                else
                {
                    // Sources that are not collections are enumerated once just to count them.
                    foreach (var _ in ItemsSource)
                    {
                        count++;
                    }
                }
            }
            // The search box is offered only for more than five items; with five or fewer it is
            // collapsed and the list takes focus.
            if (count > 5)
            {
                PART_SearchBox.Visibility = Visibility.Visible;
                PART_SearchBox.Focus();
            }
            else
            {
                PART_SearchBox.Visibility = Visibility.Collapsed;
                PART_ListBox.Focus();
            }

            // Scrolls first so the current item is realised and visible, then marks it selected in
            // the list without running the pick handler, which would close the popup again.
            if (SelectedItem != null)
            {
                PART_ListBox.ScrollIntoView(SelectedItem);
                PART_ListBox.SelectionChanged -= PART_ListBox_SelectionChanged;
                PART_ListBox.SelectedItem = SelectedItem;
                PART_ListBox.SelectionChanged += PART_ListBox_SelectionChanged;
            }
        }

        private void PART_SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            if (ItemsSource == null)
            {
                return;
            }

            // The default view is shared by every binding to the same collection, so this filter
            // also narrows those other views.
            var view = System.Windows.Data.CollectionViewSource.GetDefaultView(ItemsSource);
            if (view == null)
            {
                return;
            }

            // Each keystroke installs a new predicate that captures the current text. Example:
            // typing "ab" keeps items whose display text contains "ab", "AB" or "Ab".
            var filterText = PART_SearchBox.Text;
            if (string.IsNullOrEmpty(filterText))
            {
                view.Filter = null;
            }
            else
            {
                view.Filter = item =>
                {
                    if (item == null)
                    {
                        return false;
                    }

                    // Ordinal, case-insensitive substring test on the same text the caption uses.
                    return GetDisplayText(item).IndexOf(filterText, StringComparison.OrdinalIgnoreCase) >= 0;
                };
            }
        }

        private void PART_ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null list selection, as when the filter hides the selected item, is ignored, so
            // SelectedItem keeps its value and the popup stays open.
            if (PART_ListBox.SelectedItem != null)
            {
                SelectedItem = PART_ListBox.SelectedItem;
                PART_Popup.IsOpen = false;
                // Unchecking keeps the toggle's state in step with the popup it just closed.
                PART_ToggleButton.IsChecked = false;
            }
        }

        private void UpdateDisplayText()
        {
            if (SelectedItem == null)
            {
                PART_ToggleButton.Content = "Select...";
            }
            else
            {
                PART_ToggleButton.Content = GetDisplayText(SelectedItem);
            }

        }

        /// <summary>
        /// DisplayMemberPath is treated as one public property name read by reflection, not a
        /// dotted path. An empty path, or a name the item's type lacks, falls back to ToString. A
        /// null property value gives an empty string.
        /// </summary>
        private string GetDisplayText(object item)
        {
            if (item == null)
            {
                return string.Empty;
            }

            if (string.IsNullOrEmpty(DisplayMemberPath))
            {
                return item.ToString();
            }

            var propertyInfo = item.GetType().GetProperty(DisplayMemberPath);
            if (propertyInfo != null)
            {
                var value = propertyInfo.GetValue(item, null);
                if (value == null)
                {
                    return string.Empty;
                }

                return value.ToString();
            }
            return item.ToString();
        }
    }
}
