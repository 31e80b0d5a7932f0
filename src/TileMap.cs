/*
 * Holds one level's tile grid as a static 2D array of tile ids. It fills that grid from hard-coded
 * text layouts, answers lookups by square or by pixel, picks start positions and draws the visible
 * part. Initialize sets the map size and texture, builds the table from tile id to source
 * rectangle, then calls GenerateMap. GenerateMap fills a background tile with a wall border and
 * calls LoadTiles, which has readLevel fill the shared lines list and then overwrites squares from
 * its letters. All members share the static mapSquares, tiles, texture and lines state, so
 * Initialize must run before any lookup, start search or Draw.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Digger
{
    /// <summary>
    /// Every member is static, so there is one map per process; calling Initialize again rebuilds
    /// the tile table and regenerates the grid in place.
    /// </summary>
    static class TileMap
    {
        #region Properties
        /// <summary>
        /// Zero until Initialize copies the size from Game1; while zero, every bounds check fails,
        /// so GetTileAtSquare returns -1 and SetTileAtSquare ignores every write.
        /// </summary>
        public static int MapWidth = 0;
        public static int MapHeight = 0;
        
        /// <summary>
        /// Size in unscaled world pixels of one square and of one source cell in the tile texture;
        /// the pixel and square conversions divide or multiply by these.
        /// </summary>
        public const int TileWidth = 32;
        public const int TileHeight = 32;

        /// <summary>
        /// Inclusive range of ids that IsFloorTile accepts; GenerateMap's background id falls in it
        /// when GameManager.backlevel is between 1 and 8.
        /// </summary>
        public const int FloorTileStart = 0;
        public const int FloorTileEnd = 7;

        /// <summary>
        /// Inclusive range of ids that IsWallTile accepts; GenerateMap's border and the 'W' letter
        /// both store id 9, the low end.
        /// </summary>
        public const int WallTileStart = 9;
        public const int WallTileEnd = 12;

        /// <summary>
        /// Sheet that Draw cuts tiles from; it stays null until Initialize runs.
        /// </summary>
        private static Texture2D texture;

        /// <summary>
        /// Source rectangles indexed by tile id: the value stored in a square is the list position
        /// Draw uses, so every stored id must be between 0 and Count - 1.
        /// </summary>
        private static List<Rectangle> tiles = new List<Rectangle>();
        /// <summary>
        /// Grid of tile ids indexed [x, y]; its size is fixed from Game1 when the class is first
        /// used, and MapWidth and MapHeight must not exceed it.
        /// </summary>
        private static int[,] mapSquares = new int[Game1.gMapWidth, Game1.gMapHeight];

        static Random rand = new Random();

        /// <summary>
        /// Rows of the current level layout, one string per map row from the top; readLevel fills
        /// it and LoadTiles reads it character by character.
        /// </summary>
        public static List<string> lines;

        #endregion

        #region Initialization

        /// <summary>
        /// Call this before any other member. The order inside matters, because GenerateMap reads
        /// MapWidth and MapHeight, and Draw later indexes tiles with the ids that GenerateMap
        /// writes.
        /// </summary>
        public static void Initialize(Texture2D tileTexture)
        {
            MapWidth = Game1.gMapWidth;
            MapHeight = Game1.gMapHeight;

            texture = tileTexture;

            // Keeps the list at one entry per id when Initialize runs again, instead of growing by
            // another 18 entries each time.
            tiles.Clear();

            // Wall Tiles 0
            tiles.Add(new Rectangle(0 * TileWidth, 0, TileWidth, TileHeight));
            tiles.Add(new Rectangle(1 * TileWidth, 0, TileWidth, TileHeight));
            tiles.Add(new Rectangle(2 * TileWidth, 0, TileWidth, TileHeight));
            tiles.Add(new Rectangle(3 * TileWidth, 0, TileWidth, TileHeight));
            // Wall Tiles 4
            tiles.Add(new Rectangle(4 * TileWidth, 0, TileWidth, TileHeight));
            tiles.Add(new Rectangle(5 * TileWidth, 0, TileWidth, TileHeight));
            tiles.Add(new Rectangle(6 * TileWidth, 0, TileWidth, TileHeight));
            tiles.Add(new Rectangle(7 * TileWidth, 0, TileWidth, TileHeight));
            // Gem 8
            tiles.Add(new Rectangle(0 * TileWidth, 384, TileWidth, TileHeight));//384

            // Wall Tiles 9
            tiles.Add(new Rectangle(0 * TileWidth, 32, TileWidth, TileHeight));
            tiles.Add(new Rectangle(1 * TileWidth, 32, TileWidth, TileHeight));
            tiles.Add(new Rectangle(2 * TileWidth, 32, TileWidth, TileHeight));
            tiles.Add(new Rectangle(3 * TileWidth, 32, TileWidth, TileHeight));

            //Special Tiles 13
            tiles.Add(new Rectangle(0 * TileWidth, 352, TileWidth, TileHeight));
            tiles.Add(new Rectangle(2 * TileWidth, 352, TileWidth, TileHeight));
            // Ids 15, 16 and 17 reuse the source rectangle of id 8 (x 0, y 384), so squares loaded
            // from 'H', 'V' and 'S' draw exactly like id 8.
            tiles.Add(new Rectangle(0 * TileWidth, 384, TileWidth, TileHeight));
            tiles.Add(new Rectangle(0 * TileWidth, 384, TileWidth, TileHeight));
            tiles.Add(new Rectangle(0 * TileWidth, 384, TileWidth, TileHeight));

            // make every square be a blank tile to start
            for (int x = 0; x < MapWidth; x++)
            {
                for (int y = 0; y < MapHeight; y++)
                {
                    // Resets the grid to id 0; GenerateMap overwrites every square inside MapWidth
                    // by MapHeight straight after.
                    mapSquares[x, y] = 0;
                }
            }
            // Loads the current level, so GameManager.backlevel and GameManager.track must already
            // hold the wanted values when Initialize is called.
            GenerateMap();
        }


        /// <summary>
        /// Integer division truncates toward zero: pixel 70 gives square 2 (70 / 32), pixels -1 to
        /// -31 give square 0 rather than -1, and -32 gives -1.
        /// </summary>
        public static int GetSquareByPixelX(int pixelX)
        {
            return pixelX/TileWidth;
        }
        public static int GetSquareByPixelY(int pixelY)
        {
            return pixelY/TileHeight;
        }

        /// <summary>
        /// The int cast drops fractions before dividing, so pixel (70.9, 31.5) gives square (2, 0).
        /// </summary>
        public static Vector2 GetSquareAtPixel(Vector2 pixelLocation)
        {
            return new Vector2(
                GetSquareByPixelX((int)pixelLocation.X),
                GetSquareByPixelY((int)pixelLocation.Y));
        }

        /// <summary>
        /// Returns the world pixel at the middle of a square: square (3, 2) gives (3*32 + 16, 2*32
        /// + 16) = (112, 80). There is no bounds check, so squares off the map still get a
        /// position.
        /// </summary>
        public static Vector2 GetSquareCenter(int squareX, int squareY)
        {
            return new Vector2(
                (squareX * TileWidth) + (TileWidth / 2),
                (squareY * TileHeight) + (TileHeight / 2));
        }

        public static Vector2 GetSquareCenter(Vector2 square)
        {
            return GetSquareCenter((int)square.X, (int)square.Y);
        }

        /// <summary>
        /// World-space bounds of a square, without bounds checks: square (2, 1) gives X 64, Y 32,
        /// 32 wide and 32 high.
        /// </summary>
        public static Rectangle SquareWorldRectangle(int x, int y)
        {
            return new Rectangle(x * TileWidth, y * TileHeight, TileWidth, TileHeight);
        }

        public static Rectangle SquareWorldRectangle(Vector2 square)
        {
            return SquareWorldRectangle((int)square.X, (int)square.Y);
        }

        /// <summary>
        /// The same bounds passed through Camera.Transform, for callers that need screen
        /// coordinates instead of world coordinates.
        /// </summary>
        public static Rectangle SquareScreenRectangle(int x, int y)
        {
            return Camera.Transform(SquareWorldRectangle(x, y));
        }

        public static Rectangle SquareScreenRectangle(Vector2 square)
        {
            return SquareScreenRectangle((int)square.X, (int)square.Y);
        }

        /// <summary>
        /// Returns the stored id, or -1 for any square outside 0..MapWidth-1 by 0..MapHeight-1; -1
        /// is never a valid id, so callers compare against it to detect the map edge.
        /// </summary>
        public static int GetTileAtSquare(int tileX, int tileY)
        {
            if (tileX >= 0 && tileX < MapWidth && tileY >= 0 && tileY < MapHeight)
            {
                return mapSquares[tileX, tileY];
            }
            else
                return -1;
        }

        /// <summary>
        /// Writes outside the map are dropped silently, and the value is not checked against the
        /// tile table, so an id above its last index makes Draw fail once that square comes into
        /// view.
        /// </summary>
        public static void SetTileAtSquare(int tileX, int tileY, int tile)
        {
            if (tileX >= 0 && tileX < MapWidth &&
                tileY >= 0 && tileY < MapHeight)
            {
                mapSquares[tileX, tileY] = tile;
            }
        }

        /// <summary>
        /// Converts a pixel to its square with truncating division and looks that square up,
        /// returning -1 off the map; pixel (70, 40) reads square (2, 1).
        /// </summary>
        public static int GetTileAtPixel(int pixelX, int pixelY)
        {
            return GetTileAtSquare(GetSquareByPixelX(pixelX), GetSquareByPixelY(pixelY));
        }

        public static int GetTileAtPixel(Vector2 pixelLocation)
        {
            return GetTileAtPixel((int)pixelLocation.X, (int)pixelLocation.Y);
        }

        /// <summary>
        /// True only for ids FloorTileStart to FloorTileEnd; off-map squares read -1 and return
        /// false.
        /// </summary>
        public static bool IsFloorTile(int tileX, int tileY)
        {
            int tile = GetTileAtSquare(tileX, tileY);

            if (tile == -1) // off map
            {
                return false;
            }
            else if (tile >= FloorTileStart && tile <= FloorTileEnd)
                return true;

            return false;
        }

        public static bool IsFloorTile(Vector2 square)
        {
            return IsFloorTile((int)square.X, (int)square.Y);
        }

        /// <summary>
        /// True only for ids 9 to 12; off-map squares return false, so the area beyond the map edge
        /// does not count as a wall here.
        /// </summary>
        public static bool IsWallTile(int tileX, int tileY)
        {
            int tile = GetTileAtSquare(tileX, tileY);
            if (tile == -1) // off map
            {
                return false;
            }
            else if (tile >= WallTileStart && tile <= WallTileEnd)
                return true;

            return false;
        }

        public static bool IsWallTile(Vector2 square)
        {
            return IsWallTile((int)square.X, (int)square.Y);
        }

        /// <summary>
        /// Pixel form of IsWallTile; because of truncation, pixels from -31 to -1 test square 0.
        /// </summary>
        public static bool IsWallTileByPixel(Vector2 pixelLocation)
        {
            return IsWallTile(GetSquareByPixelX((int)pixelLocation.X), GetSquareByPixelY((int)pixelLocation.Y));
        }

        /// <summary>
        /// The dig set is ids 8, 15, 16 and 17; StartEnemy, StartBonus and StartPlayer repeat the
        /// same list, so a change to it has to be made in all four places. An off-map square reads
        /// -1 and returns false.
        /// </summary>
        public static bool IsDigTile(int tileX, int tileY)
        {
            int tile = GetTileAtSquare(tileX, tileY);

            if (tile == 8 || tile == 15 || tile == 16 || tile == 17)
                return true;

            return false;
        }

        public static bool IsDigTile(Vector2 square)
        {
            return IsDigTile((int)square.X, (int)square.Y);
        }

        /// <summary>
        /// Scans rows from top to bottom and each row from right to left, and returns the first dig
        /// square in square coordinates, not pixels.
        /// </summary>
        public static Vector2 StartEnemy()
        {
            for (int j = 0; j< MapHeight; j++)
            {
                // i starts at MapWidth, one past the last column, which reads -1 and is passed
                // over, and the loop stops before column 0. In level 1 with a floor background,
                // rows 0 to 2 are all 'W' and row 3 has only '.' from column 36 down to 4, so the
                // first hit is the 'V' at (3, 3).
                for (int i = MapWidth; i > 0; i--)
                {
                    int tile = GetTileAtSquare(i, j);

                    if (tile == 8 || tile == 15 || tile == 16 || tile == 17)
                    {
                        return new Vector2(i, j);
                    }
                }
            }
            // Fallback when no dig square exists; unlike the match above, this value is in pixels:
            // the last column, one tile down from the top.
            return new Vector2((MapWidth - 1)*TileWidth, TileHeight);
        }

        /// <summary>
        /// Scans rows from bottom to top and each row from left to right, and returns in square
        /// coordinates the first floor or dig square for which GoalManager.checkBagAndGem is false.
        /// </summary>
        public static Vector2 StartBonus()
        {
            // j starts at MapHeight, a row off the map whose squares all read -1, and the loop
            // stops before row 0.
            for (int j = MapHeight; j > 0; j--)
            {
                for (int i = 0; i < MapWidth; i++)
                {
                    int tile = GetTileAtSquare(i, j);

                    if ((tile >= FloorTileStart && tile <= FloorTileEnd) || tile == 8 || tile == 15 || tile == 16 || tile == 17)
                    {
                        // A square for which checkBagAndGem returns true is skipped, and the scan
                        // moves on to the next square.
                        if (!(GoalManager.checkBagAndGem(i, j)))
                            return new Vector2(i, j);
                    }
                }
            }
            // The same pixel-unit fallback as StartEnemy, used when every candidate is rejected or
            // none exists.
            return new Vector2((MapWidth - 1) * TileWidth , TileHeight);
        }

        /// <summary>
        /// Returns a pixel position, not a square, on the first run of horizontally adjacent dig
        /// tiles found while scanning rows from bottom to top and each row from left to right.
        /// </summary>
        public static Vector2 StartPlayer()
        {
            // Length of the current run of dig squares; it is not reset between rows, so a run
            // that reaches the right edge carries into the next row scanned and ends at that row's
            // column 0.
            int numFloorTiles = 0;
            // As in StartBonus, the first row scanned lies off the map and row 0 is never reached.
            for (int j = MapHeight ; j> 0; j--)
            {
                for (int i = 0; i < MapWidth; i++)
                {
                    int tile = GetTileAtSquare(i, j);
                    if (tile == 8 || tile == 15 || tile == 16 || tile == 17)
                        numFloorTiles++;
                    else
                    {
                        // A non-dig square ends the run; if no dig square came before it, the scan
                        // just continues.
                        if (numFloorTiles != 0)
                        {
                            // The run covers columns i - n through i - 1, and the result is column
                            // i - 1 - n/2 with integer halving, which is the middle or just left
                            // of it. A run at columns 3..6 (n = 4) ends at i = 7, giving (7 - 1 -
                            // 2) * 32 = 128, column 4; a run at 3..5 gives column 4. Y is the top
                            // edge of row j.
                            if (numFloorTiles == 1)
                                return new Vector2((i - 1) * TileWidth, j * TileHeight);
                            else
                                return new Vector2((i - 1 - numFloorTiles / 2) * TileWidth, j * TileHeight);
                        }
                    }
                }
            }
            // Pixel fallback, as in the other start searches, used when no dig run is found.
            return new Vector2((MapWidth - 1) * TileWidth, TileHeight);
        }
        #endregion

        #region Loading
        /// <summary>
        /// Fills every square with the background id and the outer ring with wall id 9, then lets
        /// LoadTiles overwrite squares from the level layout.
        /// </summary>
        public static void GenerateMap()
        {
            // backlevel counts from 1 while ids count from 0, so backlevel 3 stores id 2, a floor
            // tile; a value outside 1..18 stores an id that Draw cannot index.
            int backTile = GameManager.backlevel - 1;
            int wallTile = 9;

            for (int x = 0; x < MapWidth; x++)
            {
                for (int y = 0; y < MapHeight; y++)
                {
                    mapSquares[x, y] = backTile;

                    // The ring is set here as well as by 'W' letters, so an edge square stays a
                    // wall when its layout letter is one the LoadTiles switch leaves alone.
                    if (x == 0 || y == 0 || x == MapWidth - 1 || y == MapHeight - 1)
                    {
                        mapSquares[x, y] = wallTile;
                    }
                }
            }
            // Must come after the fill, because squares whose letter is not in the LoadTiles
            // switch keep whatever this loop stored.
            LoadTiles();
        }

        /// <summary>
        /// Builds a fresh lines list, fills it for GameManager.track through readLevel, then maps
        /// letters to ids square by square.
        /// </summary>
        public static void LoadTiles()
        {
            // readLevel only appends, so reusing the old list would leave the previous level's
            // rows at the front, and they would be read again.
            lines = new List<string>();
            readLevel(GameManager.track);
           
            for (int y = 0; y < MapHeight; y++)
            {
                for (int x = 0; x < MapWidth; x++)
                {
                    // Reads row y, column x of the layout, so it needs at least MapHeight strings
                    // of at least MapWidth characters each or the indexing throws. A track with no
                    // matching layout leaves lines empty and throws here on the first square.
                    char c = lines[y][x];

                    string result = c.ToString();
                    // 'H', 'V' and 'S' become dig ids 15, 16 and 17, and 'W' becomes wall id 9;
                    // any other letter, such as '.', 'B' or 'C', falls through, and the square
                    // keeps its background or border id from GenerateMap.
                    switch (result)
                    {
                        case "H":
                            mapSquares[x, y] = 15;
                            break;
                        case "V":
                            mapSquares[x, y] = 16;
                            break;
                        case "S":
                            mapSquares[x, y] = 17;
                            break;
                        case "W":
                            mapSquares[x, y] = 9;
                            break;
                    }
                }
            }
        }
        #endregion

        #region Drawing

        /// <summary>
        /// Draws only squares inside the camera view, each using the source rectangle for its id
        /// from the texture set by Initialize.
        /// </summary>
        public static void Draw(SpriteBatch spriteBatch)
        {
            Vector2 position = Vector2.Zero;

            // The visible range comes from the camera position and viewport size divided by the
            // unscaled tile size; with camera X 100 and viewport width 640, left is 100 / 32 = 3
            // and right is 740 / 32 = 23.
            int left = GetSquareByPixelX((int)Camera.Position.X);
            int right = GetSquareByPixelX((int)Camera.Position.X + Camera.ViewPortWidth);
            int top = GetSquareByPixelY((int)Camera.Position.Y);
            int bottom = GetSquareByPixelY((int)Camera.Position.Y + Camera.ViewPortHeight);
             
            // Draw the tiles within the visible range
            for (int x = left; x <= right; x++)
                {
                    // Both bounds are inclusive, so a partly visible square at the right or bottom
                    // edge is still drawn; squares past the map edge are filtered by the check
                    // below.
                    for (int y = top; y <= bottom; y++)
                    {
                        // If this tile is in the map
                        if (x >= 0 && y >= 0 && x < MapWidth && y < MapHeight)
                        {
                            // The draw position and the sprite scale both use Game1.scale, so
                            // scaled tiles stay edge to edge: at scale 2, square (3, 1) lands at
                            // (192, 64).
                            position.X = x*TileWidth*Game1.scale;
                            position.Y = y*TileHeight*Game1.scale;
                            // The bounds check keeps GetTileAtSquare from returning -1 here, but
                            // the stored id is used directly as a list index, so it must lie
                            // within tiles.
                            spriteBatch.Draw(texture, position, 
                                tiles[GetTileAtSquare(x, y)], Color.White, 0f, Vector2.Zero, 
                                Game1.scale, SpriteEffects.None, 0f);
                        }
                    }
                }
        }

        # region Load Levels

        /// <summary>
        /// Appends the layout for the given level number to lines, one string per map row from the
        /// top, and adds nothing for a number with no layout. The list must exist beforehand, which
        /// LoadTiles arranges; calling this twice without a new list stacks two layouts.
        /// </summary>
        public static void readLevel(int level)
        {
            if (level == 10) //Test Level....
            {
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWVVVVVVVVVVVVVVVVVVVVBVVVVVVBVVVBVVWWW");
                lines.Add("WWWV.V.....BBBBBBB....VCV...V.C.V.C.VWWW");

                lines.Add("WWWV.V.....CCCCCCC....VCV...V.C.V.C.VWWW");
                lines.Add("WWWV.VVVVVVVVVVVVVVVVVVVVVVVVVVVVVV.VWWW");

                lines.Add("WWWV.CCCCCCV.....CCCC.VCVCCCVCCCVCV.VWWW");
                lines.Add("WWWV.VVVVVVVVVVVVVVVVVVVVVVVVVVVVVV.VWWW");
                lines.Add("WWWV.V........V......V..V...V.....V.VWWW");

                lines.Add("WWWV.V.VVVVVVVVVVVVVVVVVVVVVVVVVVVV.VWWW");
                lines.Add("WWWV.V.V........VCCCCV..V...CCC...V.VWWW");
                lines.Add("WWWV.V.V.VVVVVVVVVVVVVVVVVVVVVVVVVV.VWWW");
                lines.Add("WWWV.V.V.V........V...............V.VWWW");

                lines.Add("WWWVBVBVBVBVVVVVVVV...BBBBBBBB...BV.VWWW");
                lines.Add("WWWVCVCVCVCV......V...CCCCCCCC...CVCVWWW");
                lines.Add("WWWVCVCVCVCV.BBBB.V...CCCCCCCC...CVCVWWW");
                lines.Add("WWWVCVCVCVCV.CCCC.V...CCCCCCCC...CVCVWWW");

                lines.Add("WWWVCVCVCVCV.CCCC.V...CCCCCCCC...CVCVWWW");
                lines.Add("WWWVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
            }

            // Each block tests a different number with its own if, so at most one block runs, and
            // their order in the method does not matter.
            if (level == 1)
            {
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWV.................................WWW");
                lines.Add("WWWV......BBBBBBBBBBBBBBBBBB.....VVVVWWW");
                lines.Add("WWWV......CCCCCCCCCCCCCCCCCC.....V..VWWW");
                lines.Add("WWWVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVV..VWWW");
                lines.Add("WWWCCCC..V..........V.......V...CCCCVWWW");
                lines.Add("WWWC.....V..........V.......V......CVWWW");
                lines.Add("WWWC.....V..........V.......V......CVWWW");
                lines.Add("WWWC.....V..........V.......V......CVWWW");
                lines.Add("WWWB.....V..........V.......V......BVWWW");
                lines.Add("WWW......V..........V.......V.......VWWW");
                lines.Add("WWW......V..........V.......V.......VWWW");
                lines.Add("WWWB.....V..........V.......V......BVWWW");
                lines.Add("WWWC.....VBB......BBVBB...BBV......CVWWW");
                lines.Add("WWWC.....VCC......CCVCC...CCV......CVWWW");
                lines.Add("WWWC.....VCC......CCVCC...CCV......CVWWW");
                lines.Add("WWWCCCC..VCC......CCVCC...CCV...CCCCVWWW");
                lines.Add("WWWVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
            }
            if (level == 3)
            {
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWW..B.B......C.C.C.C.......VVVVVVVVVWWW");
                lines.Add("WWW............C.C.C........V........WWW");

                lines.Add("WWW.........................V........WWW");
                lines.Add("WWWVVVVVVVVVVVVVVVVVVVVVVVV.V........WWW");
                lines.Add("WWW....CCV................V.V...BBB..WWW");
                lines.Add("WWW....CCV.VVVVVVVVVVVVVV.V.V...CCC..WWW");
                lines.Add("WWW......V.V............V.V.V...BBB..WWW");

                lines.Add("WWW......V.V.VVVVVVVVVV.V.V.V........WWW");
                lines.Add("WWW......V.V.V.VCCCCCCV.V.V.V........WWW");
                lines.Add("WWW..BB..V.V.V.VVVVVVVVVV.V.V........WWW");
                lines.Add("WWW..CC..V.V.V............V.VCCC.....WWW");
                lines.Add("WWW..BB..V.V.VVVVVVVVVVVVVV.VCCC.....WWW");

                lines.Add("WWW......V.V................VCCC.....WWW");
                lines.Add("WWW......V.VVVVVVVVVVVVVVVVVVVVVVVVVVWWW");
                lines.Add("WWW......V......B.B.B.B.B.B..........WWW");
                lines.Add("WWW......V.....C.C.C.C.C.C.C.........WWW");
                lines.Add("WWWVVVVVVV....C.C.C.C.C.C.C.C........WWW");

                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
            }
            if (level == 4)
            {
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWW................V.................WWW");
                lines.Add("WWWBVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVBWWW");

                lines.Add("WWW.V......C.C.C.C.C.C.C.C.C.......V.WWW");
                lines.Add("WWW.V......C.C.C.C.C.C.C.C.C.......V.WWW");
                lines.Add("WWW.VB.VVVVVVVVVVVVVVVVVVVVVVVVVV.BV.WWW");
                lines.Add("WWW.V..V........................V..V.WWW");
                lines.Add("WWW.V..V........................V..V.WWW");

                lines.Add("WWW.V..VB.VVVVVVVVVVVVVVVVVVVV.BV..V.WWW");
                lines.Add("WWW.V..V..VCCCCCCCCCCCCCCCCCCV..V..V.WWW");
                lines.Add("WWW.V..V..VVVVVVVVVVVVVVVVVVVV..V..V.WWW");
                lines.Add("WWW.V..V........................V..V.WWW");
                lines.Add("WWW.V.BV........................VB.V.WWW");

                lines.Add("WWW.V..VVVVVVVVVVVVVVVVVVVVVVVVVV..V.WWW");
                lines.Add("WWW.V..............................V.WWW");
                lines.Add("WWW.V......C.C.C.C.C.C.C.C.C.......V.WWW");
                lines.Add("WWW.VVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVV.WWW");
                lines.Add("WWW................V.................WWW");

                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
            }
            if (level == 5)
            {
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWW...V.....................CC.......WWW");
                lines.Add("WWW...V..........CCC......CC..CC.....WWW");
                lines.Add("WWW...V........CC..CC..CCC.....C.....WWW");

                lines.Add("WWW...V.CCCC..C.....CCC..C..B..C.....WWW");
                lines.Add("WWW...VCC..CCCC.B..CCC...C.....C.....WWW");
                lines.Add("WWW..CVC....C.CCCCCC...B.C....CC.....WWW");
                lines.Add("WWWCC.VCCBCCCB...C.......C..CCC......WWW");
                lines.Add("WWWC.BV.CCC......CCCCCCCCCCCC.CCC....WWW");

                lines.Add("WWWC..V.CCCCCCCCCCCCCCCCC........C...WWW");
                lines.Add("WWWC..VCCC.......CCCC.B.C........CC..WWW");
                lines.Add("WWWCCCV.BCC....BCC..CC..CCC......BC..WWW");
                lines.Add("WWW..CV...CCCCCCC....CCCC.CCCCCCCCC..WWW");
                lines.Add("WWW...VCCCC..........................WWW");

                lines.Add("WWW...V..............................WWW");
                lines.Add("WWW...VVVVVVVVVV.....................WWW");
                lines.Add("WWW............VVVVVVVVVVVVVVVVVV....WWW");
                lines.Add("WWW.............................V....WWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
            }
            if (level == 6)
            {
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWBBBB.VV........VV........VV...BBBBWWW");
                lines.Add("WWW.....VV.CCCCCC.VV.CCCCCC.VV.......WWW");
                lines.Add("WWW.....VV.CC.....VV.....CC.VV.......WWW");

                lines.Add("WWW.....VV.CC.VVVVVVVVVV.CC.VV.......WWW");
                lines.Add("WWW.....VV.CC.VVC....CVV.CC.VV.......WWW");
                lines.Add("WWW.....VV.CC.VCC....CCV.CC.VV.......WWW");
                lines.Add("WWW.....VV....V..V..V..V....VV.......WWW");
                lines.Add("WWWVVVVVVVVVVVV........VVVVVVVVVVVVVVWWW");

                lines.Add("WWWVVVVVVVVVVVV...BB...VVVVVVVVVVVVVVWWW");
                lines.Add("WWW.....VV....VCC....CCV....VV.......WWW");
                lines.Add("WWW.....VV.CC.VVC....CVV.CC.VV.......WWW");
                lines.Add("WWW.....VV.CC.VVV.BB.VVV.CC.VV.......WWW");
                lines.Add("WWW.....VV.CC.VVV....VVV.CC.VV.......WWW");

                lines.Add("WWW.....VV.CC.VVVVVVVVVV.CC.VV.......WWW");
                lines.Add("WWW.....VV.CC.....VV.....CC.VV.......WWW");
                lines.Add("WWWCC...VV.CCCCCC.VV.CCCCCC.VV.....CCWWW");
                lines.Add("WWWCC...VV........VV........VV.....CCWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
            }
            if (level == 7)
            {
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWW...............V..................WWW");
                lines.Add("WWW...............V..................WWW");
                lines.Add("WWWB.B.B.B.B.B.B.BVB.B.B.B.B.B.B.B.B.WWW");

                lines.Add("WWW...............V..................WWW");
                lines.Add("WWW...............V..................WWW");
                lines.Add("WWW...............V..................WWW");
                lines.Add("WWW.C.C.C.C.C.C.C.V.C.C.C.C.C.C.C.C.CWWW");
                lines.Add("WWWC.C.C.C.C.C.C.CVC.C.C.C.C.C.C.C.C.WWW");

                lines.Add("WWWVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVWWW");
                lines.Add("WWWVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVWWW");
                lines.Add("WWWC.C.C.C.C.C.C.CVC.C.C.C.C.C.C.C.C.WWW");
                lines.Add("WWW.C.C.C.C.C.C.C.V.C.C.C.C.C.C.C.C.CWWW");
                lines.Add("WWW...............V..................WWW");

                lines.Add("WWWB.B.B.B.B.B.B.BVB.B.B.B.B.B.B.B.B.WWW");
                lines.Add("WWW...............V..................WWW");
                lines.Add("WWW...............V..................WWW");
                lines.Add("WWW...............V..................WWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
            }
            if (level == 8)
            {
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWB........................VVVVVVVVVWWW");
                lines.Add("WWWVCCCCCCCCCCCCCCCCCCCCCCCCVCCCCCCCBWWW");

                lines.Add("WWWV........................V.......VWWW");
                lines.Add("WWWVCCCCCCCCCCCCCCCCCCCCCCCCVCCCCCCCVWWW");
                lines.Add("WWWB........................V.......VWWW");
                lines.Add("WWWVCCCCCCCCCCCCCCCCCCCCCCCCVCCCCCCCVWWW");
                lines.Add("WWWV........................V.......BWWW");

                lines.Add("WWWVCCCCCCCCCCCCCCCCCCCCCCCCVCCCCCCCVWWW");
                lines.Add("WWWB........................V.......VWWW");
                lines.Add("WWWVCCCCCCCCCCCCCCCCCCCCCCCCVCCCCCCCVWWW");
                lines.Add("WWWV........................V.......BWWW");
                lines.Add("WWWVCCCCCCCCCCCCCCCCCCCCCCCCVCCCCCCCVWWW");

                lines.Add("WWWB........................V.......VWWW");
                lines.Add("WWWVCCCCCCCCCCCCCCCCCCCCCCCCVCCCCCCCVWWW");
                lines.Add("WWWV........................V.......BWWW");
                lines.Add("WWWVCCCCCCCCCCCCCCCCCCCCCCCCVCCCCCCCVWWW");
                lines.Add("WWW.........................V.....VVVWWW");

                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
            }
            if (level == 9)
            {
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWW........................C..C.....VWWW");
                lines.Add("WWW......B.................C..C.....VWWW");
                lines.Add("WWW........................C..C.....VWWW");

                lines.Add("WWW........................C..CCCCCCVWWW");
                lines.Add("WWW........................C........VWWW");
                lines.Add("WWW........................CCCCCCCCCVWWW");
                lines.Add("WWW...B.....B.......................VWWW");
                lines.Add("WWW........BC.......................VWWW");

                lines.Add("WWW.C.....BCC.......................VWWW");
                lines.Add("WWWBC....BCC........................VWWW");
                lines.Add("WWWCC...BCC.........................VWWW");
                lines.Add("WWWCC..BCC..........................VWWW");
                lines.Add("WWWCC.BCC...........................VWWW");
                
                lines.Add("WWWCCBCC............................VWWW");
                lines.Add("WWWCCCC.............................VWWW");
                lines.Add("WWWCCCCCCCCCC.......................VWWW");
                lines.Add("WWWVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
            }

            
            // Level 2's block sits after level 9's, but since the tests are independent, this
            // changes nothing about which rows are added.
            if (level == 2)
            {
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWW.CVC..............................WWW");
                lines.Add("WWW.CVC..............................WWW");

                lines.Add("WWW.CVCCCCCCCCCCCCCCCCCCCCCCCCCCCCCC.WWW");
                lines.Add("WWW.BV.............................C.WWW");
                lines.Add("WWW.CV...BBBBBBBBBBBBBBBBBBBBBBB...B.WWW");
                lines.Add("WWW.CV...C.C.C.C.C.C.C.C.C.C.C.C...C.WWW");
                lines.Add("WWW.CV....C.C.C.C.C.C.C.C.C.C.C....C.WWW");
                lines.Add("WWW.CV.............................C.WWW");
                lines.Add("WWW.CVVVVVVVVVVVVVVVVVVVVVVVVVVVVVVC.WWW");
                lines.Add("WWW.C.............................VC.WWW");
                lines.Add("WWW.B.............................VC.WWW");
                lines.Add("WWW.C.............................VC.WWW");
                lines.Add("WWW.C.............................VC.WWW");
                lines.Add("WWW.C.B.B.B.B.B.B.B.B.B.B.B.B.B.B.VB.WWW");
                lines.Add("WWW.CCCCCCCCCCCCCCCCCCCCCCCCCCCCCCVC.WWW");
                lines.Add("WWW..............................CVC.WWW");
                lines.Add("WWW..............................CVC.WWW");

                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
            }

            // Like the other blocks, this layout's rows are read by LoadTiles only up to MapHeight
            // rows and MapWidth columns.
            if (level == 11) //Last Level....
            {
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWW.................VVVVVVVVVVVVVVVVVWWW");
                lines.Add("WWW.CCC......CCC....V..CCCCCCCCCC....WWW");

                lines.Add("WWW.CCC......BCB....V..CB.BCCB.BC....WWW");
                lines.Add("WWW.CCC......CCC....V..C.B.CC.B.C....WWW");
                lines.Add("WWW.CBC......BCB....V..C.B.CC.B.C....WWW");
                lines.Add("WWW..C.......CCC....V..CB.BCCB.BC....WWW");
                lines.Add("WWW..C.......CCC....V..CCCCCCCCCC....WWW");
                lines.Add("WWW..C.......CCC....V..CCCCCC.CCC....WWW");

                lines.Add("WWW..C.....B.BCB.B..V..CBBBCCB.BC....WWW");
                lines.Add("WWW..C.....CCCCCCC..V..C...CC..BC....WWW");
                lines.Add("WWWC.C.C....CCCCC...V..C...CCB..C....WWW");
                lines.Add("WWW.CCC.....CCCCC...V..CBBBCCB.BC....WWW");
                lines.Add("WWW..C.......CCC....V..CCCCCCCCCC....WWW");

                lines.Add("WWW...........C.....V................WWW");
                lines.Add("WWW...........VVVVVVV................WWW");
                lines.Add("WWWVVVVVVVVVVVV......................WWW");
                lines.Add("WWWV.................................WWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
                lines.Add("WWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWWW");
            }

        }
        #endregion

        #endregion
    }
}
