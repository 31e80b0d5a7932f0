using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Input.Touch;

namespace Digger
{
    /// <summary>
    /// Static holder for the single player: reads gamepad input, blocks moves at walls and bags,
    /// snaps to the 32-pixel grid on turns and keeps the sprite inside the world.
    /// </summary>
    static class Player
    {
        public static Sprite BaseSprite; // Base is the lower half of tank (stationary)

        // Manage tank movement
        public static Vector2 moveAngle = Vector2.Zero;
        public static Vector2 prevmoveAngle = Vector2.Zero;
        // Anchor determinants for direction
        public static int posX = 0;
        public static int posY = 0;
        //determine direction base moves
        public static Vector2 baseAngle = Vector2.Zero;
        //determine direction turret faces
        private static Vector2 turretAngle = Vector2.Zero;

        // Pixels per second
        public static float playerSpeed = 110.0f;

        // Determine area tank can travel in (e.g., smaller than screen)
        private static Rectangle scrollArea = new Rectangle(150, 100, 500, 400);

        // Self explanatory.
        public static int dposX = 0;
        public static int dposY = 0;

        // Access for pathing nodes relative to tile map
        public static Vector2 PathingNodePosition { get { return TileMap.GetSquareAtPixel(BaseSprite.WorldCenter); } }

        // Initalize the (base) stationary portion of Digg.er...
        // ... Digg.er moves around, but is a stationary position in comparison to the turret.
        public static void Initialize(Texture2D texture, Rectangle baseInitialFrame, int baseFrameCount, Vector2 worldLocation)
        {
            int width = baseInitialFrame.Width;
            int height = baseInitialFrame.Height;

            BaseSprite = new Sprite(worldLocation, texture, baseInitialFrame, Vector2.Zero);
            BaseSprite.BoundingXPadding = 4;
            BaseSprite.BoundingYPadding = 4;
            BaseSprite.AnimateWhenStopped = true;

            for (int i = 1; i < baseFrameCount; i++)
            {
                // Frames sit in one row, each offset by the frame height rather than the width, so
                // this assumes square frames; with a 32x32 first frame at X=0, frame 2 starts at
                // X=64.
                BaseSprite.AddFrame(new Rectangle(baseInitialFrame.X + (height * i), baseInitialFrame.Y, width, height));
            }

            TouchPanel.EnabledGestures = GestureType.Tap;
        }

        // This method handles the keyboard input for Digg.er movement. Below are the commands:
        /* UP - Move the Digg.er up (North)
         * DOWN - Move the Digg.er down (South)
         * LEFT - Move the Digg.er left (West)
         * RIGHT - Move the Digg.er right (East)
         * */
        static Vector2 handleKeyboardMovement(KeyboardState keyState)
        {
            Game1.prevDirection = Game1.direction;
            Vector2 angle = Vector2.Zero;
            // Priority is Up, Left, Down, Right, so a single axis is returned even when several
            // keys are held.
            if (keyState.IsKeyDown(Keys.Up))
            {
                Game1.direction = Game1.FaceDirection.Up;
                angle.Y -= 1;
            }
            else if (keyState.IsKeyDown(Keys.Left))
            {
                Game1.direction = Game1.FaceDirection.Left;
                angle.X -= 1;
            } 
            else if (keyState.IsKeyDown(Keys.Down))
            {
                Game1.direction = Game1.FaceDirection.Down;
                angle.Y += 1;
            } 
            else if (keyState.IsKeyDown(Keys.Right))
            {
                Game1.direction = Game1.FaceDirection.Right;
                angle.X += 1;
            }

            return angle;
        }

        // Determines phone touchscreen movement

