/*
 * Represents a collectible gem drawn by a sprite at a map location; once picked, it stops
 * reporting collisions and is no longer updated or drawn.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Digger
{
    class Gem
    {
        private Sprite activeGem;
        public Vector2 MapLocation;
        public bool Active = true;
        public float LastSpawnCounter = 0.0f;
        public float minSpawnTime = 2.0f;

        public Gem(Sprite gem, Vector2 mapLocation)
        {
            MapLocation = mapLocation;
            activeGem = gem;
        }

        /// <summary>
        /// An inactive gem never collides, so a gem already picked cannot be collected again;
        /// otherwise the circle test is delegated to the sprite.
        /// </summary>
        public bool IsCircleColliding(Vector2 otherCenter, float radius)
        {
            if (!Active)
            {
                return false;
            }
            return activeGem.IsCircleColliding(otherCenter, radius);
        }

        /// <summary>
        /// Nothing in this class sets Active back to true.
        /// </summary>
        public void Picked()
        {
            Active = false;
        }

        public void Update(GameTime gameTime)
        {
            // to be used to animate the gem sprite.
            if (Active == true)
            {
                activeGem.Update(gameTime);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (Active == true)
            {
                activeGem.Draw(spriteBatch);
            }
        }
    }
}
