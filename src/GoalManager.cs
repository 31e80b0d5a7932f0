/*
 * Keeps the level's gems and bags in two shared static lists, fills them from the character grid
 * in TileMap.lines, and runs their collisions, falls, updates and drawing each frame. Initialize
 * stores the texture sheet and frame rectangles that AddGem and AddBag build sprites from, so it
 * comes before level generation. Update first lets the player pick up gems and then, bag by bag,
 * runs controlBagUpdate (fall check, player contact, enemy contact, gems under the bag) before the
 * bag's own update. Player movement code can call CheckBagMove or CheckBagHit with a prospective
 * centre to push, drop or collect a bag. activeCount tracks how many gems are still live.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Digger
{
    static class GoalManager
    {
        /// <summary>
        /// Gems stay in this list after pickup; only GenerateGems clears it, so every loop tests
        /// Active to skip collected ones.
        /// </summary>
        public static List<Gem> Gems = new List<Gem>();
        /// <summary>
        /// Pushing a bag in CheckBagMove picks the old bag and adds a new one, so this list can
        /// hold several inactive entries per level.
        /// </summary>
        public static List<Bag> Bags = new List<Bag>(); 

        public static Texture2D texture;
        static Rectangle gemFrame;
        static Rectangle bagFrame;
        /// <summary>
        /// Added as the second frame of every bag sprite in AddBag; like the other fixed rectangles
        /// it is a 32x32 cell on the sheet row at y=352.
        /// </summary>
        static Rectangle bagGold;
        /// <summary>
        /// Used both as the starting frame and as an added frame for each gem sprite.
        /// </summary>
        static Rectangle initialActiveFrame;
        static Rectangle initialBagFrame;
        static int activeFrameCount;
        static int bagFrameCount;
        static System.Random rand = new System.Random();
        /// <summary>
        /// Raised by one in AddGem and lowered by one whenever a gem is picked, whether by the
        /// player or by a bag.
        /// </summary>
        public static int activeCount = 0;

        #region Properties
        public static int ActiveGems
        {
            get { return activeCount; }
            
        }
        #endregion

        /// <summary>
        /// Only the texture and the two starting frames feed sprite creation; the frame counts are
        /// stored, and the three fixed rectangles are set to 32x32 cells whatever arguments are
        /// given.
        /// </summary>
        public static void Initialize(Texture2D textureSheet,
                                      Rectangle initialGem,
                                      Rectangle initialBagRectangle,
                                      int activeFrames,
                                      int disabledFrames)
        {
            texture = textureSheet;
            initialActiveFrame = initialGem;
            initialBagFrame = initialBagRectangle;
            activeFrameCount = activeFrames;
            bagFrameCount = disabledFrames;
            gemFrame = new Rectangle(224, 352, 32, 32);
            bagFrame = new Rectangle(0, 352, 32, 32);
            bagGold = new Rectangle(192, 352, 32, 32);
        }

        /// <summary>
        /// Linear search that ignores Active, so a square whose gem was already collected still
        /// counts as occupied and AddGem will not place another gem there.
        /// </summary>
        public static Gem GemInSquare(Vector2 mapLocation)
        {
            foreach (Gem gem in Gems)
            {
                if (gem.MapLocation == mapLocation)
                    return gem;
            }
            return null;
        }

        /// <summary>
        /// The player's world centre and collision radius form the test circle; each active gem
        /// touching it is picked, decrements activeCount and adds gem score.
        /// </summary>
        public static void DetectGemHit()
        {
            foreach (Gem gem in Gems)
            {
                if (gem.Active)
                {
                    if (gem.IsCircleColliding(Player.BaseSprite.WorldCenter, Player.BaseSprite.CollisionRadius))
                    {
                        gem.Picked();
                        activeCount--;
                        GameManager.addScore(GameManager.scoreType.gem);
                    }
                }
            }
        }

        /// <summary>
        /// A bag covering a gem consumes it the same way as the player does, but no score is
        /// awarded.
        /// </summary>
        public static void DetectBagHitWithGem(Bag bag)
        {
            foreach (Gem gem in Gems)
            {
                if (gem.Active)
                {
                    if (gem.IsCircleColliding(bag.activeBag.WorldCenter, bag.activeBag.CollisionRadius))
                    {
                        gem.Picked();
                        activeCount--;
                    }
                }
            }
        }
        
        /// <summary>
        /// Takes map (tile) coordinates, not world pixels; nothing is added when the square already
        /// has a gem or is a wall tile.
        /// </summary>
        public static void AddGem(int startX, int startY)
        {
            Vector2 mapLocation = new Vector2(startX, startY);
            // Make sure no gem already exists in this square...
            if (GemInSquare(mapLocation) != null || TileMap.IsWallTile(mapLocation))
            {        
            }
            else
            {
                // The sprite is placed at the top-left pixel of the tile's world rectangle.
                Rectangle squareRectangle = TileMap.SquareWorldRectangle(startX, startY);

                Sprite activeSprite = new Sprite(new Vector2(squareRectangle.X, squareRectangle.Y),
                                                  texture,
                                                  initialActiveFrame,
                                                  Vector2.Zero);
                
                activeSprite.AddFrame(initialActiveFrame);
                // With animation off the gem keeps showing its starting frame.
                activeSprite.Animate = false;
                // Radius used by every circle test against this gem, including player pickup and
                // bags.
                activeSprite.CollisionRadius = 14;
                // The map coordinates are stored separately from the sprite's world position, and
                // GemInSquare matches on them.
                Gem gem = new Gem(activeSprite, new Vector2(startX, startY));

                Gems.Add(gem);
                activeCount++;
            }
        }
        
        /// <summary>
        /// Returns the first active bag whose map square matches, or null when none does.
        /// </summary>
        public static Bag BagInSquare(Vector2 mapLocation)
        {
            // Unlike GemInSquare, inactive bags are skipped here, so a collected or removed bag no
            // longer blocks its square.
            foreach (Bag bag in Bags)
            {
                if (bag.Active && bag.MapLocation == mapLocation)
                    return bag;
            }
            return null;
        }

        /// <summary>
        /// Per-frame handling for one bag; inactive bags are left untouched.
        /// </summary>
        public static void controlBagUpdate(Bag bag)
        {
            if (bag.Active)
            {
                int x;
                if (!bag.Falling && !bag.Gold)
                {
                    // The cast applies to the world X before the integer division, so a world X of
                    // 70 with a tile width of 32 gives column 2.
                    x = (int)bag.activeBag.WorldLocation.X / TileMap.TileWidth;
                    int y = (int)bag.activeBag.WorldLocation.Y / TileMap.TileHeight;
                    // Only resting, non-gold bags are tested, so a bag already falling or turned
                    // to gold is not dropped again here.
                    if (checkBagFall(bag, x, y))
                    {
                        bag.Fall();
                    }
                }

                // Touching a gold bag collects it for gold score; touching any other active bag,
                // resting or falling, costs the player a life.
                if (bag.IsCircleColliding(Player.BaseSprite.WorldCenter, Player.BaseSprite.CollisionRadius))
                {
                    if (bag.Gold)
                    {
                        bag.Picked();
                        GameManager.addScore(GameManager.scoreType.gold);
                    }
                    else
                    {
                        SoundManager.PlayStopBagFall();
                       
                        // Bonus music is stopped only when bonus mode is on.
                        if (GameManager.bonus) SoundManager.PlayStopBonus();
                        // On the last life the game goes straight to GameOver without the lose
                        // sound; otherwise the lose sound plays and the state becomes LifeGone.
                        if (GameManager.life == 1)
                        {
                            Game1.gameState = Game1.GameStates.GameOver;
                        }
                        else
                        {
                            SoundManager.PlayLose();
                            Game1.gameState = Game1.GameStates.LifeGone;
                        }
                    }
                }

                // Enemies are only flagged as Destroyed here, not removed from the list.
                for (x = EnemyManager.Enemies.Count - 1; x >= 0; x--)
                {
                    if (bag.IsCircleColliding(EnemyManager.Enemies[x].EnemyBase.WorldCenter, EnemyManager.Enemies[x].EnemyBase.CollisionRadius))
                    {
                        // An enemy touching a gold bag takes it without any score; a resting
                        // non-gold bag does nothing to the enemy, only a falling one flags it.
                        if (bag.Gold)
                        {
                            bag.Picked();
                        }
                        else
                        {                           
                            if (bag.Falling)
                            {
                                EnemyManager.Enemies[x].Destroyed = true;
                            }
                        }
                    }
                }

                // Any active gem under this bag is consumed as well.
                DetectBagHitWithGem(bag);
            }
        }

        /// <summary>
        /// Applies the same player-contact rules as controlBagUpdate, but to every active bag at
        /// once; Update does not call it.
        /// </summary>
        public static void DetectBagHit()
        {
            foreach (Bag bag in Bags)
            {
                if (bag.Active)
                {
                    if (bag.IsCircleColliding(Player.BaseSprite.WorldCenter, Player.BaseSprite.CollisionRadius))
                    {
                        if (bag.Gold)
                        {
                            bag.Picked();
                            GameManager.addScore(GameManager.scoreType.gold);
                        }
                        else
                        {
                            SoundManager.PlayStopBagFall();
                           
                            if (GameManager.bonus) SoundManager.PlayStopBonus();
                            if (GameManager.life == 1)
                            {
                                Game1.gameState = Game1.GameStates.GameOver;
                            }
                            else
                            {
                                SoundManager.PlayLose();
                                Game1.gameState = Game1.GameStates.LifeGone;
                            }
                            
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Applies the same enemy-contact rules as controlBagUpdate to every active bag.
        /// </summary>
        public static void DetectEnemyHit()
        {
            foreach (Bag bag in Bags)
            {
                if (bag.Active)
                {
                    for (int i = EnemyManager.Enemies.Count - 1; i >= 0; i--)
                    {
                        if (bag.IsCircleColliding(EnemyManager.Enemies[i].EnemyBase.WorldCenter, EnemyManager.Enemies[i].EnemyBase.CollisionRadius))
                        {
                            if (bag.Gold)
                            {
                                bag.Picked();
                            }
                            else
                            {                           
                                if (bag.Falling)
                                {
                                    EnemyManager.Enemies[i].Destroyed = true;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Tests a prospective player centre against all active bags and returns true at the first
        /// overlap, after collecting a gold bag and possibly dropping the bag.
        /// </summary>
        public static bool CheckBagHit(Vector2 newWorldCenter)
        {
            foreach (Bag bag in Bags)
            {
                if (bag.Active)
                {
                    if (bag.IsCircleColliding(newWorldCenter, Player.BaseSprite.CollisionRadius))
                    {
                        if (bag.Gold)
                        {
                            bag.Picked();
                            GameManager.addScore(GameManager.scoreType.gold);
                        }
                        // The fall check uses the square under the player's new centre, not the
                        // bag's own square: a centre at (100, 50) with 32-pixel tiles gives square
                        // (3, 1), and if (3, 2) is dug the bag snaps to square (3, 1) and falls.
                        int x = (int)newWorldCenter.X / TileMap.TileWidth;
                        int y = (int)newWorldCenter.Y / TileMap.TileHeight;
                        if (checkBagFall(bag, x, y))
                        {
                            bag.Fall();
                            Rectangle squareRectangle = TileMap.SquareWorldRectangle(x, y);
                            bag.activeBag.WorldLocation = new Vector2(squareRectangle.X, squareRectangle.Y);
                        }
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true when the player's move should be stopped by a bag and false when the move
        /// can go ahead, including when no bag is touched.
        /// </summary>
        public static bool CheckBagMove(Vector2 newWorldCenter)
        {
            // Run through all bags,
            // Only worry about active bags
            foreach (Bag bag in Bags)
            {
                if (bag.Active)
                {
                    // If the circle overlaps the bag...
                    if (bag.IsCircleColliding(newWorldCenter, Player.BaseSprite.CollisionRadius))
                    {                 
                        // A gold bag is collected and never blocks the move.
                        if (bag.Gold)
                        {
                            bag.Picked(); 
                            GameManager.addScore(GameManager.scoreType.gold);
                            return false;   
                        }

                        // Start from the square under the player's new centre; the bag is pushed
                        // one column further in the facing direction.
                        int x = (int)newWorldCenter.X / TileMap.TileWidth;
                        int y = (int)newWorldCenter.Y / TileMap.TileHeight;

                        // Move Bag to new location
                        if (Game1.direction == Game1.FaceDirection.Left)
                        {
                            // Any facing other than Left pushes to the right, including up or
                            // down.
                            x = x - 1;
                        }
                        else
                        {
                            x = x + 1;
                        }

                        Vector2 mapLocation = new Vector2(x, y);                   
                        // The push is refused when another active bag or a wall occupies the
                        // target square, so the player is blocked.
                        if (BagInSquare(mapLocation) != null || TileMap.IsWallTile(mapLocation))
                        {
                            return true;
                        }

                        // Falling code -- move bag a world square
                        if (checkBagFall(bag, x, y))
                        {
                            Rectangle squareRectangle = TileMap.SquareWorldRectangle(x, y);
                            bag.activeBag.WorldLocation = new Vector2(squareRectangle.X, squareRectangle.Y);
                            bag.Fall();
                            return false;
                        }
                        else
                        {                                      
                            // Remove the bag
                            bag.Picked();
                            
                            // Add a new one
                            AddBag(x, y, false);
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Runs the same fall check as controlBagUpdate over every bag, starting falls for resting
        /// non-gold bags that now sit above a dug square.
        /// </summary>
        public static void DetectBagFall() // Background function
        {
            foreach (Bag bag in Bags)
            {
                if (bag.Active)
                {
                    if (!bag.Falling && !bag.Gold)
                    {
                        int x = (int)bag.activeBag.WorldLocation.X / TileMap.TileWidth;
                        int y = (int)bag.activeBag.WorldLocation.Y / TileMap.TileHeight;
                        if (checkBagFall(bag, x, y))
                        {
                            bag.Fall();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Looks only one row down: for a bag at (4, 2) it checks (4, 3), and reports a fall only
        /// when that square is not a wall and is a dig tile.
        /// </summary>
        public static bool checkBagFall(Bag bag, int x, int y)
        {
            y += 1;
            Vector2 MapLocation = new Vector2(x, y);
            if (!TileMap.IsWallTile(MapLocation) && (TileMap.IsDigTile(MapLocation)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Takes map coordinates; nothing is added when an active bag already sits in the square or
        /// the square is a wall.
        /// </summary>
        public static void AddBag(int startX, int startY, bool Falling)
        {
            Vector2 mapLocation = new Vector2(startX, startY);

            // Make sure no bag already exists in this square...
            if (BagInSquare(mapLocation) != null || TileMap.IsWallTile(mapLocation))
            {
            }
            else
            {
                Rectangle squareRectangle = TileMap.SquareWorldRectangle(startX, startY);

                // Each bag sprite starts on the initial bag frame and carries bagGold as its
                // second frame, with animation turned off.
                Sprite activeSprite = new Sprite(new Vector2(squareRectangle.X, squareRectangle.Y), texture, initialBagFrame, Vector2.Zero);
                activeSprite.AddFrame(bagGold);
                activeSprite.Animate = false;
                // Same radius as gems, used by every circle test involving this bag.
                activeSprite.CollisionRadius = 14;
                Bag bag = new Bag(activeSprite, new Vector2(startX, startY));

                Bags.Add(bag);
            }
        }

        /// <summary>
        /// Returns true when an active bag or an active gem sits exactly at map square (X, Y); bags
        /// are checked first.
        /// </summary>
        public static bool checkBagAndGem(int X, int Y)
        {
            foreach (Bag bag in Bags)
            {
                if (bag.Active)
                {
                    if (bag.MapLocation.X == X && bag.MapLocation.Y == Y)
                        return true;
                }
            }
            foreach (Gem gem in Gems)
            {
                if (gem.Active)
                {
                    if (gem.MapLocation.X == X && gem.MapLocation.Y == Y)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rebuilds the gem list from the level text; only 'C' cells produce gems, through AddGem
        /// and its wall and duplicate checks.
        /// </summary>
        public static void GenerateGems()
        {
            Gems.Clear();
            List<string> lines = TileMap.lines;
            
            // TileMap.lines must hold at least gMapHeight rows of at least gMapWidth characters
            // each, or the indexing below throws.
            for (int y = 0; y < Game1.gMapHeight; y++)
            {
                for (int x = 0; x < Game1.gMapWidth; x++)
                {
                    char currentChar = lines[y][x];
                    string value = currentChar.ToString();

                    int levelValue = 0;
                    switch (value)
                    {
                        case ("B"):
                            levelValue = 13;
                            break;
                        case ("C"):
                            levelValue = 14;
                            AddGem(x, y);
                            break;
                        case ("H"):
                            levelValue = 15;
                            break;
                        case ("V"):
                            levelValue = 16;
                            break;
                        case ("S"):
                            levelValue = 17;
                            break;
                        case ("W"):
                            levelValue = 9;
                            break;
                        default:
                            // Any character not listed falls here.
                            levelValue = GameManager.backlevel -1;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the bag list from the level text; only 'B' cells create bags, and AddBag still
        /// refuses wall squares.
        /// </summary>
        public static void GenerateBags()
        {
            Bags.Clear();
            List<string> lines = TileMap.lines;
            
            for (int y = 0; y < Game1.gMapHeight; y++)
            {
                for (int x = 0; x < Game1.gMapWidth; x++)
                {
                    char currentChar = lines[y][x];
                    string value = currentChar.ToString();



                    switch (value)
                    {
                        case ("B"):
                            AddBag(x, y, false);
                            break;
                        case ("C"):
                            break;
                        case ("H"):
                            break;
                        case ("V"):
                            break;
                        case ("S"):
                            break;
                        case ("W"):
                            break;
                    }

                }
            }
        }

        /// <summary>
        /// Gem pickup is resolved before the gems update; each bag's collisions and fall check run
        /// just before that bag's own update.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            DetectGemHit();
            foreach (Gem gem in Gems)
            {
                gem.Update(gameTime);
            }
            foreach (Bag bag in Bags)
            {
                controlBagUpdate(bag);
                bag.Update(gameTime);
            }
        }

        /// <summary>
        /// Bags are drawn after gems, so where they overlap in an in-order sprite batch the bag
        /// appears on top.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch)
        {
            foreach (Gem gem in Gems)
            {
                gem.Draw(spriteBatch);
            }
            foreach (Bag bag in Bags)
            {
                bag.Draw(spriteBatch);
            }
        }
    }
}
