/*
 * Models one bag on the tile map as a sprite plus state flags. Fall starts a drop and notes
 * whether the drop is long enough for gold. While Falling is set, each Update calls
 * checkTileObstacles, which either keeps a downward velocity or, on a wall or floor tile below,
 * calls GoldBag and then stopFall. Picked switches the bag off, after which collision, update and
 * drawing all skip it.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
#endregion


namespace Digger
{
    class Bag
    {
        public Sprite activeBag;
        /// <summary>
        /// Shared by every bag; multiplied by (0, 1) in checkTileObstacles, so a falling bag gets
        /// velocity (0, 80).
        /// </summary>
        public static Vector2 fallSpeed = new Vector2(0.0f, 80.0f);
        public Boolean Active = true;
        public Boolean Falling = false;
        public Boolean Gold = false;
        /// <summary>
        /// Set by Fall when the tile two rows below is a dug tile, and read by GoldBag on landing;
        /// nothing here clears it.
        /// </summary>
        public Boolean enoughForGold = false;

        public Vector2 MapLocation;


        public Bag(Sprite bag, Vector2 mapLocation)
        {
            this.MapLocation = mapLocation;
            this.activeBag = bag;
        }

        public Boolean IsCircleColliding(Vector2 otherCenter, float radius)
        {
            if (!this.Active)
            {
                return false;
            }

            return this.activeBag.IsCircleColliding(otherCenter, radius);
        }
        
        public void Picked()
        {
            this.Active = false;

        }

        public void Fall()
        {
            SoundManager.PlayBagFall();
            this.Falling = true;
            // Map coordinates use float division and are not rounded: a world Y of 96 with a tile
            // height of 48 gives row 2, so the tile checked is row 4.
            this.MapLocation.X = this.activeBag.WorldLocation.X / TileMap.TileWidth;
            this.MapLocation.Y = this.activeBag.WorldLocation.Y / TileMap.TileHeight;
            Vector2 tileNextDown = new Vector2(MapLocation.X, MapLocation.Y + 2);
            if (TileMap.IsDigTile(tileNextDown))
            {
                this.enoughForGold = true;
            }


        }
        public void stopFall()
        {
            this.Falling = false;
            SoundManager.PlayStopBagFall();
        }

        public void GoldBag()
        {
            if (this.enoughForGold)
            {
                this.Gold = true;
                this.activeBag.Frame = 2;
            }
            // Velocity is zeroed whether or not the bag turns gold, so a landed bag stops moving.
            this.activeBag.Velocity = Vector2.Zero;
        }
        
        public void checkTileObstacles(float elapsedTime)
        {
            // Recomputed on each call from the sprite's current position, so the check below
            // follows the bag down.
            this.MapLocation.X = this.activeBag.WorldLocation.X / TileMap.TileWidth;
            this.MapLocation.Y = this.activeBag.WorldLocation.Y / TileMap.TileHeight;
            Vector2 tileNextDown = new Vector2(MapLocation.X, MapLocation.Y + 1);

            if (TileMap.IsWallTile(tileNextDown) || TileMap.IsFloorTile(tileNextDown))
            {
                this.GoldBag();
                this.stopFall();
                
            }
            else
            {
                Vector2 movement = new Vector2(0.0f, 1.0f);
                this.activeBag.Velocity = movement * fallSpeed;
            }

        }

        public void Update(GameTime gameTime)
        {
            if (this.Active)
            {
                if (this.Falling)
                {
                    float elapsedTime = (float)gameTime.ElapsedGameTime.TotalSeconds;
                    checkTileObstacles(elapsedTime);
                }
                
                this.activeBag.Update(gameTime);
            }
        }

        public void Draw(SpriteBatch spriteBatch)
        {
            if (this.Active)
            {
                this.activeBag.Draw(spriteBatch);
            }
        }
    }
}
