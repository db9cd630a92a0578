/*
 * Hosts the ball simulation. The loaded handler puts _N ball controls on the canvas, wraps each in
 * a SilverlightBall and starts two storyboards. Whenever timer completes, every ball moves, each
 * pair is checked for collision, and the storyboard restarts while running; fps_timer shows the
 * frame rate the same way. The buttons and the ball-count list call start, stop and startN, and
 * startN rebuilds all balls.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightBalls
{
    public partial class Page : UserControl
    {
        private SilverlightBall[] _balls;

        /// <summary>
        /// Ball count. It is also the loop bound in the tick, so it must equal _balls.Length.
        /// </summary>
        private int _N = 16;
        /// <summary>
        /// Incremented once per tick; the FPS handler divides the increase since _last_frame by the
        /// elapsed time.
        /// </summary>
        private int _frames_count;
        private int _last_frame;
        private DateTime _lastTime = DateTime.Now;
        private bool _is_running = true;

        /// <summary>
        /// Ball counts offered in the drop-down.
        /// </summary>
        private int[] BallCountSource = new int[] { 1, 8, 16, 32, 64, 128 };

        public Page()
        {
            InitializeComponent();
        }

        public void Page_Loaded(Object o, EventArgs e)
        {
            InitializeComponent();

            _balls = new SilverlightBall[_N];

            for (int i = 0; i < _N; i++)
            {
                BallControl uc = new BallControl();
                parentCanvas.Children.Add(uc);
                _balls[i] = new SilverlightBall(uc);
            }
            
            // A storyboard's Completed event serves as a repeating timer, because each handler
            // begins its storyboard again.
            timer.Completed += _move_Tick;
            timer.Begin();

            fps_timer.Completed += _move_UpdateFPS;
            fps_timer.Begin();
 
            lBxBallCount.Items.Clear();
            lBxBallCount.ItemsSource = BallCountSource;

            lBxBallCount.SelectedItem = _N;
        }

        public void stop()
        {
            // This guard makes repeated stop calls harmless, and start has a matching guard.
            if (!_is_running)
                return;

            timer.Stop();
            fps_timer.Stop();

            _is_running = false;
        }

        public void start()
        {
            if (_is_running)
                return;

            _is_running = true;

            timer.Begin();
            fps_timer.Begin();
        }

        public void startN(int N, bool resize)
		{
            // Stopping first keeps the tick handler from touching _balls while it is replaced.
            if (_is_running)
                stop();

            // Uses the old _N, before it is replaced, to remove the previous controls.
            for (int i = 0; i < _N; i++)
            {
                parentCanvas.Children.Remove(_balls[i].getBallControl());
            }

            if(resize)
                Model.ballRadius = (float)(4 * 26 / Math.Sqrt(N));

            _N = N;
            _balls = new SilverlightBall[_N];

            for (int i = 0; i < _N; i++)
            {
                BallControl uc = new BallControl();
                parentCanvas.Children.Add(uc);
                _balls[i] = new SilverlightBall(uc);
            }

            _is_running = true;

            timer.Begin();
            fps_timer.Begin();
		}

        private void _move_Tick(Object sender, EventArgs e)
        {
            _frames_count++;

            foreach (SilverlightBall ball in _balls)
                ball.move();

            // Each unordered pair is checked once, so 16 balls give 120 checks per tick.
            for (int i = 0; i < _N; i++)
                for (int j = i + 1; j < _N; j++)
                    _balls[i].doCollide(_balls[j]);

            // Restarting only while running is what lets stop end the loop.
            if (_is_running)
                timer.Begin();
        }

        private void _move_UpdateFPS(Object sender, EventArgs e)
        {
            DateTime now = DateTime.Now;
            TimeSpan diff = now.Subtract(_lastTime);
            // Example: 60 frames over 2.0 seconds shows 30, and the cast truncates any fraction.
            int delta = (int)((_frames_count - _last_frame) / diff.TotalSeconds);

            fps.Text = delta.ToString() + " fps";
            _last_frame = _frames_count;
            _lastTime = now;

            if (_is_running)
                fps_timer.Begin();
        }

        private void btnStart_Click(object sender, RoutedEventArgs e)
        {
            start();
        }

        private void btnStop_Click(object sender, RoutedEventArgs e)
        {
            stop();
        }

        private void lBxBallCount_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A new selection rebuilds the balls at the current radius.
            int selectedCount = (int)lBxBallCount.SelectedItem;
            startN(selectedCount, false);
        }
    }
}
