using Microsoft.Xna.Framework;

namespace Game
{
    public enum State { intro, mainMenu, game, exit };

    /// <summary>
    /// Indexes into AudioManager.soundArray of the player's sounds.
    /// </summary>
    public enum Song { playerShoot = 3, playerDead = 8, playerAbsorberCharge = 9, playerAbsorberActive = 10 };

    /// <summary>
    /// Shield colour of each shield button; bullets of the same colour are absorbed.
    /// </summary>
    public enum J_absorb { L1J = 0, R1J = 1 };

    public enum Classes { EnemyFollowBulletClass };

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
