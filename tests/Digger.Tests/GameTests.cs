/*
 * Plays jobs of a game through Game1 with keyboard keys (TestGame.Press) and timed frames, then
 * checks the static managers. Most tests begin with StartGame, so play starts on level 1 with
 * three lives and no score, as the first test checks. Tests often skip the walk by writing
 * Player.BaseSprite.WorldLocation or by setting tiles directly, then run a frame or more so Update
 * reacts. Squares are 32 pixels, so square (x, y) starts at pixel (x * 32, y * 32).
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Xunit;

namespace Digger.Tests
{
    /// <summary>
    /// The jobs of a game, each played through Game1 with the keyboard and the clock. Layout 1
    /// puts the pig on square (19, 19) of the bottom tunnel and the Trolls' door on (3, 3).
    /// </summary>
    [Collection("Game")]
    public class GameTests
    {
        readonly GameFixture fixture;

        public GameTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        /// <summary>
        /// Uses the sprite's centre rather than its corner, so a pig part way through a step counts
        /// on the square that holds its middle.
        /// </summary>
        static Vector2 pigSquare()
        {
            return TileMap.GetSquareAtPixel(Player.BaseSprite.WorldCenter);
        }

        [Fact]
        public void SpaceOnTheTitleStartsLevelOne()
        {
            fixture.Run(() =>
            {
                // Set to 5 first so the assertion proves StartGame resets the level.
                GameManager.level = 5;
                fixture.Game.StartGame();

                Assert.Equal(Game1.GameStates.Playing, Game1.gameState);
                Assert.Equal(1, GameManager.level);
                Assert.Equal(3, GameManager.life);
                Assert.Equal(0, GameManager.Score);
                Assert.Equal(new Vector2(19, 19), pigSquare());
                Assert.Equal("pigMan", Game1.playerName);
            });
        }

        [Fact]
        public void ArrowKeysMoveThePigThatDigsWhereItGoes()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                // (19, 17) is undug before the move. Half a second of Up carries the pig two
                // squares, and both squares it passes become dug.
                Assert.True(TileMap.IsFloorTile(19, 17));

                TestGame.Press(Keys.Up);
                fixture.Game.Play(0.5);
                // Press with no keys releases every key.
                TestGame.Press();

                Assert.Equal(new Vector2(19, 17), pigSquare());
                Assert.True(TileMap.IsDigTile(19, 18));
                Assert.True(TileMap.IsDigTile(19, 17));
            });
        }

        [Fact]
        public void AGemScores25()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                int gems = GoalManager.ActiveGems;

                // Dropping the pig onto the gem square above its start collects that gem in a
                // single frame.
                Player.BaseSprite.WorldLocation = new Vector2(19 * 32, 18 * 32);
                fixture.Game.Play(1 / 60.0);

                Assert.Equal(25, GameManager.Score);
                Assert.Equal(gems - 1, GoalManager.ActiveGems);
            });
        }

        [Fact]
        public void ABagFallsIntoADugShaftAndTurnsToGoldWorth500()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                Bag bag = GoalManager.BagInSquare(new Vector2(10, 4));

                // The pig digs the gem square under the bag; the tunnel lies below that.
                TileMap.SetTileAtSquare(10, 5, 8);
                // Six frames are enough for the bag to start falling, and one more second lets it
                // land.
                fixture.Game.Play(0.1);
                Assert.True(bag.Falling);
                fixture.Game.Play(1);

                Assert.False(bag.Falling);
                Assert.True(bag.Gold);
                Assert.Equal(1, bag.activeBag.Frame);
                // The bag fell from row 4 to row 6, two squares, which turns it to gold (frame 1).
                // The next test shows a one-square drop does not.
                Assert.Equal(6, (int)bag.activeBag.WorldLocation.Y / 32);

                // Standing on the gold collects it: the bag goes inactive and 500 is scored.
                Player.BaseSprite.WorldLocation = new Vector2(10 * 32, 6 * 32);
                fixture.Game.Play(1 / 60.0);
                Assert.False(bag.Active);
                Assert.Equal(500, GameManager.Score);
            });
        }

        [Fact]
        public void ABagThatDropsOneSquareStaysABag()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                Bag bag = GoalManager.BagInSquare(new Vector2(3, 11));

                TileMap.SetTileAtSquare(3, 12, 8);
                fixture.Game.Play(1);

                Assert.False(bag.Falling);
                Assert.False(bag.Gold);
                // It fell from row 11 to row 12 only.
                Assert.Equal(12, (int)bag.activeBag.WorldLocation.Y / 32);
            });
        }

        [Fact]
        public void TrollsComeOutEveryTwoSecondsAndFollowTheTunnelsToThePig()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                Vector2 door = TileMap.StartEnemy();
                int stepsFromDoor = PathFinder.FindPathEnemy(door, pigSquare()).Count;

                // Nothing comes out in the first 1.9 s, one Troll by 2.1 s, and two by 4.1 s. By
                // 8.1 s two more would be due, but only three appear.
                fixture.Game.Play(1.9);
                Assert.Empty(EnemyManager.Enemies);
                fixture.Game.Play(0.2);
                Assert.Single(EnemyManager.Enemies);
                fixture.Game.Play(2);
                Assert.Equal(2, EnemyManager.Enemies.Count);
                fixture.Game.Play(4);
                // Level 1 lets three Trolls out.
                Assert.Equal(3, EnemyManager.Enemies.Count);

                Enemy first = EnemyManager.Enemies[0];
                Vector2 square = TileMap.GetSquareAtPixel(first.EnemyBase.WorldCenter);
                Assert.True(TileMap.IsDigTile(square));
                // The first Troll must stand in a tunnel and be more than 15 path steps nearer the
                // pig than the door is.
                Assert.True(PathFinder.FindPathEnemy(square, pigSquare()).Count < stepsFromDoor - 15);
            });
        }

        [Fact]
        public void ATrollThatTouchesThePigCostsALife()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                // The Troll starts two squares right of the pig on the same tunnel, so 0.7 s is
                // enough for it to reach the pig.
                EnemyManager.AddEnemy(new Vector2(21, 19));

                fixture.Game.Play(0.7);
                Assert.Equal(Game1.GameStates.LifeGone, Game1.gameState);
                fixture.Game.Play(2.1);

                // After the LifeGone pause, play resumes with one life fewer, no Trolls, and the
                // pig back on its start square.
                Assert.Equal(Game1.GameStates.Playing, Game1.gameState);
                Assert.Equal(2, GameManager.life);
                Assert.Empty(EnemyManager.Enemies);
                Assert.Equal(new Vector2(19, 19), pigSquare());

                // A Troll that comes out on the pig's own square catches it too.
                EnemyManager.AddEnemy(pigSquare());
                fixture.Game.Play(0.1);
                Assert.Equal(Game1.GameStates.LifeGone, Game1.gameState);
            });
        }

        [Fact]
        public void ThePigPushesABagASquareAsideAndBackAgain()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                Bag bag = GoalManager.BagInSquare(new Vector2(35, 14));

                // From the shaft at column 36, left into the bag on (35, 14).
                Player.BaseSprite.WorldLocation = new Vector2(36 * 32, 14 * 32);
                TestGame.Press(Keys.Left);
                // Twelve frames of Left push the bag. The bag object found first reports inactive,
                // and an active bag now answers for (34, 14).
                fixture.Game.Play(0.2);
                Assert.False(bag.Active);
                Assert.True(GoalManager.BagInSquare(new Vector2(34, 14)).Active);

                // From the other side, right onto the square it was pushed from.
                Player.BaseSprite.WorldLocation = new Vector2(33 * 32, 14 * 32);
                // Press replaces the whole key set, so Left is released here as Right goes down.
                TestGame.Press(Keys.Right);
                fixture.Game.Play(0.2);
                TestGame.Press();
                Assert.True(GoalManager.BagInSquare(new Vector2(35, 14)).Active);
                Assert.Null(GoalManager.BagInSquare(new Vector2(34, 14)));
            });
        }

        [Fact]
        public void TheLastLifeEndsTheGameAndTheScoreEntersTheTopFive()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                // One life and 450 points, with a Troll placed beside the pig, ends the game
                // within 15 frames.
                GameManager.life = 1;
                GameManager.Score = 450;
                EnemyManager.AddEnemy(new Vector2(20, 19));

                fixture.Game.Play(0.25);
                Assert.Equal(Game1.GameStates.GameOver, Game1.gameState);
                fixture.Game.Play(4.1);

                Assert.Equal(Game1.GameStates.TitleScreen, Game1.gameState);
                HighScore.HighScoreData saved = HighScore.LoadHighScores(Game1.HighScoresFilename);
                Assert.Equal(new[] { "Player1", "pigMan", "Player2", "Player3", "Player4" }, saved.PlayerName);
                // 450 ranks second, between 500 and 400. The file reloaded from disk and the
                // in-memory Game1.hData hold the same five scores.
                Assert.Equal(new[] { 500, 450, 400, 300, 200 }, saved.Score);
                Assert.Equal(saved.Score, Game1.hData.Score);
            });
        }

        [Fact]
        public void F1FiresAFireballThatDestroysATrollFor250()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                // The Troll stands six squares left on the pig's tunnel. Left and F1 in the same
                // frame turn the pig and fire that way.
                EnemyManager.AddEnemy(new Vector2(13, 19));

                TestGame.Press(Keys.Left, Keys.F1);
                fixture.Game.Play(1 / 60.0);
                TestGame.Press();
                Assert.NotNull(WeaponManager.Shot);
                fixture.Game.Play(1);

                Assert.Empty(EnemyManager.Enemies);
                Assert.Equal(250, GameManager.Score);
                Assert.Equal(Game1.GameStates.Playing, Game1.gameState);
            });
        }

        [Fact]
        public void ALevelWithNoGemsLeftMovesToTheNextLayout()
        {
            fixture.Run(() =>
            {
                fixture.Game.StartGame();
                int gems = GoalManager.ActiveGems;
                foreach (Gem gem in GoalManager.Gems)
                {
                    // Placing the pig on each gem in turn collects one gem per frame.
                    Player.BaseSprite.WorldLocation = gem.MapLocation * 32;
                    fixture.Game.Play(1 / 60.0);
                }

                Assert.Equal(Game1.GameStates.WaveComplete, Game1.gameState);
                // 25 a gem, and 250 more for each eight in a row.
                Assert.Equal(25 * gems + 250 * (gems / 8), GameManager.Score);
                // 3.1 s of WaveComplete passes before level 2 starts playing.
                fixture.Game.Play(3.1);

                Assert.Equal(Game1.GameStates.Playing, Game1.gameState);
                Assert.Equal(2, GameManager.level);
                // Layout 2 on floor tile 2: row 3 begins "WWW.CVC".
                Assert.Equal(1, TileMap.GetTileAtSquare(3, 3));
                Assert.True(TileMap.IsDigTile(5, 3));
                Assert.NotNull(GoalManager.GemInSquare(new Vector2(4, 3)));
            });
        }
    }
}