        static Vector2 handlePhoneTouchMovement(TouchCollection touchState)
        {
            Vector2 collector = Vector2.Zero;
            foreach (TouchLocation tl in touchState)
            {
                // Use the touchscreen to issue movement commands.
                if ((tl.State == TouchLocationState.Pressed) || (tl.State == TouchLocationState.Moved))
                {
                    // Movement zones are strips at the left (X < 65) and right (X > 725) screen
                    // edges; several touches in different zones add together.
                    if ((tl.Position.X < 65) && (tl.Position.Y > 192) && (tl.Position.Y < 288))
                    {
                        Game1.direction = Game1.FaceDirection.Left;
                        collector.X -= 1;
                    }
                    else if ((tl.Position.X > 725) && (tl.Position.Y > 192) && (tl.Position.Y < 288))
                    {
                        Game1.direction = Game1.FaceDirection.Right;
                        collector.X += 1;
                    }
                    else if ((tl.Position.X > 725) && (tl.Position.Y > 64) && (tl.Position.Y < 160))
                    {
                        Game1.direction = Game1.FaceDirection.Up;
                        collector.Y -= 1;
                    }
                    else if ((tl.Position.X > 725) && (tl.Position.Y > 320) && (tl.Position.Y < 416))
                    {
                        Game1.direction = Game1.FaceDirection.Down;
                        collector.Y += 1;
                    }
                }
            }
            return collector;
        }

        // Determines phone touchscreen shooting direction

        static Vector2 handlePhoneTouchShots(TouchCollection touchState)
        {
            Vector2 collector = Vector2.Zero;
            foreach (TouchLocation tl in touchState)
            {
                // Use the touchscreen to issue shooting commands.
                if ((tl.State == TouchLocationState.Pressed) || (tl.State == TouchLocationState.Moved))
                {
                    // Shooting uses the lower band of the left edge strip and fires along the
                    // current facing.
                    if ((tl.Position.X < 65) && (tl.Position.Y > 320) && (tl.Position.Y < 416))
                    {
                        if (Game1.direction == Game1.FaceDirection.Down)
                            collector = new Vector2(0, 1);

                        if (Game1.direction == Game1.FaceDirection.Up)
                            collector = new Vector2(0, -1);

                        if (Game1.direction == Game1.FaceDirection.Right)
                            collector = new Vector2(1, 0);

                        if (Game1.direction == Game1.FaceDirection.Left)
                            collector = new Vector2(-1, 0);
                    }
                }
            }
            return collector;
        }

        // Similar to keyboard method, other than xbox controller (gamepad state)

