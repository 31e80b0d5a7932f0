/*
 * Drives menus and play through the virtual controller's buttons and axes, using TestGame's Hold,
 * Axis and Tap. Each body runs inside fixture.Run on the thread that owns the window. Each test
 * first sets Game1.gameState directly or calls StartGame, then plays frames and checks static
 * fields such as Game1.gameState, the music and sound strings, the pig's WorldLocation and
 * WeaponManager.CanFireWeapon. Every test in the "Game" collection shares these statics, so each
 * one sets up its own starting state.
 */
using Microsoft.Xna.Framework;
using Xunit;

namespace Digger.Tests
{
    /// <summary>
    /// The menus and controls that only a controller reaches, played with the buttons of the
    /// stand-in's virtual controller.
    /// </summary>
    [Collection("Game")]
    public class ControllerTests
    {
        /// <summary>
        /// The one GameFixture that xUnit hands to every class in the "Game" collection.
        /// </summary>
        readonly GameFixture fixture;

        public ControllerTests(GameFixture fixture)
        {
            this.fixture = fixture;
        }

        [Fact]
        public void AAndBPageThroughTheFourHelpPages()
        {
            // Run blocks until the body has finished on the game thread, then rethrows any failed
            // assertion here.
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                Game1.gameState = Game1.GameStates.TitleScreen;
                // 0.3 s is 18 frames, enough for the menus' debounce to pass so the first tap
                // counts.
                game.Play(0.3);

                // The pages run Help, Help1, Help2, Help3. Two A taps from Help reach Help2, and B
                // steps back one page to Help1.
                game.Tap(TestGame.Y);
                Assert.Equal(Game1.GameStates.Help, Game1.gameState);
                game.Tap(TestGame.A);
                game.Tap(TestGame.A);
                Assert.Equal(Game1.GameStates.Help2, Game1.gameState);
                game.Tap(TestGame.B);
                Assert.Equal(Game1.GameStates.Help1, Game1.gameState);
                game.Tap(TestGame.A);
                game.Tap(TestGame.A);
                Assert.Equal(Game1.GameStates.Help3, Game1.gameState);
                // A on the last page returns to the title, not to Help.
                game.Tap(TestGame.A);
                Assert.Equal(Game1.GameStates.TitleScreen, Game1.gameState);
            });
        }

        [Fact]
        public void OptionsXAndYFlipMusicAndSound()
        {
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                Game1.gameState = Game1.GameStates.TitleScreen;
                game.Play(0.3);

                // X on the title opens Settings. Inside Settings, X flips music and Y flips sound.
                game.Tap(TestGame.X);
                Assert.Equal(Game1.GameStates.Settings, Game1.gameState);
                game.Tap(TestGame.X);
                Assert.Equal("Off", Game1.musicOnOff);
                Assert.Equal("On", Game1.soundOnOff);
                game.Tap(TestGame.Y);
                Assert.Equal("Off", Game1.soundOnOff);
                // Flipping both back ends the test with music and sound on, as it found them.
                game.Tap(TestGame.X);
                game.Tap(TestGame.Y);
                Assert.Equal("On", Game1.musicOnOff);
                Assert.Equal("On", Game1.soundOnOff);

                // B leaves Settings.
                game.Tap(TestGame.B);
                Assert.Equal(Game1.GameStates.TitleScreen, Game1.gameState);
            });
        }

        [Fact]
        public void YPausesAndResumesPlay()
        {
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                game.StartGame();

                game.Tap(TestGame.Y);
                Assert.Equal(Game1.GameStates.Pause, Game1.gameState);
                // While paused, 30 frames of DPadLeft must leave the pig exactly where it was.
                Vector2 paused = Player.BaseSprite.WorldLocation;
                TestGame.Hold(TestGame.DPadLeft, true);
                game.Play(0.5);
                // Released before the assertion so the held button does not carry into later
                // frames or tests.
                TestGame.Hold(TestGame.DPadLeft, false);
                Assert.Equal(paused, Player.BaseSprite.WorldLocation);

                game.Tap(TestGame.Y);
                Assert.Equal(Game1.GameStates.Playing, Game1.gameState);
            });
        }

        [Fact]
        public void BackEndsTheGameWithoutTheGrave()
        {
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                game.StartGame();

                // Back ends the game at once and sets ShowDieGameOver false. The 240 frames of
                // Play(4) are enough for the game-over screen to give way to the title.
                game.Tap(TestGame.Back);
                Assert.Equal(Game1.GameStates.GameOver, Game1.gameState);
                Assert.False(Game1.ShowDieGameOver);
                game.Play(4);

                Assert.Equal(Game1.GameStates.TitleScreen, Game1.gameState);
            });
        }

        [Fact]
        public void TheDPadAndLeftStickMoveThePigAndTheRightTriggerFires()
        {
            fixture.Run(() =>
            {
                TestGame game = fixture.Game;
                game.StartGame();
                game.Play(3);
                Vector2 start = Player.BaseSprite.WorldLocation;

                TestGame.Hold(TestGame.DPadLeft, true);
                game.Play(0.5);
                TestGame.Hold(TestGame.DPadLeft, false);
                // 30 frames of DPadLeft must carry the pig more than 40 pixels left.
                Assert.True(Player.BaseSprite.WorldLocation.X < start.X - 40);

                // short.MinValue on the Y axis is the stick pushed fully up, which lowers the
                // pig's Y.
                TestGame.Axis(TestGame.LeftStickY, short.MinValue);
                game.Play(0.5);
                TestGame.Axis(TestGame.LeftStickY, 0);
                Assert.True(Player.BaseSprite.WorldLocation.Y < start.Y - 40);

                // Mostly right with a slight downward tilt: the larger axis wins.
                Vector2 tilted = Player.BaseSprite.WorldLocation;
                TestGame.Axis(TestGame.LeftStickX, 30000);
                TestGame.Axis(TestGame.LeftStickY, 12000);
                game.Play(0.5);
                TestGame.Axis(TestGame.LeftStickX, 0);
                TestGame.Axis(TestGame.LeftStickY, 0);
                Assert.True(Player.BaseSprite.WorldLocation.X > tilted.X + 40);
                // Y must not grow even though the Y axis reads a positive 12000.
                Assert.True(Player.BaseSprite.WorldLocation.Y <= tilted.Y);

                Assert.True(WeaponManager.CanFireWeapon);
                // The trigger at its top value for one frame fires. Setting it back to
                // short.MinValue releases it, and CanFireWeapon going false shows a shot was
                // taken.
                TestGame.Axis(TestGame.RightTrigger, short.MaxValue);
                game.Play(1 / 30.0);
                TestGame.Axis(TestGame.RightTrigger, short.MinValue);
                Assert.False(WeaponManager.CanFireWeapon);
            });
        }
    }
}
