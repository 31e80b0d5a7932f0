/*
 * Plays a real game through the shared GameFixture, whose Run wraps the tests that step frames
 * with game.Play; sharing the "Game" collection keeps xUnit from running them in parallel over the
 * same static state. The last two tests call GameManager directly to check its score arithmetic.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace Digger.Tests
{
    /// <summary>
    /// The cherry bonus and the scoring rules of the help pages, on layout 1, whose cherry square
    /// is the bottom-left tunnel end, (3, 19).
    /// </summary>
    [Collection("Game")]
    public class BonusTests
    {
        readonly GameFixture fixture;

        public BonusTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void TheCherryComesWhenTheTrollsAreOutAndStartsABonusThatCountsDown()
        {
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                game.StartGame();
                game.Play(4.1);
                Assert.Null(WeaponManager.Cherry);
                game.Play(2);
                // Between 4.1 and 6.1 seconds of play EnemiesOut reaches MaxActiveEnemies, and the
                // cherry appears.
                Assert.Equal(new Vector2(3, 19), WeaponManager.Cherry.MapLocation);

                // Squares are 32 pixels, so this is the top-left of square (3, 19), where the
                // cherry sprite sits; one frame later WeaponManager.Update finds the pig colliding
                // with it.
                Player.BaseSprite.WorldLocation = new Vector2(3 * 32, 19 * 32);
                game.Play(1 / 60.0);
                Assert.Equal(1000, GameManager.Score);
                Assert.True(GameManager.bonus);
                Assert.Equal(GameManager.bonusTime, WeaponManager.bonusTimer, 0.1f);

                // With 0.5 seconds left the bonus outlasts 0.4 seconds of play and ends within the
                // next 0.2, once the count passes zero.
                WeaponManager.bonusTimer = 0.5f;
                game.Play(0.4);
                Assert.True(GameManager.bonus);
                game.Play(0.2);
                Assert.False(GameManager.bonus);
            });
        }

        [Fact]
        public void InABonusOnlyCollidingWithTrollsScores200ThenTwiceAsMuch()
        {
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                game.StartGame();
                GameManager.StartBonus();
                int score = GameManager.Score;

                for (int i = 0; i < 3; i++)
                {
                    // Each Troll gets 0.7 seconds to meet the pig; in the bonus the collision
                    // destroys it and scores 200 shifted left by bonusKills, so 200, 400, 800.
                    EnemyManager.AddEnemy(new Vector2(21, 19));
                    game.Play(0.7);
                }
                Assert.Equal(score + 200 + 400 + 800, GameManager.Score);
                Assert.Equal(3, GameManager.life);
                Assert.Equal(Game1.GameStates.Playing, Game1.gameState);

                // A fireball still destroys a Troll, for nothing.
                EnemyManager.AddEnemy(new Vector2(14, 19));
                Enemy troll = EnemyManager.Enemies[EnemyManager.Enemies.Count - 1];
                // Fired left toward the Troll at (14, 19); the Troll goes, but the score stays at
                // the 1400 the collisions gave.
                WeaponManager.FireWeapon(Player.BaseSprite.WorldLocation, new Vector2(-WeaponManager.WeaponSpeed, 0));
                game.Play(1);
                Assert.DoesNotContain(troll, EnemyManager.Enemies);
                Assert.Equal(score + 1400, GameManager.Score);
            });
        }

        [Fact]
        public void ANewLifeEndsTheBonusAndTakesAwayTheCherryAndANewLevelBringsItBack()
        {
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                game.StartGame();
                game.Play(6.1);
                Gem cherry = WeaponManager.Cherry;
                GameManager.StartBonus();

                GameManager.StartNewLife();
                Assert.False(GameManager.bonus);
                Assert.False(cherry.Active);
                game.LastSpawnCounter = 0;
                game.Play(6.1);
                // Cherry is still set, so WeaponManager makes no new one on this level; only
                // loadLevel, through StartNewWave, sets it back to null.
                Assert.Same(cherry, WeaponManager.Cherry);

                GameManager.StartNewWave();
                Assert.Null(WeaponManager.Cherry);
            });
        }

        [Fact]
        public void EightEmeraldsInARowScore250More()
        {
            GameManager.StartNewGame();
            for (int i = 0; i < 7; i++)
            {
                GameManager.addScore(GameManager.scoreType.gem);
            }
            // Gold resets gemsInRow after seven emeralds, so no 250 yet; the next emerald starts a
            // run that the seven below bring to eight.
            GameManager.addScore(GameManager.scoreType.gold);
            GameManager.addScore(GameManager.scoreType.gem);
            Assert.Equal(8 * 25 + 500, GameManager.Score);

            for (int i = 0; i < 7; i++)
            {
                GameManager.addScore(GameManager.scoreType.gem);
            }
            Assert.Equal(15 * 25 + 500 + 250, GameManager.Score);
        }

        [Fact]
        public void Every20000PointsEarnALife()
        {
            GameManager.StartNewGame();
            GameManager.Score = 19900;
            // 19900 + 500 = 20400, and 20400 / 20000 - 19900 / 20000 = 1 - 0 gives one life; 20900
            // after the next nugget crosses nothing.
            GameManager.addScore(GameManager.scoreType.gold);
            Assert.Equal(4, GameManager.life);
            GameManager.addScore(GameManager.scoreType.gold);
            Assert.Equal(4, GameManager.life);

            // The ninth Troll of a bonus scores 51200: from 53075 past 60000, 80000 and 100000.
            GameManager.StartBonus();
            for (int i = 0; i < 8; i++)
            {
                GameManager.addScore(GameManager.scoreType.enemy);
            }
            GameManager.Score = 53075;
            int lives = GameManager.life;
            // The eight kills before raise bonusKills to 8, so this adds 200 << 8 = 51200,
            // reaching 104275, and 104275 / 20000 - 53075 / 20000 = 5 - 2 = 3.
            GameManager.addScore(GameManager.scoreType.enemy);
            Assert.Equal(lives + 3, GameManager.life);
        }
    }
}