        static Vector2 handleGamePadMovement(GamePadState gamepadState)
        {
            Game1.prevDirection = Game1.direction;
            Vector2 angle = Vector2.Zero;
            // D-pad priority is Down, Up, Right, Left; only one direction is taken even with
            // several pressed.
            if (gamepadState.DPad.Down == ButtonState.Pressed)
            {
                Game1.direction = Game1.FaceDirection.Down;
                angle.Y += 1;
            }
            else if (gamepadState.DPad.Up == ButtonState.Pressed)
            {
                Game1.direction = Game1.FaceDirection.Up;
                angle.Y -= 1;
            }
            else if (gamepadState.DPad.Right == ButtonState.Pressed)
            {
                Game1.direction = Game1.FaceDirection.Right;
                angle.X += 1;
            }
            else if (gamepadState.DPad.Left == ButtonState.Pressed)
            {
                Game1.direction = Game1.FaceDirection.Left;
                angle.X -= 1;
            }
            // The left stick is read only when the D-pad gives nothing.
            if (angle == Vector2.Zero)
            {
                Vector2 joypad = gamepadState.ThumbSticks.Left;
                if (joypad != Vector2.Zero)
                {
                    // Stick Y is positive when pushed up, while world Y grows downward, hence Up
                    // subtracts. For example (0.3, -0.5) gives Down and (-0.5, -0.3) gives Left.
                    if (joypad.Y < 0 && -joypad.Y >= Math.Abs(joypad.X))
                    {
                        Game1.direction = Game1.FaceDirection.Down;
                        angle.Y += 1;
                    }
                    else if (joypad.Y > 0 && joypad.Y >= Math.Abs(joypad.X))
                    {
                        Game1.direction = Game1.FaceDirection.Up;
                        angle.Y -= 1;
                    }
                    else if (joypad.X < 0 && joypad.X < joypad.Y)
                    {
                        Game1.direction = Game1.FaceDirection.Left;
                        angle.X -= 1;
                    }
                    else if (joypad.X > 0 && joypad.X > joypad.Y)
                    {
                        Game1.direction = Game1.FaceDirection.Right;
                        angle.X += 1;
                    }
                }
            }

            return angle;
        }
        // Keyboard shooting method; "F1" key is the primary key for Digg.er's bullets
        static Vector2 handleKeyboardShots(KeyboardState keyState)
        {
            Vector2 angle = Vector2.Zero;
            // key pressed for shooting occurs here
            if (keyState.IsKeyDown(Keys.F1))
            {
                if (Game1.direction == Game1.FaceDirection.Down)
                    angle = new Vector2(0, 1);

                if (Game1.direction == Game1.FaceDirection.Up)
                    angle = new Vector2(0, -1);

                if (Game1.direction == Game1.FaceDirection.Right)
                    angle = new Vector2(1, 0);

                if (Game1.direction == Game1.FaceDirection.Left)
                    angle = new Vector2(-1, 0);
            }

            return angle;
        }
        // method for xbox triggering for shooting counterpart
        static Vector2 handleGamePadShots(GamePadState gamepadState)
        {
            Vector2 angle = Vector2.Zero;
            // Any nonzero right trigger fires, however lightly pressed.
            if (gamepadState.Triggers.Right != 0)
            {
                if (Game1.direction == Game1.FaceDirection.Down)
                    angle = new Vector2(0, 1);

                if (Game1.direction == Game1.FaceDirection.Up)
                    angle = new Vector2(0, -1);

                if (Game1.direction == Game1.FaceDirection.Right)
                    angle = new Vector2(1, 0);

                if (Game1.direction == Game1.FaceDirection.Left)
                    angle = new Vector2(-1, 0);
            }
            return angle;
        }
        // in charge of handling all controller input
        // Controlls bounding area for tile travel, move detections, movement detection, etc.
        static void handleInput(GameTime gameTime)
        {
            // Movement = moveAngle(s); read effects below

            float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
            moveAngle = Vector2.Zero;
            Vector2 shootDirection = Vector2.Zero;

            // Gamepad controls
            for (int i = 0; i < 4; ++i) {
                moveAngle += handleGamePadMovement(GamePad.GetState((PlayerIndex)i));
                // The first pad that gives any movement wins and later pads are not read this
                // frame; each call also copies direction into prevDirection, so when no pad moves
                // the two match and no snap happens.
                if (moveAngle != Vector2.Zero) break;
            }
            for (int i = 0; i < 4; ++i) {
                shootDirection += handleGamePadShots(GamePad.GetState((PlayerIndex)i));
                // As with movement, only the first pad with a pressed trigger supplies the shot.
                if (shootDirection != Vector2.Zero) break;
            }
            // The keyboard is read only when no pad gave movement or a shot.
            if (moveAngle == Vector2.Zero) moveAngle = handleKeyboardMovement(Keyboard.GetState());
            if (shootDirection == Vector2.Zero) shootDirection = handleKeyboardShots(Keyboard.GetState());
            // Then the touch screen.
            if (moveAngle == Vector2.Zero) moveAngle = handlePhoneTouchMovement(TouchPanel.GetState());
            if (shootDirection == Vector2.Zero) shootDirection = handlePhoneTouchShots(TouchPanel.GetState());

            if (moveAngle != Vector2.Zero)
            {
                // Only one axis is ever set, so this is already a unit vector; normalizing keeps
                // playerSpeed in pixels per second.
                moveAngle.Normalize();
                // Records the requested direction before the obstacle check can zero it, so the
                // facing survives a blocked move.
                baseAngle = moveAngle;

                // Check broader tile obstacles
                moveAngle = checkTileObstacles(elapsedTime, moveAngle);
            }

            if (shootDirection != Vector2.Zero)
            {
                shootDirection.Normalize();

                // Determine aim direction (up, down, left, right)
                turretAngle = shootDirection;

                // Are we ABLE to shoot? If so, shoot
                if (WeaponManager.CanFireWeapon)
                {
                    // Shots start from the sprite's top-left world location, not its center.
                    WeaponManager.FireWeapon(BaseSprite.WorldLocation, shootDirection * WeaponManager.WeaponSpeed);
                }
            }

            // Set player velocity (speed) for actual travel
            BaseSprite.Velocity = moveAngle * playerSpeed;

            // Reset last move angle
            prevmoveAngle = moveAngle;
        }

