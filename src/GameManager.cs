namespace Digger
{
    /// <summary>
    /// Score, lives and level of the game in play, and the three ways a level starts: a new game,
    /// a new life on the same level, and the next wave.
    /// </summary>
    static class GameManager
    {
        public enum scoreType { gem, gold, enemy };

        public static int Score = 0;
        public static int level = 1;
        public static int life = 3;
        public static bool bonus = false;

        /// <summary>
        /// The floor tile (1 to 8) and the layout of TileMap.readLevel (1 to 11) of the level.
        /// Both start at 1, so LoadContent's TileMap.Initialize builds layout 1.
        /// </summary>
        public static int backlevel = 1;
        public static int track = 1;

        /// <summary>
        /// Points from the Scoring help page: emerald 25, gold nugget 500, Troll 250.
        /// </summary>
        public static void addScore(scoreType type)
        {
            switch (type)
            {
                case scoreType.gem:
                    Score += 25;
                    break;
                case scoreType.gold:
                    Score += 500;
                    break;
                case scoreType.enemy:
                    Score += 250;
                    break;
            }
        }

        public static void StartNewGame()
        {
            Score = 0;
            level = 1;
            life = 3;
            track = 1;
            backlevel = 1;
            // A quit game clears this; every new game shows the grave again.
            Game1.ShowDieGameOver = true;
            loadLevel();
        }

        /// <summary>
        /// Tunnels, gems and bags stay as they are; only the Trolls, the fireball and the player
        /// start again.
        /// </summary>
        public static void StartNewLife()
        {
            life--;
            startPlayer();
        }

        /// <summary>
        /// The layouts go round 1 to 11 and the floor tiles 1 to 8, each on its own.
        /// </summary>
        public static void StartNewWave()
        {
            level++;
            track = track % 11 + 1;
            backlevel = backlevel % 8 + 1;
            loadLevel();
        }

        static void loadLevel()
        {
            TileMap.GenerateMap();
            GoalManager.activeCount = 0;
            GoalManager.GenerateGems();
            GoalManager.GenerateBags();
            startPlayer();
        }

        static void startPlayer()
        {
            EnemyManager.Enemies.Clear();
            WeaponManager.Shot = null;
            Player.BaseSprite.WorldLocation = TileMap.StartPlayer();
        }
    }
}
