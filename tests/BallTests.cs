/*
 * Checks ball motion against hand-traced numbers: bounces at the left and right walls, and whether
 * two balls collide, with the velocity exchange that follows. Each assertion reads a ball's
 * position back from the Canvas.Left and Canvas.Top values on its control. Those values are set by
 * the constructor's first step and then by each move().
 */
using System.Windows.Controls;
using SilverlightBalls;
using Xunit;

// The tests share Model's fields and the storyboard clock.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class BallTests
{
    /// <summary>
    /// The cast throws if the position was never set, because the stub's GetValue gives null for an
    /// unset property.
    /// </summary>
    private static double left(SilverlightBall ball) => (double)ball.getBallControl().GetValue(Canvas.LeftProperty);

    private static double top(SilverlightBall ball) => (double)ball.getBallControl().GetValue(Canvas.TopProperty);

    [Fact]
    public void BallReversesAtAWallOnlyWhenMovingOutward()
    {
        // Each constructor takes one step: to -1, -3 and 451 (past 500 - 52).
        var outward = new SilverlightBall(new BallControl(), 1, 100, -2, 0);
        var inward = new SilverlightBall(new BallControl(), -5, 100, 2, 0);
        var right = new SilverlightBall(new BallControl(), 449, 100, 2, 0);

        outward.move();
        inward.move();
        right.move();

        // -1 + 2 = 1 shows the outward ball reversed. -3 + 2 = -1 shows the inward ball kept
        // going. 451 - 2 = 449 shows the right-hand ball reversed.
        Assert.Equal(1, left(outward));
        Assert.Equal(-1, left(inward));
        Assert.Equal(449, left(right));
    }

    [Fact]
    public void ApproachingOverlappingBallsExchangeVelocityAlongTheLineOfCentres()
    {
        var a = new SilverlightBall(new BallControl(), 100, 100, 1, 2);
        var b = new SilverlightBall(new BallControl(), 140, 100, -1, 2);

        Assert.True(a.doCollide(b));
        a.move();
        b.move();

        // The centres are 40 apart on a horizontal line, so swapping the x velocities gives a (-1,
        // 2) and b (1, 2). a goes 100 → 101 → 100 on x and 100 → 102 → 104 on y, and b mirrors it
        // on x.
        Assert.Equal((100, 104), (left(a), top(a)));
        Assert.Equal((140, 104), (left(b), top(b)));
    }

    [Fact]
    public void SeparatingOrDistantBallsAreLeftAlone()
    {
        var a = new SilverlightBall(new BallControl(), 100, 100, -1, 0);
        var b = new SilverlightBall(new BallControl(), 140, 100, 1, 0);
        // Approaching on a diagonal, inside each other's bounding box but not touching.
        var c = new SilverlightBall(new BallControl(), 200, 100, 1, 1);
        var d = new SilverlightBall(new BallControl(), 240, 140, -1, -1);

        // a and b overlap but are moving apart. c and d differ by 40 on each axis, which is about
        // 56.6 along the diagonal, and by 38 (about 53.7) after one step. Both distances are above
        // 52.
        Assert.False(a.doCollide(b));
        Assert.False(c.doCollide(d));
        a.move();
        b.move();
        c.move();
        d.move();

        // Unchanged velocities give two plain steps: 100 - 1 - 1 = 98, and likewise for the
        // others.
        Assert.Equal(98, left(a));
        Assert.Equal(142, left(b));
        Assert.Equal((202, 102), (left(c), top(c)));
        Assert.Equal((238, 138), (left(d), top(d)));
    }
}
