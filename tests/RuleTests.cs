/*
 * Checks the game's rules one at a time. It covers the pool and priority-chain containers, the
 * level distance read from the saved level, and the colours laid on a level's walls. It also
 * covers how a colour switch and a spinning wall meet the ball, that killing a pooled object twice
 * pools it once, and that a won run counts once. Tests that need a wall of their own place it at z
 * 1000, well past the level distances checked here. They kill it at the end so it goes back to the
 * pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class RuleTests : InScene {
    /// <summary>
    /// A named entry with a fixed priority; the chain tests join the names to read off the order.
    /// </summary>
    private sealed class Item : IPriority {
        private readonly int priority;
        private readonly string name;

        public Item(string name, int priority) {
            this.name = name;
            this.priority = priority;
        }

        public int GetPriority() {
            return priority;
        }

        public override string ToString() {
            return name;
        }
    }

    [Fact]
    public void PoolIsFirstInFirstOutAndThrowsWhenEmpty() {
        Pool<int> pool = new Pool<int>();
        // An empty pool throws on both Pop and Peek rather than returning a default.
        Assert.Throws<InvalidOperationException>(() => pool.Pop());
        Assert.Throws<InvalidOperationException>(() => pool.Peek());
        pool.Add(1);
        pool.Add(2);
        pool.Add(3);
        Assert.Equal(1, pool.Peek());
        Assert.Equal(1, pool.Pop());
        // Pop took the oldest entry; the rest enumerate in the order they were added.
        Assert.Equal(new[] { 2, 3 }, pool);
        pool.Clear();
        Assert.True(pool.IsEmpty());
        pool.Add(4);
        Assert.Equal(new[] { 4 }, pool);
    }

    [Fact]
    public void PriorityChainOrdersByPriorityThenInsertion() {
        PriorityChain<Item> chain = new PriorityChain<Item>();
        chain.Add(new Item("b1", 1));
        chain.Add(new Item("c", 2));
        chain.Add(new Item("b2", 1));
        chain.Add(new Item("a", 0));
        // Ascending priority, with b1 ahead of b2 because it was added first: equal priorities
        // keep insertion order.
        Assert.Equal("a b1 b2 c", string.Join(" ", chain));
    }

    [Fact]
    public void PriorityChainRemovesEveryMatchIncludingTheHead() {
        PriorityChain<Item> chain = new PriorityChain<Item>();
        Item x = new Item("x", 0);
        chain.Add(x);
        chain.Add(new Item("z", 0));
        chain.Add(x);
        chain.Add(new Item("y", 1));
        // Both copies of x go, one of them the head of the chain.
        chain.Remove(x);
        Assert.Equal("z y", string.Join(" ", chain));
    }

    [Theory]
    [InlineData(0, 80f)]
    [InlineData(10, 144.444f)]
    [InlineData(150, 250f)]
    public void LevelDistanceFollowsItsKeys(int level, float distance) {
        // The level is restored afterwards, since the scene and its saved preferences are shared
        // by every test.
        int saved = Level.Get();
        PlayerPrefs.SetInt("Level", level);
        // The distance follows the saved level, e.g. 80 at level 0 and 250 at level 150; the
        // 144.444 at level 10 is checked to two decimals.
        Assert.Equal(distance, Parameters.LEVEL_DISTANCE, 0.01);
        PlayerPrefs.SetInt("Level", saved);
    }

    [Theory]
    [InlineData(1)]
    [InlineData(20)]
    public void EveryWallHoldsTheBallsColourOrAHoleOrSwitchesIt(int level) {
        Scene.NewLevel(level);
        Wall[] walls = ObjectHider.i.myWalles.ToArray();
        Color color = Ball.GetColor();
        // The first wall stands at z 7, and the last at least 4 short of the finish line.
        Assert.Equal(7, walls[0].transform.position.z, 3);
        Assert.True(walls.Last().transform.position.z <= FinishLine.GetDistance() - 4);

        // Walks the walls in myWalles order, carrying the colour each switch sets, so each wall is
        // checked against the colour the ball will have when it gets there.
        foreach (Wall wall in walls) {
            if (Scene.Field<bool>(wall, "colorSwitch")) {
                // A switch always changes the ball to a colour other than the one it has.
                Assert.NotEqual(color, Scene.Field<Color>(wall, "ballColor"));
                color = Scene.Field<Color>(wall, "ballColor");
            }
            else {
                Color?[] sections = Scene.Field<Color?[]>(wall, "sections");
                // Any other wall has a section in the ball's colour, or a null section, which is a
                // hole.
                Assert.True(sections.Contains(color) || sections.Contains(null));
            }
        }
    }

    [Fact]
    public void ASwitchGivesTheBallItsColourAndTheSkyFollows() {
        // The first template colour that differs from the ball's, so the switch visibly changes
        // it.
        Color switched = Parameters.COLOR_TEMPLATES.Select(Utility.HexToColor).First(color => color != Ball.GetColor());
        Wall wall = Wall.Get();
        wall.SetZ(1000);
        wall.Populate(null, switched, false, false);
        // At 999 the ball has not reached the wall; at 1000 it passes through and takes the wall's
        // colour.
        Assert.Equal(Wall.CollisionType.None, wall.Collides(999));
        Assert.Equal(Wall.CollisionType.Hole, wall.Collides(1000));
        Assert.Equal(switched, Ball.GetColor());
        // The skybox's lower colour catches up one frame later.
        Scene.Run("wait 0.017");
        Assert.Equal(switched, RenderSettings.skybox.GetColor("_DownColor"));
        wall.Kill();
    }

    [Fact]
    public void ASpinnerLetsTheBallThroughItsHolesOnly() {
        Wall wall = Wall.Get();
        wall.SetZ(1000);
        wall.Populate(new[] { Color.white, Color.white }, Ball.GetColor(), true, false);
        // Two blades: 0 to 90 and 180 to 270 degrees of the wall; the ball meets minus its angle.
        wall.Chain(-135, 0);
        // At -135 the ball meets the wall at 135, between the two blades.
        Assert.Equal(Wall.CollisionType.Hole, wall.Collides(1000));
        wall.Chain(-45, 0);
        // At -45 the ball meets 45, on the first blade, which is white.
        Assert.Equal(Wall.CollisionType.WrongColor, wall.Collides(1000));
        wall.Kill();
    }

    [Fact]
    public void KillIsOnceALife() {
        ColorBump bump = ColorBump.Get();
        // The second Kill must be ignored, or the bump would sit in the pool twice.
        bump.Kill();
        bump.Kill();
        List<ColorBump> taken = new List<ColorBump>();

        // Takes bumps until this one comes back out of the pool.
        do {
            taken.Add(ColorBump.Get());
        } while (taken.Last() != bump);

        // Had the bump been pooled twice, this Get would hand it out again.
        taken.Add(ColorBump.Get());
        Assert.NotSame(bump, taken.Last());
        taken.ForEach(item => item.Kill());
    }

    [Fact]
    public void AWinCountsOnceAndARatedPlayerIsNotAsked() {
        Scene.NewLevel(1);
        // Marked as already rated, so a win must not show the rating prompt.
        PlayerPrefs.SetInt("HasRated", 1);
        Scene.Run("press 0.5", "wait 0.05", "release");
        Neuron.EndRun(true);
        // A second EndRun(true) must not advance the level again: 1 becomes 2, not 3.
        Neuron.EndRun(true);
        Assert.Equal(2, Level.Get());
        Assert.DoesNotContain("AppRater", Scene.Run("wait 0.1"));
    }
}
