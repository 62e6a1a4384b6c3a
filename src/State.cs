using Microsoft.Xna.Framework;

namespace Game
{
    public enum State { intro, mainMenu, game, exit };

    /// <summary>
    /// map is a jagged array of tile indexes, read as rows.
    /// </summary>
    public struct tileBackground
    {
        public int width ;
        public int height ;
        public int[][] map;
        public int scroll , scrollSpeed;

    }
}
