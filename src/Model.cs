/*
 * Static settings shared by all balls: a 500 by 300 bounce rectangle, the ball radius, and the
 * maximum speed per step along each axis.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace SilverlightBalls
{
    class Model
    {
        public Model() { }

        public static float left = 0;
        public static float top = 0;
        public static float right = 500;
        public static float bottom = 300;

        public static float ballRadius = 26;

        public static float maxSpeed = 3;
    }
}
