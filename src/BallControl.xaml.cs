/*
 * User control that draws one ball. setRadius resizes it through a render transform relative to a
 * base radius of 26, and the constructor looks up the template part named RootElement.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace SilverlightBalls
{
    [TemplatePart(Name = "RootElement", Type = typeof(FrameworkElement))]
    public partial class BallControl : UserControl
    {
        FrameworkElement rootElement;
        public BallControl()
        {
            // Required to initialize variables
            InitializeComponent();
            rootElement = (FrameworkElement)GetTemplateChild("RootElement");
        }

        public void setRadius(double radius)
        {
            ScaleTransform scale = new ScaleTransform();
            
            // Radius 26 keeps the scale at 1, while radius 13 halves it.
            scale.ScaleX = radius / 26;
            scale.ScaleY = radius / 26;
            RenderTransform = scale;
        }
    }
}
