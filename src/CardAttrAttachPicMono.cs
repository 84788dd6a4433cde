/*
 * Picks a card's rank background texture, foreground overlay and up to three add-icon stars from a
 * level, star, quality, solCount and grade, some of which can be ignored. Start builds one id
 * string per row of the parallel tables, and ReFresh looks up the current values' id among them.
 * The matching row index selects the background path in sprNames_jp. SetInfo can run before Start:
 * it only stores the values, and Start then does the first refresh.
 */
using UnityEngine;
using System.Collections.Generic;
public class CardAttrAttachPicMono : MonoBehaviour
{
    public UITextureWrap spr;
    public UITextureWrap foreSpr;
    /// <summary>
    /// Per-row table, read only when ignoreLevel is false; stars and solCounts work the same way
    /// with their own flags, and then each needs at least as many entries as sprNames.
    /// </summary>
    public int[] levels;
    public int[] stars;
    /// <summary>
    /// Row i of qualitys and grades together describes row i: quality 1 to 5 in blocks of six, each
    /// block holding grades 0 to 5.
    /// </summary>
    public int[] qualitys = new int[]{
		1, 1, 1, 1, 1, 1,
		2, 2, 2, 2, 2, 2,
		3, 3, 3, 3, 3, 3,
		4, 4, 4, 4, 4, 4,
		5, 5, 5, 5, 5, 5
	};


    public int[] grades = new int[]{
        0, 1, 2, 3, 4, 5,
        0, 1, 2, 3, 4, 5,
        0, 1, 2, 3, 4, 5,
        0, 1, 2, 3, 4, 5,
        0, 1, 2, 3, 4, 5
    };

    /// <summary>
    /// Indexed directly by quality; quality 0 and any quality of 5 or more give an empty texture
    /// name.
    /// </summary>
    private string[] foreName_jp = new string[] {
        string.Empty,
        "Role/RoleBg/gui_Rank_foreground_white",
        "Role/RoleBg/gui_Rank_foreground_green",
        "Role/RoleBg/gui_Rank_foreground_blue",
        "Role/RoleBg/gui_Rank_foreground_purple"
	};
	
	/// <summary>
	/// Indexed by quality like foreName_jp; qualities 0 and 1 give an empty sprite name for the
	/// stars.
	/// </summary>
	public string[] starName_jp = new string[] {
        string.Empty,
        string.Empty,
        "green_add",
        "blue_add",
        "purple_add"
	};
	
	/// <summary>
	/// Background path for each row; ReFresh indexes it with the position of the matching id in
	/// record.
	/// </summary>
	private string[] sprNames_jp = new string[]{
        "Role/RoleBg/gui_Rank_background_white",
        "Role/RoleBg/gui_Rank_background_white",
        "Role/RoleBg/gui_Rank_background_white",
        "Role/RoleBg/gui_Rank_background_white",
        "Role/RoleBg/gui_Rank_background_white",
        "Role/RoleBg/gui_Rank_background_white",
        "Role/RoleBg/gui_Rank_background_green",
        "Role/RoleBg/gui_Rank_background_green",
        "Role/RoleBg/gui_Rank_background_green",
        "Role/RoleBg/gui_Rank_background_green",
        "Role/RoleBg/gui_Rank_background_green",
        "Role/RoleBg/gui_Rank_background_green",
        "Role/RoleBg/gui_Rank_background_blue",
        "Role/RoleBg/gui_Rank_background_blue",
        "Role/RoleBg/gui_Rank_background_blue",
        "Role/RoleBg/gui_Rank_background_blue",
        "Role/RoleBg/gui_Rank_background_blue",
        "Role/RoleBg/gui_Rank_background_blue",
        "Role/RoleBg/gui_Rank_background_purple",
        "Role/RoleBg/gui_Rank_background_purple",
        "Role/RoleBg/gui_Rank_background_purple",
        "Role/RoleBg/gui_Rank_background_purple",
        "Role/RoleBg/gui_Rank_background_purple",
        "Role/RoleBg/gui_Rank_background_purple",
        "Role/RoleBg/gui_Rank_background_orange",
        "Role/RoleBg/gui_Rank_background_orange",
        "Role/RoleBg/gui_Rank_background_orange",
        "Role/RoleBg/gui_Rank_background_orange",
        "Role/RoleBg/gui_Rank_background_orange",
        "Role/RoleBg/gui_Rank_background_orange"
};
    public bool ignoreSolCount = true;
    /// <summary>
    /// Start uses only this array's length, to set how many rows record gets; the names themselves
    /// are not read in this class.
    /// </summary>
    public string[] sprNames = new string[]{
        "gui_Rank_background_white",
        "gui_Rank_background_white",
        "gui_Rank_background_white",
        "gui_Rank_background_white",
        "gui_Rank_background_white",
        "gui_Rank_background_white",
        "gui_Rank_background_green",
        "gui_Rank_background_green",
        "gui_Rank_background_green",
        "gui_Rank_background_green",
        "gui_Rank_background_green",
        "gui_Rank_background_green",
        "gui_Rank_background_blue",
        "gui_Rank_background_blue1",
        "gui_Rank_background_blue2",
        "gui_Rank_background_blue3",
        "gui_Rank_background_blue4",
        "gui_Rank_background_blue5",
        "gui_Rank_background_purple",
        "gui_Rank_background_purple1",
        "gui_Rank_background_purple2",
        "gui_Rank_background_purple3",
        "gui_Rank_background_purple4",
        "gui_Rank_background_purple5",
        "gui_Rank_background_orange",
        "gui_Rank_background_orange",
        "gui_Rank_background_orange",
        "gui_Rank_background_orange",
        "gui_Rank_background_orange",
        "gui_Rank_background_orange",
};

