using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Digger
{
    /// <summary>
    /// An animated image at a world location. Frames are source rectangles in one texture; Update
    /// moves the sprite by its velocity and steps through the frames, Draw places it through
    /// Camera.
    /// </summary>
    class Sprite
    {
        private Texture2D texture;
        private List<Rectangle> frames = new List<Rectangle>();
        private int currentFrame;
        private float frameTime = 0.1f;
        private float timeForCurrentFrame = 0.0f;

        private Vector2 worldLocation = Vector2.Zero;
        private Vector2 velocity = Vector2.Zero;

        public int FrameWidth = 0;
        public int FrameHeight = 0;

        public float CollisionRadius = 0;
        public int BoundingXPadding = 0;
        public int BoundingYPadding = 0;

        public bool Animate = true;
        public bool AnimateWhenStopped = false;

        public Sprite(Vector2 worldLocation, Texture2D texture, Rectangle initialFrame, Vector2 velocity)
        {
            this.worldLocation = worldLocation;
            this.texture = texture;
            this.velocity = velocity;

            frames.Add(initialFrame);
            FrameWidth = initialFrame.Width;
            FrameHeight = initialFrame.Height;
        }

        #region Properties
        public Vector2 WorldLocation
        {
            get { return worldLocation; }
            set { worldLocation = value; }
        }

        public Vector2 Velocity
        {
            get { return velocity; }
            set { velocity = value; }
        }

        public Vector2 WorldCenter
        {
            get { return worldLocation + new Vector2(FrameWidth / 2, FrameHeight / 2); }
        }

        public Rectangle WorldRectangle
        {
            get { return new Rectangle((int)worldLocation.X, (int)worldLocation.Y, FrameWidth, FrameHeight); }
        }

        /// <summary>
        /// Kept within the frames that exist: a bag with two frames set to 2 shows its second.
        /// </summary>
        public int Frame
        {
            get { return currentFrame; }
            set { currentFrame = (int)MathHelper.Clamp(value, 0, frames.Count - 1); }
        }
        #endregion

        public void AddFrame(Rectangle frameRectangle)
        {
            frames.Add(frameRectangle);
        }

        public bool IsCircleColliding(Vector2 otherCenter, float otherRadius)
        {
            return Vector2.Distance(WorldCenter, otherCenter) < (CollisionRadius + otherRadius);
        }

        /// <summary>
        /// Steps to the next frame every frameTime seconds while Animate is on and the sprite is
        /// moving or AnimateWhenStopped, then moves by velocity times the elapsed seconds.
        /// </summary>
        public void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            if (Animate && (AnimateWhenStopped || velocity != Vector2.Zero))
            {
                timeForCurrentFrame += elapsed;
                if (timeForCurrentFrame >= frameTime)
                {
                    currentFrame = (currentFrame + 1) % frames.Count;
                    timeForCurrentFrame = 0.0f;
                }
            }

            worldLocation += velocity * elapsed;
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            spriteBatch.Draw(texture, Camera.Transform(WorldRectangle), frames[currentFrame], Color.White);
        }
    }
}