        // Handles corrective movement of tank in animation, applied to node
        static void StepCorrectInWorld()
        {
            // Grab X, Y from World that Tank is in
            float playerX = BaseSprite.WorldLocation.X;
            float playerY = BaseSprite.WorldLocation.Y;

            // If player changes direction, Tank will "switch" positions to align with Node (e.g., tile pathing)
            if (Game1.direction != Game1.prevDirection)
            {
                // However, only make these changes if we're moving in a certain direction;
                // prevents "odd" collision issues that prevents movement on turns.
                if (Game1.direction == Game1.FaceDirection.Down || Game1.direction == Game1.FaceDirection.Up)
                {
                    // Snapping happens only on a turn between axes; reversing along the same axis
                    // keeps the exact position. It runs before BaseSprite.Update, so the new
                    // velocity starts from the snapped spot.
                    if (Game1.prevDirection == Game1.FaceDirection.Left || Game1.prevDirection == Game1.FaceDirection.Right)
                    {
                        // Snap!
                        posX = (int)Math.Round(playerX / TileMap.TileWidth, 0);
                        playerX = posX * TileMap.TileWidth;
                    }
                }
                // Same condition occurs for Y
                else
                {
                    if (Game1.prevDirection == Game1.FaceDirection.Down || Game1.prevDirection == Game1.FaceDirection.Up)
                    {
                        // Snap!
                        posY = (int)Math.Round(playerY / TileMap.TileHeight, 0);
                        playerY = posY * TileMap.TileHeight;
                    }
                }

                // Return world location of tank
                BaseSprite.WorldLocation = new Vector2(playerX, playerY);
            }
        }

        // Utility method (as seen in Animation B10 Tutorial); keeps Tank within screen
        static void clampToWorld()
        {
            //Grab Position of Tank Object
            float playerX = BaseSprite.WorldLocation.X;
            float playerY = BaseSprite.WorldLocation.Y;

            // The upper limit subtracts the frame size so the whole frame stays inside the world,
            // not just its corner.
            playerX = MathHelper.Clamp(playerX, 0, Camera.WorldRectangle.Right - BaseSprite.FrameWidth);
            playerY = MathHelper.Clamp(playerY, 0, Camera.WorldRectangle.Bottom - BaseSprite.FrameHeight);
            BaseSprite.WorldLocation = new Vector2(playerX, playerY);
        }

