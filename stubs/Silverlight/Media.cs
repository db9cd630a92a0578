// Stand-in for Silverlight's System.Windows.Media, .Media.Animation, .Shapes and .Ink: only the types
// and members that src/ and its XAML use.
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;

namespace System.Windows.Media
{
    public class Brush
    {
        public string Color { get; set; }
    }

    public class Transform : DependencyObject
    {
    }

    public class ScaleTransform : Transform
    {
        public double ScaleX { get; set; }
        public double ScaleY { get; set; }
    }
}

namespace System.Windows.Media.Animation
{
    /// <summary>
    /// Runs on the plug-in's frame clock: once begun, it completes on the first frame at or after its
    /// begin time plus its Duration.
    /// </summary>
    public class Storyboard : DependencyObject
    {
        private static readonly List<Storyboard> _running = new List<Storyboard>();
        private DateTime _due;

        public Duration Duration { get; set; }
        public event EventHandler Completed;

        public void Begin()
        {
            _due = DateTime.Now + Duration.TimeSpan;
            if (!_running.Contains(this))
                _running.Add(this);
        }

        public void Stop() => _running.Remove(this);

        internal static void CompleteDue()
        {
            DateTime now = DateTime.Now;
            foreach (Storyboard storyboard in _running.Where(s => s._due <= now).ToList())
            {
                if (_running.Remove(storyboard))
                    storyboard.Completed?.Invoke(storyboard, EventArgs.Empty);
            }
        }
    }
}

namespace System.Windows.Shapes
{
    public class Ellipse : FrameworkElement
    {
        public Brush Fill { get; set; }
    }
}

namespace System.Windows.Ink
{
    /// <summary>
    /// Empty: src/ only names this namespace.
    /// </summary>
    public class Stroke
    {
    }
}
