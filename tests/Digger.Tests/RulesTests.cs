/*
 * Checks the rules under the jobs by calling PathFinder, GameManager and WeaponManager directly:
 * path shape, the score per kind, how level, track and backlevel advance, what StartNewLife keeps
 * and StartNewGame resets, and the fireball's range and recharge. Every test except the scoring
 * one starts a game first so layout 1 is loaded.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Digger.Tests
{
    /// <summary>
    /// The rules that the jobs rest on, on layout 1 of a game started from the title.
    /// </summary>
    [Collection("Game")]
    public class RulesTests
    {
        readonly GameFixture fixture;

        public RulesTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void PathsAreTheShortestThroughTheTunnels()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();

                // Up the shaft at column 9, along the row 6 tunnel, down into column 20.
                List<Vector2> path = PathFinder.FindPathEnemy(new Vector2(9, 8), new Vector2(20, 8));
                // 2 steps up to row 6, 11 along it from column 9 to 20, and 2 down make 15 moves,
                // so 16 squares counting both ends.
                Assert.Equal(16, path.Count);
                Assert.Equal(new Vector2(9, 8), path[0]);
                Assert.Equal(new Vector2(9, 7), path[1]);
                Assert.Equal(new Vector2(20, 8), path[15]);
                for (int i = 1; i < path.Count; i++)
                {
                    // A distance of exactly 1 rules out diagonal steps and skipped squares, and
                    // each square entered must be dug.
                    Assert.Equal(1f, Vector2.Distance(path[i - 1], path[i]));
                    Assert.True(TileMap.IsDigTile(path[i]));
                }

                // A path from a square to itself holds just that square. An unreachable goal gives
                // null rather than an empty list.
                Assert.Single(PathFinder.FindPathEnemy(new Vector2(9, 8), new Vector2(9, 8)));
                // Square (15, 10) lies in undug earth.
                Assert.Null(PathFinder.FindPathEnemy(new Vector2(9, 8), new Vector2(15, 10)));
            });
        }

        [Fact]
        public void ScoresFollowTheScoringPage()
        {
            // Pure arithmetic on static fields, so it needs no frame and does not go through
            // fixture.Run. 25 + 500 + 250 gives the running totals 25, 525 and 775.
            GameManager.Score = 0;
            GameManager.addScore(GameManager.scoreType.gem);
            Assert.Equal(25, GameManager.Score);
            GameManager.addScore(GameManager.scoreType.gold);
            Assert.Equal(525, GameManager.Score);
            GameManager.addScore(GameManager.scoreType.enemy);
            Assert.Equal(775, GameManager.Score);
        }

        [Fact]
        public void LayoutsAndFloorsGoRoundOnTheirOwn()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                GameManager.level = 10;
                GameManager.track = 10;
                GameManager.backlevel = 8;

                // Level and track step 10 to 11, and backlevel wraps from 8 to 1. On the next
                // wave, track wraps from 11 to 1 while backlevel moves on to 2.
                GameManager.StartNewWave();
                Assert.Equal(11, GameManager.level);
                Assert.Equal(11, GameManager.track);
                Assert.Equal(1, GameManager.backlevel);
                Assert.Equal(8, EnemyManager.MaxActiveEnemies);

                GameManager.StartNewWave();
                Assert.Equal(1, GameManager.track);
                Assert.Equal(2, GameManager.backlevel);
                // Layout 1 again, on floor tile 2.
                Assert.True(TileMap.IsDigTile(3, 3));
                Assert.Equal(1, TileMap.GetTileAtSquare(4, 3));
                Assert.Equal(new Vector2(19, 19), TileMap.GetSquareAtPixel(Player.BaseSprite.WorldCenter));
            });
        }

        [Fact]
        public void ANewLifeKeepsTheLevelAndANewGameStartsItAgain()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                // Collects the gem on (19, 18) first, so the count taken afterwards excludes it.
                Player.BaseSprite.WorldLocation = new Vector2(19 * 32, 18 * 32);
                fixture.Game.Play(1 / 60.0);
                int gems = GoalManager.ActiveGems;
                EnemyManager.AddEnemy(new Vector2(3, 3));
                WeaponManager.FireWeapon(Player.BaseSprite.WorldLocation, Vector2.UnitY);

                // A new life keeps the collected gem and the dug square, but clears the Trolls and
                // the shot and puts the pig back on (19, 19).
                GameManager.StartNewLife();
                Assert.Equal(2, GameManager.life);
                Assert.Equal(gems, GoalManager.ActiveGems);
                Assert.True(TileMap.IsDigTile(19, 18));
                Assert.Empty(EnemyManager.Enemies);
                Assert.Null(WeaponManager.Shot);
                Assert.Equal(new Vector2(19 * 32, 19 * 32), Player.BaseSprite.WorldLocation);

                // A quit game hides the grave; the next game shows it again.
                Game1.ShowDieGameOver = false;
                GameManager.level = 4;
                // A new game restores the gem (gems + 1), fills the dug square again, resets score
                // and lives, and shows the grave again.
                GameManager.StartNewGame();
                Assert.True(Game1.ShowDieGameOver);
                Assert.Equal(0, GameManager.Score);
                Assert.Equal(3, GameManager.life);
                Assert.Equal(gems + 1, GoalManager.ActiveGems);
                Assert.False(TileMap.IsDigTile(19, 18));
            });
        }

        [Fact]
        public void AFireballEndsWhereTheTunnelEndsAndTakesTimeToRegenerate()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                Game1.direction = Game1.FaceDirection.Right;
                // Facing right, the fireball flies along row 19 toward the wall.
                fixture.Game.Play(3);

                TestGame.Press(Keys.F1);
                fixture.Game.Play(1 / 60.0);
                TestGame.Press();
                Assert.False(WeaponManager.CanFireWeapon);
                // Squares 20 to 36 of row 19 are tunnel, 37 is wall: 17 squares at 250 pixels a second.
                fixture.Game.Play(2);
                Assert.NotNull(WeaponManager.Shot);
                fixture.Game.Play(0.3);
                Assert.Null(WeaponManager.Shot);

                // About 4.8 s after firing the weapon is still recharging, and by about 5.4 s it
                // is ready again.
                fixture.Game.Play(2.5);
                Assert.False(WeaponManager.CanFireWeapon);
                fixture.Game.Play(0.6);
                Assert.True(WeaponManager.CanFireWeapon);
            });
        }
    }
}