        // Method for checking tile obstacles (e.g., wall tiles).
        // Used for collision and pathing detection.
        static Vector2 checkTileObstacles(float elapsedTime, Vector2 moveAngle)
        {
            // Capture tile position left, right, top, and bottom.
            Vector2 xLocationNow = BaseSprite.WorldLocation +
                new Vector2(moveAngle.X, 0.0f) * (playerSpeed * elapsedTime);

            Vector2 yLocationNow = BaseSprite.WorldLocation +
                new Vector2(0.0f, moveAngle.Y) * (playerSpeed * elapsedTime);

            Rectangle xRectangleNow = new Rectangle((int)xLocationNow.X,
                (int)BaseSprite.WorldLocation.Y, BaseSprite.FrameWidth, BaseSprite.FrameHeight);

            Rectangle yRectangleNow = new Rectangle((int)BaseSprite.WorldLocation.X,
                (int)yLocationNow.Y, BaseSprite.FrameWidth, BaseSprite.FrameHeight);

            // Hit Test "X/Left/Right"
            int x1 = 0;
            int x2 = 0;

            // Only the strip of pixels newly entered this frame is scanned: for a leftward move,
            // from the new left edge up to the current left edge.
            if (moveAngle.X < 0)
            {
                x1 = xRectangleNow.Left;
                x2 = BaseSprite.WorldRectangle.Left;
            }

            if (moveAngle.X > 0)
            {
                // For a rightward move, from the current right edge up to the projected right
                // edge. At 110 px/s and 1/60 s that is about 1.8 pixels; when truncation makes the
                // two ends equal, the loop does not run and nothing blocks.
                x1 = BaseSprite.WorldRectangle.Right;
                x2 = xRectangleNow.Right;
            }

            // Hit Test "Y/Top/Bottom"
            int y1 = 0;
            int y2 = 0;

            if (moveAngle.Y < 0)
            {
                y1 = yRectangleNow.Top;
                y2 = BaseSprite.WorldRectangle.Top;
            }

            if (moveAngle.Y > 0)
            {
                y1 = BaseSprite.WorldRectangle.Bottom;
                y2 = yRectangleNow.Bottom;
            }

            // Do hit testing throughout tile pathing
            // Hit Test "X"
            if (moveAngle.X != 0)
            {
                for (int x = x1; x < x2; ++x)
                {
                    // Every pixel down the frame height is tested in each scanned column, so a
                    // wall touching any part of the side stops the move.
                    for (int y = 0; y < BaseSprite.FrameHeight; ++y)
                    {
                        if (TileMap.IsWallTileByPixel(new Vector2(x, xLocationNow.Y + y)))
                        {
                            moveAngle.X = 0; break;
                        }
                        // For bag pathing, this gets weird... essentially, this should work
                        // right for all directions (i.e., left, right, up, and down)
                        else if (moveAngle.X != 0 && GoalManager.CheckBagMove(new Vector2(x, xLocationNow.Y + y)))
                        {
                            moveAngle.X = 0; break;
                        }
                    }

                    // If the collision occurs, get us out of this loop
                    if (moveAngle.X == 0)
                    {
                        break;
                    }
                }
            }

            // Hit Test "Y"
            if (moveAngle.Y != 0)
            {
                for (int y = y1; y < y2; ++y)
                {
                    for (int x = 0; x < BaseSprite.FrameWidth; ++x)
                    {
                        if (TileMap.IsWallTileByPixel(new Vector2(yLocationNow.X + x, y)))
                        {
                            moveAngle.Y = 0; break;
                        }
                        else if (moveAngle.Y != 0 && GoalManager.CheckBagHit(new Vector2(yLocationNow.X + x, y)))
                        {
                            moveAngle.Y = 0; break;
                        }
                    }

                    // If the collision occurs, get us out of this loop
                    if (moveAngle.Y == 0)
                    {
                        break;
                    }
                }
            }

            return moveAngle;
        }

        // Update Digg.er's attributes (locations, collsions, etc.)
        public static void Update(GameTime gameTime)
        {
            // Input must run first, since it sets direction, prevDirection and velocity that the
            // snap reads.
            handleInput(gameTime);
            StepCorrectInWorld();

            // Tile cell of the sprite center on the 32-pixel grid, taken before BaseSprite.Update
            // applies this frame's velocity.
            Game1.playerSquareX = (int)BaseSprite.WorldCenter.X / TileMap.TileWidth;
            Game1.playerSquareY = (int)BaseSprite.WorldCenter.Y / TileMap.TileHeight;

            BaseSprite.Update(gameTime);
            // Clamping comes after the sprite moves, so the moved position is what gets held
            // inside the world.
            clampToWorld();
        }

        // Draw sprite for Digg.er object
        public static void Draw(SpriteBatch spriteBatch)
        {
            BaseSprite.Draw(spriteBatch);
        }
    }
}
