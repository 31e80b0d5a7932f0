/*
 * Keeps two lists of short-lived effects that EnemyManager fills through AddExplosion when it
 * removes a destroyed Troll. Initialize must run first, since AddExplosion and Draw read the
 * texture and frames it stores. Update advances both lists by the elapsed seconds and drops what
 * has finished, and Draw paints the rest through Camera, so all positions here are world pixels.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Digger
{
    /// <summary>
    /// Explosions where Trolls are destroyed: the explosion frames play once, and a few particles
    /// fly out and fade.
    /// </summary>
    static class EffectsManager
    {
        class Particle
        {
            public Vector2 Location;
            public Vector2 Velocity;
            /// <summary>
            /// Seconds since the particle was made; it is dropped on reaching particleLife, and its
            /// brightness falls with it.
            /// </summary>
            public float Age = 0f;
        }

        static Texture2D texture;
        static Rectangle particleFrame;
        static Rectangle explosionFrame;
        static int explosionFrameCount;

        static List<Sprite> explosions = new List<Sprite>();
        static List<Particle> particles = new List<Particle>();
        static Random rand = new Random();

        static int particlesPerExplosion = 12;
        static float particleSpeed = 60f;
        static float particleLife = 0.6f;

        public static void Initialize(Texture2D texture, Rectangle particleFrame,
                                      Rectangle explosionFrame, int explosionFrameCount)
        {
            EffectsManager.texture = texture;
            EffectsManager.particleFrame = particleFrame;
            EffectsManager.explosionFrame = explosionFrame;
            EffectsManager.explosionFrameCount = explosionFrameCount;
        }

        /// <summary>
        /// Explosion frames sit in one row, each to the right of the one before.
        /// </summary>
        public static void AddExplosion(Vector2 center)
        {
            // Shifting by half the frame puts the frame's middle on center: a 64 by 64 frame
            // centred on (100, 100) starts at (68, 68).
            Sprite explosion = new Sprite(
                center - new Vector2(explosionFrame.Width / 2, explosionFrame.Height / 2),
                texture, explosionFrame, Vector2.Zero);
            for (int i = 1; i < explosionFrameCount; i++)
            {
                explosion.AddFrame(new Rectangle(explosionFrame.X + explosionFrame.Width * i,
                    explosionFrame.Y, explosionFrame.Width, explosionFrame.Height));
            }
            // The sprite has zero velocity, and Sprite.Update steps the frames of a still sprite
            // only with this set, so without it the frame would never wrap and the explosion would
            // stay.
            explosion.AnimateWhenStopped = true;
            explosions.Add(explosion);

            for (int i = 0; i < particlesPerExplosion; i++)
            {
                float angle = (float)(rand.NextDouble() * MathHelper.TwoPi);
                Particle particle = new Particle();
                particle.Location = center;
                // The speed runs from half to one and a half times particleSpeed, 30 to 90 pixels
                // a second, so in 0.6 seconds a particle travels 18 to 54 pixels.
                particle.Velocity = new Vector2((float)Math.Cos(angle), (float)Math.Sin(angle)) *
                    particleSpeed * (0.5f + (float)rand.NextDouble());
                particles.Add(particle);
            }
        }

        /// <summary>
        /// An explosion is done once its frame wraps back to the first.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            float elapsed = (float)gameTime.ElapsedGameTime.TotalSeconds;

            // Walking backwards lets RemoveAt drop an item without shifting any not yet visited.
            for (int x = explosions.Count - 1; x >= 0; x--)
            {
                int frame = explosions[x].Frame;
                explosions[x].Update(gameTime);
                // With frameTime 0.1, a five-frame explosion goes 0, 1, 2, 3, 4 and back to 0
                // after about half a second; that drop below the frame read before Update is the
                // wrap, and the explosion goes before its first frame shows again.
                if (explosions[x].Frame < frame)
                {
                    explosions.RemoveAt(x);
                }
            }

            for (int x = particles.Count - 1; x >= 0; x--)
            {
                particles[x].Age += elapsed;
                particles[x].Location += particles[x].Velocity * elapsed;
                if (particles[x].Age >= particleLife)
                {
                    particles.RemoveAt(x);
                }
            }
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            foreach (Sprite explosion in explosions)
            {
                explosion.Draw(spriteBatch);
            }
            foreach (Particle particle in particles)
            {
                Rectangle worldRectangle = new Rectangle((int)particle.Location.X, (int)particle.Location.Y,
                    particleFrame.Width, particleFrame.Height);
                // The colour scales from full white at Age 0 to nothing at particleLife, so at Age
                // 0.3 the particle is drawn at half strength.
                spriteBatch.Draw(texture, Camera.Transform(worldRectangle), particleFrame,
                    Color.White * (1f - particle.Age / particleLife));
            }
        }
    }
}
