using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using SilverlightBalls;
using Xunit;

public class PageTests
{
    /// <summary>
    /// The cast expects the app to set a Page as its RootVisual during Startup.
    /// </summary>
    private static Page start() => (Page)Plugin.Start(new App());

    private static List<BallControl> balls(Page page) => page.parentCanvas.Children.Cast<BallControl>().ToList();

    private static List<(object, object)> positions(Page page) =>
        balls(page).Select(b => (b.GetValue(Canvas.LeftProperty), b.GetValue(Canvas.TopProperty))).ToList();

    /// <summary>
    /// Zip pairs balls by index. A ball counts as moved if either its Left or its Top changed.
    /// </summary>
    private static void assertAllMoved(List<(object, object)> before, Page page) =>
        Assert.All(before.Zip(positions(page)), p => Assert.NotEqual(p.First, p.Second));

    [Fact]
    public void StartShowsSixteenBallsAndTheCountsToChooseFrom()
    {
        Page page = start();

        Assert.Equal(16, balls(page).Count);
        // The items must be boxed ints, not strings. Plugin.Input still finds 64 because it
        // matches items by ToString.
        Assert.Equal(new object[] { 1, 8, 16, 32, 64, 128 }, page.lBxBallCount.Items);
        Assert.Equal(16, page.lBxBallCount.SelectedItem);
    }

    [Fact]
    public void EachFrameMovesEveryBall()
    {
        Page page = start();
        var before = positions(page);

        // Frame only completes storyboards that are already due, so this passes only if the page's
        // storyboard is due by this call.
        Plugin.Frame();

        assertAllMoved(before, page);
    }

    [Fact]
    public void ReadoutShowsFramesPerSecond()
    {
        Page page = start();

        // Waits up to 300 frames, at least 3 s in all, for the readout to fill. The pattern then
        // requires a positive whole number.
        for (int i = 0; i < 300 && page.fps.Text == ""; i++)
        {
            Plugin.Frame();
            Thread.Sleep(10);
        }

        Assert.Matches("^[1-9][0-9]* fps$", page.fps.Text);
    }

    [Fact]
    public void StopFreezesTheBallsAndStartResumesThem()
    {
        Page page = start();

        Plugin.Input(page, "btnStop");
        var stopped = positions(page);
        Plugin.Frame();
        Assert.Equal(stopped, positions(page));

        Plugin.Input(page, "btnStart");
        Plugin.Frame();
        assertAllMoved(stopped, page);
    }

    [Fact]
    public void ChoosingACountRebuildsTheCanvasWithThatManyMovingBalls()
    {
        Page page = start();

        // Selecting 64 instead of 16 changes SelectedItem, and this stub raises SelectionChanged
        // only on a change.
        Plugin.Input(page, "lBxBallCount 64");
        var before = positions(page);
        Plugin.Frame();

        Assert.Equal(64, before.Count);
        assertAllMoved(before, page);
    }

    [Fact]
    public void ResizedBallsAreScaledToTheirRadius()
    {
        Page page = start();
        try
        {
            page.startN(64, true);

            // 13 is half the default radius of 26, which matches the 0.5 scale checked next.
            Assert.Equal(13, Model.ballRadius);
            Assert.All(balls(page), b => Assert.Equal((0.5, 0.5),
                (((ScaleTransform)b.RenderTransform).ScaleX, ((ScaleTransform)b.RenderTransform).ScaleY)));
        }
        finally
        {
            // Model's fields are static, so the default radius is restored for the other tests,
            // such as the wall test in BallTests.
            Model.ballRadius = 26;
        }
    }
}