    /// <summary>
    /// With these defaults only quality and grade go into the ids.
    /// </summary>
    public bool ignoreLevel = true;
    public bool ignoreStar = true;
    public bool ignoreQua;
    public bool ignoreGrade;
    public int[] solCounts;
    [HideInInspector]
    public int level;
    [HideInInspector]
    public int star;
    [HideInInspector]
    public int quality;
    [HideInInspector]
    public int solCount;
    [HideInInspector]
    public int grade;


    /// <summary>
    /// One id per table row, in row order; it stays null until Start runs, and ReFresh does nothing
    /// while it is null.
    /// </summary>
    private List<string> record;
    public void SetInfo(int level, int star, int quality, int solCount, int grade)
    {
        this.level = level;
        this.star = star;
        this.quality = quality;
        this.solCount = solCount;
        this.grade = grade;
        ReFresh();
    }
    /// <summary>
    /// Without a background target, Start returns before building record, and so every later
    /// ReFresh returns early.
    /// </summary>
    void Start()
    {
        if (null == spr)
        {
            ZensaRix.Util.Logger.Assert(false, " target UISprite is Null! ");
            return;
        }

        record = new List<string>();
        for (int i = 0, j = sprNames.Length; i < j; i++)
        {
            // A field's value is replaced by 0 when it is ignored, but GetId drops ignored parts
            // anyway, so that 0 never shows up in the id.
            record.Add(GetId(ignoreLevel ? 0 : levels[i], ignoreStar ? 0 : stars[i], ignoreQua ? 0 : qualitys[i], ignoreGrade ? 0 : grades[i], ignoreSolCount ? 0 : solCounts[i]));
        }
        ReFresh();
    }

    /// <summary>
    /// Ends quietly if no row matches the current values, which leaves the textures unchanged.
    /// </summary>
    void ReFresh()
    {
        if (null == record || 0 >= record.Count || !record.Contains(GetId()))
        {
            return;
        }
        spr.isAsyncLoad =false;

        // IndexOf returns the first matching row. Example: quality 2, grade 3 gives id
        // "20003000000", which matches row 9 (qualitys[9]=2, grades[9]=3), so the green background
        // is used.
        spr.textureFileName = sprNames_jp[record.IndexOf(GetId())];

		if (foreSpr!=null) {
			foreSpr.isAsyncLoad =false;
			foreSpr.textureFileName = quality < foreName_jp.Length ? foreName_jp[quality] : string.Empty;
		}
		
		
		// The star block runs only if this object has an Icon_add child, and then it expects
		// star0, star1 and star2 under it.
		if(transform.Find("Icon_add")!=null){
            string starName = quality < starName_jp.Length ? starName_jp[quality] : string.Empty;
            transform.Find("Icon_add/star0").GetComponent<UISprite>().spriteName = starName;
            transform.Find("Icon_add/star1").GetComponent<UISprite>().spriteName = starName;
            transform.Find("Icon_add/star2").GetComponent<UISprite>().spriteName = starName;

			// Shows the first `grade` stars: grade 2 turns on star0 and star1, and grade 3 or more
			// turns on all three.
			for(int i=0;i<3;i++){
				if(i<grade){
					transform.Find("Icon_add/star"+i).gameObject.SetActive(true);
				}
				else{
					transform.Find("Icon_add/star"+i).gameObject.SetActive(false);
				}
			}
		}

    }
    public string GetId()
    {
        return GetId(level, star, quality, grade, solCount);
    }
    /// <summary>
    /// Joins the decimal strings of the scaled parts that are not ignored, with no separator:
    /// quality ×1000, then grade ×1000000. For example, quality 2 and grade 3 give "2000" +
    /// "3000000".
    /// </summary>
    public string GetId(int alevel, int aStar, int aQua, int grade, int solCount)
    {
        return (ignoreLevel ? string.Empty : alevel.ToString()) + (ignoreStar ? string.Empty : (aStar * 100).ToString()) + (ignoreQua ? string.Empty : (aQua * 1000).ToString()) + (ignoreSolCount ? string.Empty : (solCount * 10000).ToString()) + (ignoreGrade ? string.Empty : (grade * 1000000).ToString()); ;
    }

}
