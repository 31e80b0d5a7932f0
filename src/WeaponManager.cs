using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Digger
{
    /// <summary>
    /// The pig's fireball and its cherry bonus. One fireball flies at a time, along the tunnels;
    /// it ends on a square that is no tunnel, at the world's edge or on a Troll, and the next one
    /// is ready only shotRegenerateTime seconds later. Once all the Trolls of a level have come
    /// out, a cherry appears; picking it starts a bonus that bonusTimer counts down.
    /// </summary>
    static class WeaponManager
    {
        public static Texture2D Texture;
        /// <summary>
        /// The fireball in flight, or null.
        /// </summary>
        public static Sprite Shot;
        public static float WeaponSpeed = 250f;
        public static float bonusTimer = 0f;
        /// <summary>
        /// The level's one cherry once it has appeared, picked or not; null before.
        /// </summary>
        public static Gem Cherry;

        static Rectangle shotFrame = new Rectangle(0, 288, 32, 32);
        static Rectangle cherryFrame = new Rectangle(96, 352, 32, 32);
        static float shotRegenerateTime = 3f;
        static float shotTimer = 0f;

        public static bool CanFireWeapon
        {
            get { return Shot == null && shotTimer <= 0; }
        }

        public static void FireWeapon(Vector2 location, Vector2 velocity)
        {
            Shot = new Sprite(location, Texture, shotFrame, velocity);
            Shot.CollisionRadius = 8;
            SoundManager.PlayPlayerShot();
        }

        static void endShot()
        {
            Shot = null;
            shotTimer = shotRegenerateTime;
        }

        public static void Update(GameTime gameTime)
        {
            shotTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
            if (GameManager.bonus)
            {
                bonusTimer -= (float)gameTime.ElapsedGameTime.TotalSeconds;
                if (bonusTimer <= 0)
                {
                    GameManager.EndBonus();
                }
            }

            if (Cherry == null && EnemyManager.EnemiesOut >= EnemyManager.MaxActiveEnemies)
            {
                Vector2 square = TileMap.StartBonus();
                Rectangle squareRectangle = TileMap.SquareWorldRectangle(square);
                Sprite cherrySprite = new Sprite(new Vector2(squareRectangle.X, squareRectangle.Y), Texture, cherryFrame, Vector2.Zero);
                cherrySprite.CollisionRadius = 14;
                Cherry = new Gem(cherrySprite, square);
            }
            if (Cherry != null && Cherry.IsCircleColliding(Player.BaseSprite.WorldCenter, Player.BaseSprite.CollisionRadius))
            {
                Cherry.Picked();
                GameManager.StartBonus();
            }

            if (Shot == null)
            {
                return;
            }

            Shot.Update(gameTime);
            Vector2 center = Shot.WorldCenter;
            if (!Camera.WorldRectangle.Contains(center) || !TileMap.IsDigTile(TileMap.GetSquareAtPixel(center)))
            {
                endShot();
                return;
            }

            foreach (Enemy enemy in EnemyManager.Enemies)
            {
                if (!enemy.Destroyed && enemy.EnemyBase.IsCircleColliding(center, Shot.CollisionRadius))
                {
                    enemy.Destroyed = true;
                    // In a bonus only a collision scores.
                    if (!GameManager.bonus)
                    {
                        GameManager.addScore(GameManager.scoreType.enemy);
                    }
                    endShot();
                    return;
                }
            }
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            if (Cherry != null)
            {
                Cherry.Draw(spriteBatch);
            }
            if (Shot != null)
            {
                Shot.Draw(spriteBatch);
            }
        }
    }
}
