// Stand-in for Silverlight's System.Windows: only the types and members that src/ and its XAML use,
// with Application.LoadComponent building a XAML file's tree on its component.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml.Linq;

namespace System.Windows
{
    public class DependencyProperty
    {
    }

    public class DependencyObject
    {
        private readonly Dictionary<DependencyProperty, object> _values = new Dictionary<DependencyProperty, object>();

        public void SetValue(DependencyProperty property, object value) => _values[property] = value;

        /// <summary>
        /// An unset property gives null in this stub. Silverlight gives the property's default
        /// value instead, such as 0 for Canvas.Left.
        /// </summary>
        public object GetValue(DependencyProperty property) => _values.GetValueOrDefault(property);
    }

    public class UIElement : DependencyObject
    {
        public Transform RenderTransform { get; set; }
    }

    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class FrameworkElement : UIElement
    {
        internal readonly Dictionary<string, object> Names = new Dictionary<string, object>();

        public string Name { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public event RoutedEventHandler Loaded;

        /// <summary>
        /// Only names that LoadComponent registered on this element are found, so calling it on any
        /// other element gives null. Silverlight searches the element's whole namescope.
        /// </summary>
        public object FindName(string name) => Names.GetValueOrDefault(name);

        internal void RaiseLoaded() => Loaded?.Invoke(this, new RoutedEventArgs());
    }

    public class TemplatePartAttribute : Attribute
    {
        public string Name { get; set; }
        public Type Type { get; set; }
    }

    public struct Duration
    {
        public Duration(TimeSpan timeSpan) => TimeSpan = timeSpan;

        public TimeSpan TimeSpan { get; }
    }

    public class StartupEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
    }

    public class Application
    {
        public event EventHandler<StartupEventArgs> Startup;
        public event EventHandler Exit;
        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        public UIElement RootVisual { get; set; }

        internal void RaiseStartup() => Startup?.Invoke(this, new StartupEventArgs());

        internal void RaiseExit() => Exit?.Invoke(this, EventArgs.Empty);

        /// <summary>
        /// Builds the tree of the XAML embedded at "/Assembly;component/File.xaml" on the component.
        /// </summary>
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            string[] parts = resourceLocator.OriginalString.TrimStart('/').Split(";component/");
            using IO.Stream stream = Assembly.Load(parts[0]).GetManifestResourceStream(parts[1]);
            Build(XElement.Load(stream), component, component);
        }

        private static object Build(XElement element, object target, object component)
        {
            target ??= Activator.CreateInstance(typeof(Application).Assembly.GetExportedTypes()
                .First(t => t.Name == element.Name.LocalName));
            foreach (XAttribute attribute in element.Attributes().Where(a => !a.IsNamespaceDeclaration))
            {
                string name = attribute.Name.LocalName;
                EventInfo handler = target.GetType().GetEvent(name);
                PropertyInfo property = target.GetType().GetProperty(name);
                if (name == "Name")
                    ((FrameworkElement)component).Names[attribute.Value] = target;
                if (handler != null)
                    handler.AddEventHandler(target, Delegate.CreateDelegate(handler.EventHandlerType, component,
                        component.GetType().GetMethod(attribute.Value, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)));
                else if (property != null)
                    property.SetValue(target, Convert(attribute.Value, property.PropertyType));
            }
            foreach (XElement child in element.Elements())
            {
                // A property element's children are built, which registers their names and
                // handlers, but they are then dropped. Silverlight assigns them to that property.
                if (child.Name.LocalName.Contains('.'))
                {
                    foreach (XElement resource in child.Elements())
                        Build(resource, null, component);
                }
                else if (target is Panel panel)
                    panel.Children.Add((UIElement)Build(child, null, component));
                else
                    ((UserControl)target).Content = (UIElement)Build(child, null, component);
            }
            return target;
        }

        private static object Convert(string value, Type type)
        {
            if (type == typeof(double))
                return double.Parse(value, CultureInfo.InvariantCulture);
            if (type.IsEnum)
                return Enum.Parse(type, value);
            if (type == typeof(Duration))
                return new Duration(TimeSpan.Parse(value, CultureInfo.InvariantCulture));
            if (type == typeof(Brush))
                return new Brush { Color = value };
            return value;
        }
    }
}
