/*
 * Always hands out a new NavMesh-based path finder.
 */
namespace Welvavex.Logic.Role
{
    public class GridPathFinderFactory    
    {
        public static IGridPathFinder GetGridPath()
        {
            return new Imple.GridPathFinderWithNavMesh();
        }
    }
}
