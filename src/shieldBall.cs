/*
 * Plain data: a screen position and two integers, i and touchedValue.
 */
using Microsoft.Xna.Framework;

namespace Game
{
    public struct shieldBall
    {
        public Vector2 pos;
        public int i, touchedValue;
    }
}
