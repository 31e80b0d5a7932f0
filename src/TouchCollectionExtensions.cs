using Microsoft.Xna.Framework.Input.Touch;

namespace Digger
{
    /// <summary>
    /// Extensions for the XNA <see cref="TouchCollection"/>.
    /// </summary>
    public static class TouchCollectionExtensions
    {
        /// <summary>
        /// Determines if any <see cref="TouchLocation"/> in the <see cref="TouchCollection"/> is currently
        /// Pressed or Moved.
        /// </summary>
        /// <param name="touchState">Current state of touch gestures.</param>
        public static bool AnyTouch(this TouchCollection touchState)
        {
            foreach (TouchLocation location in touchState)
            {
                // Released and Invalid locations are skipped, so a finger lifting this frame does
                // not count.
                if (location.State == TouchLocationState.Pressed ||
                    location.State == TouchLocationState.Moved)
                {
                    return true;
                }
            }

            // An empty collection also returns false.
            return false;
        }
    }
}
