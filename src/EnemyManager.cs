using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Digger
{
    /// <summary>
    /// Owns the Trolls of the level. Others only mark a Troll Destroyed; Update takes it out of
    /// the list with an explosion.
    /// </summary>
    static class EnemyManager
    {
        public static List<Enemy> Enemies = new List<Enemy>();
        /// <summary>
        /// Trolls that have come out on this level; the cherry waits for all of them.
        /// </summary>
        public static int EnemiesOut = 0;

        static Texture2D texture;
        static Rectangle initialFrame;

        /// <summary>
        /// Three Trolls on level 1, one more each level, at most eight.
        /// </summary>
        public static int MaxActiveEnemies
        {
            get { return Math.Min(GameManager.level + 2, 8); }
        }

        public static void Initialize(Texture2D texture, Rectangle initialFrame)
        {
            EnemyManager.texture = texture;
            EnemyManager.initialFrame = initialFrame;
        }

        /// <summary>
        /// The Troll starts on the square and targets it, so it picks its first step at once.
        /// </summary>
        public static void AddEnemy(Vector2 square)
        {
            Rectangle squareRectangle = TileMap.SquareWorldRectangle(square);
            Enemy enemy = new Enemy(new Vector2(squareRectangle.X, squareRectangle.Y), texture, initialFrame);
            enemy.currentTargetSquare = square;
            Enemies.Add(enemy);
            EnemiesOut++;
        }

        public static void Update(GameTime gameTime)
        {
            for (int x = Enemies.Count - 1; x >= 0; x--)
            {
                Enemies[x].Update(gameTime);
                if (Enemies[x].Destroyed)
                {
                    EffectsManager.AddExplosion(Enemies[x].EnemyBase.WorldCenter);
                    Enemies.RemoveAt(x);
                }
            }
        }

        public static void Draw(SpriteBatch spriteBatch)
        {
            foreach (Enemy enemy in Enemies)
            {
                enemy.Draw(spriteBatch);
            }
        }
    }
}
