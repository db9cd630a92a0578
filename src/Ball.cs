/*
 * Simulates equal-sized balls moving inside the rectangle set in Model. Each step adds the
 * velocity to the position and reflects off the walls. doCollide resolves contact between two
 * balls by exchanging their velocity components along the line joining them. Size values are
 * copied from Model.ballRadius when a ball is built.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightBalls
{
    class Ball
    {
        /// <summary>
        /// Seeded from the clock ticks and shared by all balls, so balls created one after another
        /// get different values.
        /// </summary>
        private static Random _rnd = new Random((int)DateTime.Now.Ticks);

        protected double _x;
        protected double _y;
        private double _vx;
        private double _vy;
        private double _r;
        private double _d;
        private double _d2;

        public Ball(int x, int y, int vx, int vy)
        {
            _x = x;
            _y = y;
            _vx = vx;
            _vy = vy;
            init();
        }

        public Ball()
        {
            // Position lies between 0 and the free span; for example, width 500 and radius 26 give
            // x in [0, 448).
            _x = (Model.right - Model.left - 2 * Model.ballRadius) * _rnd.NextDouble();
            _y = (Model.bottom - Model.top - 2 * Model.ballRadius) * _rnd.NextDouble();
            // Each velocity component falls in [-maxSpeed, maxSpeed), which is [-3, 3) per step
            // with the Model defaults.
            _vx = 2 * Model.maxSpeed * _rnd.NextDouble() - Model.maxSpeed;
            _vy = 2 * Model.maxSpeed * _rnd.NextDouble() - Model.maxSpeed;
            init();
        }

        /// <summary>
        /// перемещение в случае упруго столкновения со стенками 
        /// </summary>
        public void move()
        {
            _x += _vx;
            _y += _vy;

            // A wall reverses the velocity only while the ball still heads outward, so a ball that
            // overshoots is not flipped back and forth on later steps. The far walls subtract the
            // diameter because _x and _y mark the top-left corner.
            if (_x < Model.left && _vx < 0) { _vx = -_vx; }
            if (_y < Model.top && _vy < 0) { _vy = -_vy; }
            if (_x > Model.right - _d && _vx > 0) { _vx = -_vx; }
            if (_y > Model.bottom - _d && _vy > 0) { _vy = -_vy; }

        }

        public bool doCollide(Ball b)
        {

            double dx = (_x - b._x);
            double dy = (_y - b._y);
            double dvx = (_vx - b._vx);
            double dvy = (_vy - b._vy);

            // перемещение в случае упруго столкновения 
            {
                double distanceSquared = dx * dx + dy * dy;

                // Cheap per-axis rejection before the squared-distance test.
                if (Math.Abs(dx) > _d || Math.Abs(dy) > _d)
                {
                    return false;
                }

                if (distanceSquared > _d2)
                {
                    return false;
                }

                // если направления перемещений разные 
                double scalarProduct = dvx * dx + dvy * dy;
                // A positive dot product of relative velocity and offset means the balls are
                // already moving apart.
                if (scalarProduct > 0)
                {
                    return false;
                }
                else
                {
                    // Example: this ball at (0,0) with vx 2 and the other at (40,0) at rest gives
                    // a product of -80. Dividing by 1600 gives -0.05, so vxKoef is 2 and the x
                    // velocities swap to 0 and 2.
                    scalarProduct /= distanceSquared;

                    double vxKoef = dx * scalarProduct;
                    double vyKoef = dy * scalarProduct;

                    _vx -= vxKoef;
                    _vy -= vyKoef;

                    b._vx += vxKoef;
                    b._vy += vyKoef;

                    return true;
                }
            }

        }

        private void init()
        {
            _r = Model.ballRadius;
            _d = 2 * _r;
            _d2 = _d * _d;
        }

        ~Ball() { }
    }
}
