// Stand-in for Silverlight's System.Windows.Controls: only the types and members that src/ and its
// XAML use.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace System.Windows.Controls
{
    public enum Orientation
    {
        Vertical,
        Horizontal
    }

    public class Control : FrameworkElement
    {
        /// <summary>
        /// A UserControl has no template, so it has no template parts.
        /// </summary>
        protected DependencyObject GetTemplateChild(string childName) => null;
    }

    public class UserControl : Control
    {
        public UIElement Content { get; set; }
    }

    public class Panel : FrameworkElement
    {
        public List<UIElement> Children { get; } = new List<UIElement>();
    }

    public class Canvas : Panel
    {
        public static readonly DependencyProperty LeftProperty = new DependencyProperty();
        public static readonly DependencyProperty TopProperty = new DependencyProperty();
    }

    public class StackPanel : Panel
    {
        public Orientation Orientation { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class Button : Control
    {
        public object Content { get; set; }
        public event RoutedEventHandler Click;

        internal void RaiseClick() => Click?.Invoke(this, new RoutedEventArgs());
    }

    public class SelectionChangedEventArgs : RoutedEventArgs
    {
    }

    public class ComboBox : Control
    {
        private object _selectedItem;

        public List<object> Items { get; } = new List<object>();
        public event EventHandler<SelectionChangedEventArgs> SelectionChanged;

        public IEnumerable ItemsSource
        {
            get => Items;
            // Copies the items into Items, which stays editable, and the getter returns Items
            // rather than the value set. In Silverlight, Items is read-only while ItemsSource is
            // set.
            set
            {
                Items.Clear();
                Items.AddRange(value.Cast<object>());
            }
        }

        public object SelectedItem
        {
            get => _selectedItem;
            set
            {
                if (Equals(value, _selectedItem))
                    return;
                _selectedItem = value;
                SelectionChanged?.Invoke(this, new SelectionChangedEventArgs());
            }
        }
    }
}
