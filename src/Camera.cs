using Microsoft.Xna.Framework;

namespace Digger
{
    /// <summary>
    /// The view onto the world: Position is the world pixel at the top-left of the screen, and
    /// Transform turns world rectangles into screen rectangles.
    /// </summary>
    static class Camera
    {
        public static Rectangle WorldRectangle = new Rectangle(0, 0, 0, 0);
        public static int ViewPortWidth = 0;
        public static int ViewPortHeight = 0;
        public static Vector2 Position = Vector2.Zero;

        public static Rectangle Transform(Rectangle rectangle)
        {
            return new Rectangle(rectangle.X - (int)Position.X, rectangle.Y - (int)Position.Y,
                rectangle.Width, rectangle.Height);
        }
    }
}
