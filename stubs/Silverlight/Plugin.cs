// Stand-in for the Silverlight browser plug-in: starts the app, runs the frame clock, carries out the
// user's input and shows the screen as text.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace System.Windows
{
    public static class Plugin
    {
        /// <summary>
        /// Raises the app's Startup, then Loaded on its RootVisual.
        /// </summary>
        public static UIElement Start(Application app)
        {
            app.RaiseStartup();
            ((FrameworkElement)app.RootVisual).RaiseLoaded();
            return app.RootVisual;
        }

        /// <summary>
        /// Runs one frame: each storyboard that is due completes.
        /// </summary>
        public static void Frame() => Storyboard.CompleteDue();

        /// <summary>
        /// "btnStop" clicks that button; "lBxBallCount 64" selects the item 64 of that combo box.
        /// </summary>
        public static void Input(UIElement root, string line)
        {
            string[] words = line.Trim().Split(' ', 2);
            object element = ((FrameworkElement)root).FindName(words[0]);
            if (element is Button button)
                button.RaiseClick();
            else if (element is ComboBox box && words.Length == 2)
            {
                object item = box.Items.FirstOrDefault(i => i.ToString() == words[1].Trim());
                if (item != null)
                    box.SelectedItem = item;
            }
        }

        /// <summary>
        /// Runs 60 frames a second until the input ends, applying its lines between frames and
        /// writing the screen once a second.
        /// </summary>
        public static void Run(Application app, TextReader input, TextWriter screen)
        {
            UIElement root = Start(app);
            var lines = new ConcurrentQueue<string>();
            Task reader = Task.Run(() =>
            {
                string line;
                while ((line = input.ReadLine()) != null)
                    lines.Enqueue(line);
            });
            Stopwatch clock = Stopwatch.StartNew();
            for (long frame = 1; !reader.IsCompleted || !lines.IsEmpty; frame++)
            {
                while (lines.TryDequeue(out string line))
                    Input(root, line);
                Frame();
                if (frame % 60 == 0)
                {
                    screen.WriteLine($"--- {clock.Elapsed.TotalSeconds:0} s");
                    Show(root, null, 0, screen);
                }
                Thread.Sleep((int)Math.Max(0, frame * 1000 / 60 - clock.ElapsedMilliseconds));
            }
            app.RaiseExit();
        }

        private static void Show(UIElement element, UIElement parent, int depth, TextWriter screen)
        {
            object shows = element switch
            {
                TextBlock text => text.Text,
                Button button => button.Content,
                ComboBox box => box.SelectedItem,
                _ => null
            };
            if (parent is Canvas && element.GetValue(Canvas.LeftProperty) is double left)
                shows = $"{left:0},{element.GetValue(Canvas.TopProperty):0}";
            screen.WriteLine($"{new string(' ', 2 * depth)}{element.GetType().Name} {((FrameworkElement)element).Name} {shows}".TrimEnd());
            var children = element is Panel panel ? panel.Children
                : element is UserControl control && control.Content != null ? new List<UIElement> { control.Content }
                : new List<UIElement>();
            foreach (UIElement child in children)
                Show(child, element, depth + 1, screen);
        }
    }
}
