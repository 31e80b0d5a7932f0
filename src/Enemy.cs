using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Digger
{
    class Enemy
    {
        public Sprite EnemyBase;
        public static Sprite testEnemyBase;
        
        public static float EnemySpeed = 95f;
        public static Vector2 Testdirection = Vector2.Zero;

        private int collisionRadius = 14;
        public Vector2 currentTargetSquare;
        public bool Destroyed = false;

        public Enemy(Vector2 worldLocation, Texture2D texture, Rectangle initialFrame)
        {   
           int frameWidth = initialFrame.Width;
           int frameHeight = initialFrame.Height;

           EnemyBase = new Sprite(worldLocation, texture, initialFrame, Vector2.Zero);
           EnemyBase.CollisionRadius = collisionRadius;

           // Adds frames for i = 1 and 2, giving three frames in the same row as the initial
           // frame, each offset further right.
           for (int i = 1; i < 3; i++)
           {
               EnemyBase.AddFrame(new Rectangle(initialFrame.X + frameWidth * i,
                                       initialFrame.Y,
                                        frameWidth,
                                       frameHeight));
           }
           testEnemyBase = EnemyBase;
        }

        /// <summary>
        /// Calculates the direction the enemy should move this frame and returns it.
        /// The direction of the enemy is the location of the next square to move into
        /// subtracted from the enemy's current position.
        /// </summary>
        private Vector2 determineMoveDirection()
        {
            // If the enemy has reached its destination
            if (reachedTargetSquare())
            {
                // A new square is chosen only once the current one has been reached, so the enemy
                // heads for one square center at a time.
                currentTargetSquare = getNewTargetSquare();
            }

            Vector2 targetSquareCenter = TileMap.GetSquareCenter(currentTargetSquare);

            // The length is left as is because Update normalizes it, so only the heading matters.
            return targetSquareCenter - EnemyBase.WorldCenter;
        }

        /// <summary>
        /// Returns true if the enemy considers its position occupied
        /// to be the exact position of its desired square.
        /// </summary>
        private bool reachedTargetSquare()
        {
            // The 2-pixel tolerance is needed because an enemy at speed 95 moves about 1.6 pixels
            // per update at 60 updates a second, so it would seldom land exactly on a center.
            return Vector2.Distance(EnemyBase.WorldCenter,
                TileMap.GetSquareCenter(currentTargetSquare)) <= 2f;
        }

        private Vector2 getNewTargetSquare()
        {
            // gets the next target square by finding a path from the enemy's square to the player's square
            List<Vector2> enemyPath = PathFinder.FindPathEnemy(
                TileMap.GetSquareAtPixel(EnemyBase.WorldCenter), TileMap.GetSquareAtPixel(Player.BaseSprite.WorldCenter));

            if (enemyPath == null)
            {
                return TileMap.GetSquareAtPixel(EnemyBase.WorldCenter);
                // This is needed because when a player-inaccessible section of dirt is dug up by enemies, the enemies need to unstuck themselves.
            }

                 if (enemyPath.Count > 1) // if the next square isn't the player's, go there
                 {
                     return new Vector2(enemyPath[1].X, enemyPath[1].Y);
                 }
                 else // if next square IS player's, return player's square
                 {
                     return TileMap.GetSquareAtPixel(Player.BaseSprite.WorldCenter);
                 }
         }

        /// <summary>
        /// Clamps the top-left corner so the whole frame stays in the world. For example, a right
        /// edge of 800 and a frame width of 32 allow X from 0 to 768.
        /// </summary>
        public void clampToWorld()
        {
            float leftBound = EnemyBase.WorldLocation.X;
            float topBound = EnemyBase.WorldLocation.Y;

            leftBound = MathHelper.Clamp(leftBound,
                0f, Camera.WorldRectangle.Right - EnemyBase.FrameWidth);
            topBound = MathHelper.Clamp(topBound,
                0f, Camera.WorldRectangle.Bottom - EnemyBase.FrameHeight);

            EnemyBase.WorldLocation = new Vector2(leftBound, topBound);
        }

        public void Update(GameTime gameTime)
        {
            if (!Destroyed)
            {
                Vector2 direction = determineMoveDirection();
                if (direction != Vector2.Zero) direction.Normalize();

                // After normalizing, the speed is always EnemySpeed, however far away the target
                // center is; a Troll already on that center stands still until it picks another.
                EnemyBase.Velocity = direction * EnemySpeed;
                EnemyBase.Update(gameTime);

                // This runs after the sprite moves, so any overshoot past the world edge is
                // corrected before drawing.
                clampToWorld();
                Vector2 direction2 = Player.BaseSprite.WorldCenter - EnemyBase.WorldCenter;
                if (direction2 != Vector2.Zero) direction2.Normalize();
                // Every enemy overwrites this static value, so it holds the last updated enemy's
                // straight-line heading to the player.
                Testdirection = direction2;
                testEnemyBase = EnemyBase;
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (!Destroyed)
            {
                EnemyBase.Draw(spriteBatch);
            }
        }
    }
}
