/*
 * Links a Ball to the BallControl that displays it. Constructors size the control and call move
 * once, and each move copies the new position into Canvas.Left and Canvas.Top.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightBalls
{
    class SilverlightBall : Ball
    {
        private BallControl _item;

        public SilverlightBall(BallControl item, int x, int y, int vx, int vy)
            : base(x, y, vx, vy)
        {
            _item = item;
            _item.setRadius(Model.ballRadius);
            move();
        }

        public SilverlightBall(BallControl item) : base()
        {
            _item = item;
            _item.setRadius(Model.ballRadius);
            move();
        }

        /// <summary>
        /// Hides Ball.move instead of overriding it, so callers must hold a SilverlightBall
        /// reference, as Page does.
        /// </summary>
        public void move()
        {
            base.move();

            _item.SetValue(Canvas.LeftProperty, _x);
            _item.SetValue(Canvas.TopProperty, _y);
        }

        public BallControl getBallControl()
		{
            return _item;
		}
    }
}
