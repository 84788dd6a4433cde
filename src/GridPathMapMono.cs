/*
 * Keeps a rectangular grid of GridPathNode objects laid out in world x/z between MapStartPosition
 * and MapEndPosition, and maps world positions to the nearest node by rounding their offset from
 * the start corner to whole tiles. Callers snap positions with PutOnGrid and measure grid steps
 * with Distance or DisStep_Weight. They claim or free cells through UseNode and ReleaseNode, which
 * write each node's usedBy and keep nodeUserList in step. StartMap runs from Awake and again from
 * OnEnable: it rebuilds the grid and the user list, then builds hidden grid-line objects under
 * planeRoot that ShowGridMap toggles. A single shared component is reached through GetInstance.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using ZensaRix.Res;
using ZensaRix.Util;


/// <summary>
/// Awake, OnEnable and OnDestroy also run in the editor, so the grid and its line objects are
/// rebuilt and torn down there as well.
/// </summary>
[ExecuteInEditMode]
public class GridPathMapMono: MonoBehaviour
{
    /// <summary>
    /// Reference tile size for line scaling: InstanceLine stretches each line by Tilesize divided
    /// by this, so at Tilesize 21 a 7-tile line gets x scale 7.35.
    /// </summary>
    public const int Tilesize_Standard = 20;
    /// <summary>
    /// Indexed [column, row] and built by Create2DMap; it must exist before any lookup, since
    /// GetNodeByIndex reads its lengths directly.
    /// </summary>
    private GridPathNode[,] Map;
    /// <summary>
    /// World units per tile; StartMap raises 0 or less to 1 before the grid is built.
    /// </summary>
    public int Tilesize = 21;
    /// <summary>
    /// First column and row covered by the drawn grid lines, and the reference corner for
    /// IsOutOfCurMap.
    /// </summary>
    public int startNodeX;
    public int startNodeY;
    /// <summary>
    /// Top-left corner of the grid: x is world x, y is world z, and rows run toward smaller z. With
    /// the defaults and Tilesize 21 the grid is 7 columns by 14 rows.
    /// </summary>
    public Vector2 MapStartPosition = new Vector2(-25, 178);
    /// <summary>
    /// assume the max
    /// </summary>
    public Vector2 MapEndPosition = new Vector2(102, -104);
    public List<string> DisallowedTags;
    public List<string> IgnoreTags;

    public bool DrawMapInEditor = false;
    // for Check reach WayPoint Node farest
    public List<int> nodeUserList;

    ///////////////////////////////////////
    private GridPathMapMono() { }
	
	public int GridMapTilesize{ 
		get{
				return Tilesize;
		}
	}
	
	/// <summary>
	/// Integer half tile, 10 for Tilesize 21; it is the rounding threshold in GetGridIndexByV3Pos
	/// and the line offset in DrawMapLines.
	/// </summary>
	int HalfTilesize{ 
		get{
				return Tilesize / 2;
		}
	}
	
	static GridPathMapMono instance = null;
	/// <summary>
	/// The first call creates a GameObject carrying the component, and its Awake builds the map
	/// during AddComponent. instance is assigned only here and cleared in OnDestroy, so a component
	/// added any other way is not what this returns.
	/// </summary>
	public static GridPathMapMono GetInstance()
	{
		if (null == instance) {
			GameObject gObj = new GameObject("GridPathMapMono");
			instance = gObj.AddComponent(typeof(GridPathMapMono)) as GridPathMapMono;
		}
		return instance;
	}
	
	private GameObject planeRoot;
	
	private void SetListsSize(int size)
	{ 
	}
	
	void Awake () {
		StartMap();
	}

	void Start () {
	
	}
		
	public void StartMap()
	{  
		if (Tilesize <= 0) {
				Tilesize = 1;
		}
		Create2DMap();
		DrawMapLines();
	}
	
	public void OnEnable()
	{
		// Old line objects are dropped first, because DrawMapLines only reactivates an existing
		// planeRoot. The rebuild also replaces every node and nodeUserList, discarding recorded
		// users.
		DestroyPlaneRoot();
		StartMap();
	}
	
	public void OnDestroy()
	{
		DestroyPlaneRoot();
		if (null != instance) {
			instance = null;
		}
	}
	
	public void DestroyPlaneRoot()
	{
		if (null != planeRoot) {
			DestroyImmediate(planeRoot);
			planeRoot = null;
		}
	}
    
	  /// <summary>
	  /// Snaps pos to the centre of its nearest node, keeping pos.y.
	  /// </summary>
	  public void PutOnGrid(ref Vector3 pos)
    {    
         pos = GetVector3ByNode(GetGridNodeByVector3(pos),pos.y);
    }
	
	/// <summary>
	/// Works in whole world units: the absolute offset from MapStartPosition is truncated, divided
	/// by Tilesize, and rounded up when the remainder reaches HalfTilesize. With defaults, pos.x 10
	/// gives offset 35, quotient 1 and remainder 14, so column 2 (world x 17). Because the offset
	/// is absolute, positions before the start corner count as positive offsets.
	/// </summary>
	public void GetGridIndexByV3Pos(Vector3 pos, out int x, out int y)
	{
		int xPosError = (int)Mathf.Abs(pos.x - MapStartPosition.x);
		int yPosError = (int)Mathf.Abs(pos.z - MapStartPosition.y);
		int gridX = xPosError / Tilesize;
		int remainderX = xPosError % Tilesize;
		if (remainderX >= HalfTilesize) {
				gridX++;
		}
		int gridY = yPosError / Tilesize;
		int remainderY = yPosError % Tilesize;
		if (remainderY >= HalfTilesize) {
				gridY++;
		}
		x = gridX;
		y = gridY;
		// Passing through GetNodeByIndex clamps the indices so x and y fall inside the grid.
		GridPathNode n = GetNodeByIndex(x, y);
		x = n.x;
		y = n.y;
	}

   /// <summary>
    ///  Get the grid node by v3.
    /// </summary>
    /// <returns>
    ///  a Node In Grid map.
    /// </returns>
    /// <param name='v3Pos'>
    /// V3 position.
    /// </param>
    public GridPathNode GetGridNodeByVector3(Vector3 v3Pos)
    {
    	GridPathNode n = null;
    	int x = -1;
    	int z = -1;
    	GetGridIndexByV3Pos(v3Pos,out x, out z);
    	n = GetNodeByIndex(x, z);
    	if (null == n) {
    			Logger.LogWarning(" not found Node for Vector3 v3Pos:" + v3Pos.ToString());
    	}
    	return n;
    }
    
    /// <summary>
    /// Get the GridPathNode by index indexX .
    /// </summary>
    /// <param name='indexX'>
    /// x index in Map.
    /// </param>
    /// <param name='indexZ'>
    /// Z index.
    /// </param>
    public GridPathNode GetNodeByIndex(int indexX, int indexZ)
    {
    	// Out-of-range indices are clamped to the nearest edge rather than rejected, so (-3, 99)
    	// on a 7 by 14 grid returns node (0, 13).
    	int width = Map.GetLength(0);
    	int height = Map.GetLength(1);
    	if (0 > indexX) {
    			indexX = 0;
    	}
    	if (0 > indexZ) {
    			indexZ = 0;
    	}
    	if (width <= indexX) {
    			indexX = width - 1;
    	}
    	if (height <= indexZ) {
    			indexZ = height - 1;
    	}
    	return Map[indexX, indexZ];
    }
    
    /// <summary>
    /// Registers userId, then takes the node even when another user holds it. The displaced holder
    /// is removed from nodeUserList entirely, whether or not it holds other nodes.
    /// </summary>
    public void UseNode(GridPathNode node, int userId)
    {
        if (node == null)
        {
            return;
        }
        AddNodeUser(userId);
        // remove preNode use
        if (node.usedBy != GridPathNode.FREEID && node.usedBy != userId)
        {
            RemoveNodeUser(node.usedBy);
        }
        node.usedBy = userId;
    }
    
    /// <summary>
    /// userId leaves nodeUserList whether or not it holds this node, but the node is freed only
    /// when userId is its current holder.
    /// </summary>
    public void ReleaseNode(GridPathNode node, int userId)
    {
        if (node == null)
        {
            return;
        }
        if (nodeUserList.Contains(userId))
        {
            nodeUserList.Remove(userId);
        }
        // Release is not the current user
        if (node.usedBy != userId)
        {
            return;
        }
    
        
        node.usedBy = GridPathNode.FREEID;
    }
    
    /// <summary>
    /// nodeUserList holds each user id at most once, because AddNodeUser checks here before adding.
    /// </summary>
    public bool IsNodeUser(int userId)
    {
    	if (null == nodeUserList) {
    			return false;
    	}
        return nodeUserList.Contains(userId);
    }
    
    void AddNodeUser(int userId)
    {
        if (IsNodeUser(userId))
        {
            return;
        }
        nodeUserList.Add(userId);
    }
    
    void RemoveNodeUser(int userId)
    {
        if (nodeUserList.Contains(userId))
        {
            nodeUserList.Remove(userId);
        }
    }
    
    /// <summary>
    /// Returns the node's world x and z with the caller's height; a null node yields Vector3.up
    /// after a warning.
    /// </summary>
    public Vector3 GetVector3ByNode(GridPathNode node, float y)
    {
        if (node == null)
        {
            Logger.LogWarning(" GetVector3ByNode node is Null! ");
            return Vector3.up;
        }
        return new Vector3(node.v3x, y, node.v3z);
    }

    #region calc Dis

    /// <summary>
    /// Dis of two points  by step-size of grid.
    /// </summary>
    /// <param name="srcPos"></param>
    /// <param name="targetPos"></param>
    /// <returns> num of grid cells</returns>
    public int Distance(Vector3 srcPos, Vector3 targetPos)
    {
    	// Counts steps where a diagonal move costs one, so the result is the larger axis gap:
    	// indices (1,2) and (4,3) give max(3,1) = 3.
    	int dis = 0;
    	PutOnGrid(ref srcPos);
    	PutOnGrid(ref targetPos);
    	GridPathNode src = GetGridNodeByVector3(srcPos);
    	GridPathNode target = GetGridNodeByVector3(targetPos);
    	int disX = Mathf.Abs(src.x - target.x);
    	int disY = Mathf.Abs(src.y - target.y);
    	dis = Mathf.Max(disX, disY);
    	return dis;
    }
    
    public int DisStep_Weight(Vector3 srcPos, Vector3 targetPos, int xW, int yW)
    {
    	 // Both positions are snapped to their nearest nodes before the weighted axis sum is
    	 // taken.
    	 PutOnGrid(ref srcPos);
	      PutOnGrid(ref targetPos);
	     GridPathNode src = GetGridNodeByVector3(srcPos);
	     GridPathNode target = GetGridNodeByVector3(targetPos);
	     return DisStep_Weight(src, target, xW, yW);
    }
    
     public int DisStep_Weight(GridPathNode srcGrid, GridPathNode targetGrid, int xW, int yW)
    {
        // Each axis is multiplied by its weight once, so the result grows linearly with the
        // weight. With xW=2 and a gap of 3 cells, Xdis is 6 and its term is 6.
        int Xdis = Mathf.Abs(srcGrid.x - targetGrid.x) * xW;
        int Ydis = Mathf.Abs(srcGrid.y - targetGrid.y) * yW;
        return Xdis + Ydis;
    }
    #endregion 
    public static bool IsReachGridNode(Vector3 pos)
    {
        // Uses the shared instance, creating it if needed. The result is true when pos lies within
        // 0.1 units of its nearest node centre; height plays no part because the centre takes
        // pos.y.
        GridPathNode targetNode = GetInstance().GetGridNodeByVector3(pos);
        Vector3 targetPos = GetInstance().GetVector3ByNode(targetNode, pos.y);
        return ((pos - targetPos).sqrMagnitude <= 0.01f);
    }
    
    /// <summary>
    /// if Node has not Used or Had use by the target.
    /// </summary>
    /// <returns>
    /// true, Node Can Use.
    /// </returns>
    /// <param name='node'>
    /// Node.
    /// </param>
    /// <param name='userCode'>
    /// user code.
    /// </param>
    public static bool EnableUseNode(GridPathNode node, int userCode)
    {
        // A null node is never usable.
        return node != null 
        	&& ((node.usedBy == GridPathNode.FREEID) 
        		|| (userCode == node.usedBy));
    }

    /// <summary>
    /// Map width.
    /// </summary>
    public int Width
    {
        get 
        {
            // Whole tiles between the corners, matching w in Create2DMap, so Map has Width + 1
            // columns; defaults give (102 - -25) / 21 = 6.
            int startX = (int)MapStartPosition.x;
            int endX = (int)MapEndPosition.x;
            int w = (endX - startX) / Tilesize;
            return w;
        }
    }
    /// <summary>
    /// Map Height 
    /// </summary>
    public int Height
    {
        get 
        {
            // Expects MapStartPosition.y above MapEndPosition.y; defaults give (178 - -104) / 21 =
            // 13, so Map has 14 rows.
            int startY = (int)MapStartPosition.y;
            int endY = (int)MapEndPosition.y;
            return (startY - endY) / Tilesize;
        }
    }
    
    void Create2DMap()
    {
    	//left top conner
    	int startX = (int)MapStartPosition.x;
        int startZ = (int)MapStartPosition.y;
        //right down conner
        int endX = (int)MapEndPosition.x;
        int endZ = (int)MapEndPosition.y;
        
        int w = (endX - startX) / Tilesize;
        int h = (startZ - endZ) / Tilesize;
        
        // One extra node per axis puts nodes on both the start and end lines. Distance short of a
        // full tile is dropped, so the last default row sits at z -95, not -104.
        Map = new GridPathNode[w + 1, h + 1];
        int size = w * h;
        SetListsSize(size);
        // The fresh user list matches the fresh nodes, all of which start free.
        nodeUserList = new List<int>();
    	//0------->X
    	//|
    	//|
    	//V
    	//Z
    	int z = 0;
        int x = 0;
        for (z = 0; z <= h; z++)
        {
            for (x = 0; x <= w; x++)
            {
                // Columns step toward larger x and rows toward smaller z from the start corner;
                // with defaults, node (2, 1) lands at world (17, 157).
                float v3x = startX + x * Tilesize;
                float v3z = startZ - z * Tilesize;
                int id = z * w + 1 + x;
                AddNode(new GridPathNode(x, z, 0f, id, v3x, v3z, false/*false 为不可达*/));
            }
        }
    }
    
    void AddNode(GridPathNode newNode)
    {
        if (null == newNode)
        {
            return;
        }
        // Stores the node at its own grid indices, so they must lie within Map's bounds.
        Map[newNode.x, newNode.y] = newNode;
    }
	
	public int GetClosestGridStepCount(float dis)
	{
		// Rounds dis up to whole tiles: 42 gives 2, 43 gives 3 and 0 gives 0.
		int count = (int)(dis / Tilesize);
		if ((dis % Tilesize) != 0) { count++; }
			return count;
	}
	
	public void ShowGridMap(bool show)
	{
        // The lines are built on first use when planeRoot is missing.
        if (null == planeRoot)
        {
            Logger.LogWarning(" PlaneRoot is Null! ");
            DrawMapLines();
        }
        planeRoot.SetActive(show);
	}
	
	public bool IsOutOfCurMap(Vector3 worldPos, int errorX = 0, int errorY = 0)
	{
		// True when the nearest node is at or past (startNodeX + errorX, startNodeY + errorY) on
		// both axes; with zero errors, that is the area the grid lines cover.
		GridPathNode node = GetGridNodeByVector3(worldPos);
		//当前网格上下位置
		if (node.x >= (startNodeX + errorX) && node.y >= (startNodeY + errorY)) {
				return true;
		}
		return false;
	}
	
    /// <summary>
    /// Sets the start point of the Grid line.
    /// </summary>
    /// <param name='aX'>
    /// A x.
    /// </param>
    /// <param name='aY'>
    /// A y.
    /// </param>
    public void SetGridLineStartPoint(int aX, int aY)
    { 
        // The values are only stored. Lines already built keep their layout until planeRoot is
        // destroyed and DrawMapLines runs again, as OnEnable does.
        startNodeX = aX;
        startNodeY = aY;
    }
    
	void DrawMapLines()
	{
		if (Map != null) {
            // An existing root is only reactivated, not rebuilt, so changes to Tilesize or the
            // start node need DestroyPlaneRoot first.
            if (null != planeRoot)
            {
                planeRoot.SetActive(true);
            }
            else
            {
                string prefabName = "Scene/Line.prefab";
                AssetRef assetRef = IResFact.Inst().LoadAssetImmediately(prefabName, true);
                if (null == assetRef)
                {
                    Logger.LogWarning(" DrawMapLines Load Asset is Null! ");
                    return;
                }

                // Each line starts half a tile left of and above its node centre, at the cell's
                // top-left corner; with Tilesize 21 the integer half is 10.
                int xHalf = - HalfTilesize;
                int yHalf = HalfTilesize;
                planeRoot = new GameObject("DragPlaneRoot");
    			Vector3 offsetV3 = new Vector3(xHalf, 0, yHalf);
    			int Height = Map.GetLength(1);
    			int Width = Map.GetLength(0);
    			// One horizontal line runs along the top edge of each row from startNodeY and
    			// spans Width - startNodeX tiles; one more follows along the bottom edge of the
    			// last row.
    			for (int y = 0; y < Height; y++) {
    					if (y < startNodeY) {
    							continue;
    					}
    					InstanceLine(assetRef.Asset, startNodeX, y, offsetV3, Quaternion.identity, Width - startNodeX);
    			}
    			InstanceLine(assetRef.Asset, startNodeX, (Height - 1), new Vector3(xHalf, 0, (((-1) * yHalf))), Quaternion.identity, Width - startNodeX);
    			// Equal y and w components make a quarter turn about the vertical axis, so these
    			// lines run along z: one per column from startNodeX, plus a closing line on the
    			// right edge of the last column.
    			Quaternion qua = new Quaternion(0, 1.414f, 0, 1.414f);
    			for (int x = 0; x < Width; x++) {
    					if (x < startNodeX) {
    							continue;
    					}
    					InstanceLine(assetRef.Asset, x, startNodeY, offsetV3, qua, Height - startNodeY);
    			}
    			InstanceLine(assetRef.Asset, (Width - 1), startNodeY, new Vector3(HalfTilesize, 0, yHalf), qua, Height - startNodeY);
    			if (null != assetRef)
                {
                    // The prefab handle is released once all copies exist.
                    assetRef.Release(); 
                    assetRef = null;
                }
                // The lines are lifted to height 11 with the root and stay hidden until
                // ShowGridMap turns them on.
                planeRoot.transform.position = new Vector3(0, 11f, 0);
                
                planeRoot.SetActive(false);
            }
        }
    }

    void InstanceLine(UnityEngine.Object assetRef, int x, int y, Vector3 offset, Quaternion offsetQua, int len)
    {
        // Places a copy at node (x, y) plus offset under planeRoot and stretches it along local x
        // to len tiles, scaled by Tilesize relative to Tilesize_Standard.
        Vector3 v = new Vector3(Map[x, y].v3x, Map[x, y].v3y, Map[x, y].v3z) + offset;
        GameObject line = GameObject.Instantiate(assetRef, v, offsetQua) as GameObject;
        line.transform.parent = planeRoot.transform;
        // Build terrain is One Unit 
        line.transform.localScale = new Vector3(len * (Tilesize / (float)Tilesize_Standard), 1, 1);
    }
    
    public void PrintMap()
    {
    	// Logs the grid row by row, each node through ToString, with a divider after every row.
    	if (Map == null) {
    			Logger.LogMsg(" Map is Null for print! ");
    			return;
    	}
    	string result = string.Empty;
    	int cw = Map.GetLength(0);
    	int ch = Map.GetLength(1);
    	for (int h = 0; h < ch; h++) {
    			for (int w = 0; w < cw; w++) {
    					if (Map[w,h] == null) {
    							Logger.LogMsg(" Map[" + w + "," + h  + "] is Null!");
    							continue;
    					}
    					result += Map[w, h].ToString() + " | ";
    			}
    			result += "------------------------------------\r\n";
    	}
    	Logger.LogMsg(result);
    }
    
}

