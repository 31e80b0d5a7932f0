using System.Collections.Generic;
using Microsoft.Xna.Framework;

namespace Digger
{
    /// <summary>
    /// Finds the Trolls' way through the tunnels: only squares that TileMap.IsDigTile calls
    /// diggable can be walked, one step up, down, left or right at a time. The end square, the
    /// player's, counts as tunnel: Game1 digs it only after the Trolls have moved.
    /// </summary>
    static class PathFinder
    {
        static Vector2[] steps = { new Vector2(0, -1), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(1, 0) };

        /// <summary>
        /// Returns the shortest path as squares from startSquare to endSquare, both included, or
        /// null when the tunnels do not join them. The start square itself need not be diggable.
        /// </summary>
        public static List<Vector2> FindPathEnemy(Vector2 startSquare, Vector2 endSquare)
        {
            Dictionary<Vector2, Vector2> cameFrom = new Dictionary<Vector2, Vector2>();
            Queue<Vector2> open = new Queue<Vector2>();
            cameFrom[startSquare] = startSquare;
            open.Enqueue(startSquare);

            while (open.Count > 0)
            {
                Vector2 square = open.Dequeue();
                if (square == endSquare)
                {
                    List<Vector2> path = new List<Vector2>();
                    for (; square != startSquare; square = cameFrom[square])
                    {
                        path.Insert(0, square);
                    }
                    path.Insert(0, startSquare);
                    return path;
                }

                foreach (Vector2 step in steps)
                {
                    Vector2 next = square + step;
                    if (!cameFrom.ContainsKey(next) && (next == endSquare || TileMap.IsDigTile(next)))
                    {
                        cameFrom[next] = square;
                        open.Enqueue(next);
                    }
                }
            }
            return null;
        }
    }
}
