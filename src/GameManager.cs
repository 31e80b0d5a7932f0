namespace Digger
{
    /// <summary>
    /// Score, lives and level of the game in play, and the three ways a level starts: a new game,
    /// a new life on the same level, and the next wave.
    /// </summary>
    static class GameManager
    {
        public enum scoreType { gem, gold, enemy, cherry };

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
        /// Seconds a bonus lasts, counted down in WeaponManager.bonusTimer.
        /// </summary>
        public static float bonusTime = 15f;
        /// <summary>
        /// Emeralds picked since the last other score, lost life or new level.
        /// </summary>
        static int gemsInRow = 0;
        /// <summary>
        /// Trolls collided with in this bonus.
        /// </summary>
        static int bonusKills = 0;

        /// <summary>
        /// Points from the Scoring help page: emerald 25, and 250 more for eight in a row, gold
        /// nugget 500, Troll 250, or in a bonus 200, 400, 800, ..., cherry 1000. Every 20000
        /// points earn one more life.
        /// </summary>
        public static void addScore(scoreType type)
        {
            int before = Score;
            switch (type)
            {
                case scoreType.gem:
                    Score += 25;
                    gemsInRow++;
                    if (gemsInRow == 8)
                    {
                        Score += 250;
                        gemsInRow = 0;
                    }
                    break;
                case scoreType.gold:
                    Score += 500;
                    break;
                case scoreType.enemy:
                    Score += bonus ? 200 << bonusKills++ : 250;
                    break;
                case scoreType.cherry:
                    Score += 1000;
                    break;
            }
            if (type != scoreType.gem)
            {
                gemsInRow = 0;
            }
            life += Score / 20000 - before / 20000;
        }

        /// <summary>
        /// The pig picked the cherry: Trolls that touch it are destroyed for points until
        /// WeaponManager has counted bonusTimer down.
        /// </summary>
        public static void StartBonus()
        {
            addScore(scoreType.cherry);
            bonus = true;
            bonusKills = 0;
            WeaponManager.bonusTimer = bonusTime;
            SoundManager.PlayStartBonus();
        }

        public static void EndBonus()
        {
            bonus = false;
            WeaponManager.bonusTimer = 0f;
            SoundManager.PlayStopBonus();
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
        /// start again. A cherry not picked goes, and does not come back on this level.
        /// </summary>
        public static void StartNewLife()
        {
            life--;
            if (WeaponManager.Cherry != null)
            {
                WeaponManager.Cherry.Picked();
            }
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
            WeaponManager.Cherry = null;
            EnemyManager.EnemiesOut = 0;
            startPlayer();
        }

        static void startPlayer()
        {
            EndBonus();
            gemsInRow = 0;
            EnemyManager.Enemies.Clear();
            WeaponManager.Shot = null;
            Player.BaseSprite.WorldLocation = TileMap.StartPlayer();
        }
    }
}
