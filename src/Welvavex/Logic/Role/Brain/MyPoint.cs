namespace Welvavex.Logic.Role.Brain
{
    /// <summary>
    /// A grid offset (x, y).
    /// </summary>
    public class MyPoint
    {
        public int x;
        public int y;

        public MyPoint(int aX, int aY)
        {
            x = aX;
            y = aY;
        }
    }
}