/// <summary>
///  GridPathNode
/// </summary>
public class GridPathNode
{
	/// <summary>
	/// usedBy value for a node that no user holds.
	/// </summary>
	public const int FREEID = -1;
    // 本地地图网格的坐标：行 x, 列y .
	public int x;
	/// <summary>
	/// y counts rows toward smaller world z from MapStartPosition, and x counts columns along world
	/// x, matching Map[x, y].
	/// </summary>
	public int y;
	/// <summary>
	/// World position of the node centre; Create2DMap sets v3y to 0.
	/// </summary>
	public float v3y;
	public float v3x;
	public float v3z;
	/// <summary>
	/// Only Id.
	/// </summary>
	public int ID;
	/// <summary>
	/// father node
	/// </summary>
	public GridPathNode parent = null;
	public bool walkable = true;
	
	/// <summary>
	/// Id of the user holding this node, or FREEID; written by UseNode and ReleaseNode.
	/// </summary>
	public int usedBy = FREEID;

	/// <summary>
	/// The argument order differs from the field order: aY is world height, and aX and aZ come
	/// after the ID.
	/// </summary>
	public GridPathNode(int indexX, int indexY, float aY, int idValue, float aX, float aZ, bool w, GridPathNode p = null)
	{
		x = indexX;
		y = indexY;
		v3y = aY;
		ID = idValue;
		v3x = aX;
		v3z = aZ;
		parent = p;
		walkable = w;
		usedBy = FREEID;
	}
	
	public override string ToString() {
		return "x:" + x + ";  y:" + y + ";  ID:" + ID + ";  usedBy:" + usedBy;
	}
}
