/*
 * Drives the clock scene through ExampleHost's pointer and frame commands, then checks the hand
 * angles, the static rotation state of MoveHandsOnMouseDown, the sky and the tick count. The
 * pointer positions put the dial centre at 200 200 with y growing upward, so 200 290 grabs the
 * minute hand at twelve and 200 250 grabs the hour hand there. Hand angles read back
 * counterclockwise, so a clockwise quarter turn reads 270.
 */
using UnityEngine;
using Xunit;

public class ClockTests : SceneTest
{
    [Fact]
    public void MinuteHandLeadsAndHourHandTurnsATwelfth()
    {
        Run("down 200 290", "move 300 200", "frames 20", "up");

        Assert.Equal(270, ExampleHost.Angle("Minute"), 2);
        // A clockwise quarter turn of the minute hand gives a total of -90, and the hour hand
        // follows a twelfth of it: 360 - 90/12 = 352.5.
        Assert.Equal(352.5, ExampleHost.Angle("Hour"), 2);
        Assert.Equal(-90, MoveHandsOnMouseDown.TOTAL_ROTATION);
    }

    [Fact]
    public void MinuteHandCrossingTwelveAddsOrTakesALap()
    {
        // The pointer goes from twelve through three, six and nine back to twelve, which is one
        // clockwise lap.
        Run("down 200 290", "move 300 200", "move 200 100", "move 100 200", "move 200 300", "frames 80");

        // That lap counts as -1, and the hour hand moves 360/12 = 30 degrees, to 330.
        Assert.Equal(-1, MoveHandsOnMouseDown.fullRotations);
        Assert.Equal(-360, MoveHandsOnMouseDown.TOTAL_ROTATION);
        Assert.Equal(330, ExampleHost.Angle("Hour"), 2);

        // Going back to nine crosses twelve the other way, so the lap is taken back and the total
        // becomes -360 + 90 = -270.
        Run("move 100 200", "up");

        Assert.Equal(0, MoveHandsOnMouseDown.fullRotations);
        Assert.Equal(-270, MoveHandsOnMouseDown.TOTAL_ROTATION);
    }

    [Fact]
    public void HourHandLeadsAndEachHourCountsALap()
    {
        // Turning the hour hand from twelve to three moves it three hours, so the minute hand
        // makes three laps: a total of -1080, ending back at 0.
        Run("down 200 250", "move 300 200", "frames 20");

        Assert.Equal(270, ExampleHost.Angle("Hour"), 2);
        Assert.Equal(0, ExampleHost.Angle("Minute"), 2);
        Assert.Equal(-1080, MoveHandsOnMouseDown.TOTAL_ROTATION);

        Run("move 200 300", "frames 20");

        Assert.Equal(0, MoveHandsOnMouseDown.TOTAL_ROTATION);

        // 150 287 lies at eleven, one hour counterclockwise from twelve, so the total becomes +360
        // and the hour angle 30.
        Run("move 150 287", "frames 10", "up");

        Assert.Equal(30, ExampleHost.Angle("Hour"), 2);
        Assert.Equal(360, MoveHandsOnMouseDown.TOTAL_ROTATION);

        // 10:48, then a press on the minute hand where it stands counts no lap.
        Run("down 180 235", "move 171 240", "frames 10", "up", "down 124 225", "up");

        // 432 = 360 + 72, the extra twelve minutes backward at six degrees each.
        Assert.Equal(432, MoveHandsOnMouseDown.TOTAL_ROTATION);
    }

    [Fact]
    public void SkyTurnsWithTheDayAndTheSunAndMoonFollow()
    {
        Run("down 200 250");

        // With no rotation yet, the sun sits at pos1 and the moon at the mirrored height.
        Assert.Equal(MoveHandsOnMouseDown.pos1, Height("Sun"), 2);
        Assert.Equal(-MoveHandsOnMouseDown.pos1, Height("Moon"), 2);

        Run("move 300 200", "frames 20", "move 200 100", "frames 60");

        // Six hours forward (-2160) turn the background a quarter, to 90, and bring both bodies to
        // height 0.
        Assert.Equal(-2160, MoveHandsOnMouseDown.TOTAL_ROTATION);
        Assert.Equal(90, ExampleHost.Angle("BackgroundProzor"), 2);
        Assert.Equal(0, Height("Sun"), 1);
        Assert.Equal(0, Height("Moon"), 1);

        Run("move 100 200", "frames 20", "move 200 300", "frames 60", "up");

        // Twelve hours (-4320) turn the background to 180 and swap the sun and moon heights.
        Assert.Equal(-4320, MoveHandsOnMouseDown.TOTAL_ROTATION);
        Assert.Equal(180, ExampleHost.Angle("BackgroundProzor"), 2);
        Assert.Equal(-MoveHandsOnMouseDown.pos1, Height("Sun"), 1);
        Assert.Equal(MoveHandsOnMouseDown.pos1, Height("Moon"), 1);
    }

    [Fact]
    public void TickPlaysWhileTheDraggedPointerMovesOnly()
    {
        Run("down 200 290", "frames 5");

        // The press alone accounts for one tick.
        Assert.Equal(1, ExampleHost.Ticks());

        Run("move 300 200", "frames 5", "up", "move 200 100", "frames 5");

        // The move during the drag adds one more tick, and the move after release adds none.
        Assert.Equal(2, ExampleHost.Ticks());
    }

    [Fact]
    public void PressOnNoHandStartsNoDrag()
    {
        // 50 50 is on neither hand, so nothing turns and no tick plays.
        Run("down 50 50", "move 300 200", "frames 20", "up");

        Assert.Equal(0, ExampleHost.Angle("Minute"), 2);
        Assert.Equal(0, ExampleHost.Angle("Hour"), 2);
        Assert.Equal(0, MoveHandsOnMouseDown.TOTAL_ROTATION);
        Assert.Equal(0, ExampleHost.Ticks());
    }

    [Fact]
    public void ReleaseEndsTheDragAndANewSceneResetsTheClock()
    {
        Run("down 200 290", "move 300 200", "up", "move 200 100", "frames 20");

        // The move after release leaves the total at the -90 reached before it.
        Assert.Equal(-90, MoveHandsOnMouseDown.TOTAL_ROTATION);

        // Rebuilding the scene puts the static total and angle back to zero.
        ExampleHost.Build();

        Assert.Equal(0, MoveHandsOnMouseDown.TOTAL_ROTATION);
        Assert.Equal(0, MoveHandsOnMouseDown.angle);
    }
}
