/*
 * Builds and keeps the board for one level. Start gets the level file name from the object tagged
 * SystemManagement, InitGrid loads that XML into a Grid, and DrawGrid fits a square board to the
 * screen, draws its lines and spawns one prefab for each occupied cell. DrawGrid also sets locX,
 * locY, ppcWidth and ppcHeight, the shared layout that GetCellIndex and GetCellPossition use to
 * convert between screen pixels and cells, so those two give useful results only after Start. The
 * other public methods rewrite grid.myGrid as pieces move, hop through whirls or die, and keep the
 * move and score texts current.
 */
using UnityEngine;
using System;
using System.Xml;
using System.IO;

public class Level : MonoBehaviour
{

    public int col = 10;
    public int row = 10;
    /// <summary>
    /// Both are overwritten by DrawGrid from the screen size, so values set here do not change the
    /// layout.
    /// </summary>
    public int widthGrid = 600;
    public int heightGrid = 600;

    public GameObject[] backgrounds;
    public GameObject[] bg_grids;
    public GameObject effect_bg;

    public Grid grid;
    public int curLevel;
    public int curStage;
    public int maxMove;
    public int countSteps;
    public string nameStage;

    public GameObject EmptyPrefab;
    public GameObject[] ListObjects;
    public GameObject line_draw;

    Transform _transform;
    Camera _MainCamera;
    GameLogicSytem gameLogic;

    /// <summary>
    /// Screen-pixel position of the board's lower-left corner and the pixel size of one cell, all
    /// written by DrawGrid; Unity screen y grows upward, so cell row 0 is the bottom row.
    /// </summary>
    public int locX;
    public int locY;
    public int ppcWidth;
    public int ppcHeight;
    private string NameXML;
    public GUIText txt_level;
    public GUIText txt_moved;
    public GUIText txt_score;
    public Texture homeImg;

    // Use this for initialization
    void Start ()
    {
        _transform = this.transform;
        _MainCamera = Camera.main;
        
        //Instance GameLogicSystem
        GameObject _system = GameObject.FindGameObjectWithTag("SystemManagement");
        if (_system)
        {
            gameLogic = _system.GetComponent<GameLogicSytem>();
        }
        NameXML = gameLogic.NameXML;

        // InitGrid has to come first: LoadLevel sets curStage and fills grid.myGrid, and DrawGrid
        // uses both to pick the background and spawn pieces.
        InitGrid();
        DrawGrid();
        txt_level.text = gameLogic.levelIndex.ToString();
    }

    void OnGUI()
    {
        // OnGUI runs at least once per frame, so the score shown follows gameLogic.score without
        // any other update call.
        txt_score.text = "Total Score: " + gameLogic.score;
        if (GUI.Button(new Rect(Screen.width - 100, 0f, 200f, 200f), homeImg, GUIStyle.none))
        {

            Application.LoadLevel("1_Loading");
        }
    }

	/// <summary>
	/// PlayerControl calls this for each step, each whirl hop and each shot, so all three count as
	/// moves.
	/// </summary>
	public void SetCountSteps ()
	{
		countSteps++;
        txt_moved.text = "Moved: " + countSteps;
	}

	#region Process Cell
	public Vector2 GetCellIndex(Vector3 pointScreen)
	{
		Vector2 indexCell = new Vector2();
        // The board origin is subtracted first, then integer division by the cell size gives the
        // index: with locX 280 and ppcWidth 72, a tap at x 430 gives (430 - 280) / 72 = 2. Integer
        // division truncates toward zero, so a point less than one cell left of or below the board
        // still gives 0, and points farther out give negative indices.
        indexCell.x = (int)(pointScreen.x - locX) / ppcWidth;
        indexCell.y = (int)(pointScreen.y - locY) / ppcHeight;
		return indexCell;
	}

	public Vector3 GetCellPossition(Vector2 index)
	{
		Vector3 point = Vector3.zero;
        // Returns the screen-pixel center of a cell, the inverse of GetCellIndex: with locX 280
        // and ppcWidth 72, column 2 maps to 280 + 144 + 36 = 460, and GetCellIndex at x 460 gives
        // 2 again.
        point.x = (int)(locX + index.x * ppcWidth + ppcWidth / 2);
        point.y = (int)(locY + index.y * ppcHeight + ppcHeight / 2);
        
		return point;
	}
	#endregion

	#region Setting Grid
	/// <summary>
	/// Returns (-1, -1) unless the given cell holds a whirl. Otherwise it picks a random cell with
	/// value 0 or less and no value 2 to 5 within three cells. The loop has no exit if no such cell
	/// exists.
	/// </summary>
	public Vector2 GetNewRandom(Vector2 curNextIndex)
	{
		Vector2 newIndex = new Vector2(-1f, -1f);

		int x = (int)curNextIndex.x;
		int y = (int)curNextIndex.y;
		if(grid.myGrid[x, y] == (int)Grid.CellType.Whirl) 
		{
			x = -1;
			y = -1;
			do{
                // The int overload of Random.Range excludes its upper bound, so x and y cover the
                // whole grid.
                x = UnityEngine.Random.Range(0, grid.lenX);
                y = UnityEngine.Random.Range(0, grid.lenY);

                //check near other enemies and this form not suit to random
                if (!CheckNearEnemies(x, y))
                {
                    // Marking x as -1 rejects this candidate; the while condition tests x < 0
                    // first and stops there, so myGrid is never read at index -1.
                    x = -1;
                }
			} while (x < 0 || y < 0 || grid.myGrid[x, y] > 0);
            newIndex = new Vector2(x, y);
		}

		return newIndex;
	}

    bool CheckNearEnemies(int x, int y)
    {
        // Scans a 7 by 7 square around (x, y), clamped to the grid: for x = 1 on a 10-wide grid,
        // columns run from 1 - 3 = -2, clamped to 0, through 4. The square includes (x, y) itself.
        int range = 3;
        int left_x = x - range;
        int right_x = x + range;

        int top_y = y - range;
        int bot_y = y + range;

        if (left_x < 0) left_x = 0;
        if (right_x > grid.lenX - 1) right_x = grid.lenX - 1;

        if (top_y < 0) top_y = 0;
        if (bot_y > grid.lenY - 1) bot_y = grid.lenY - 1;

        for (int m = left_x; m <= right_x; m++)
            for (int n = top_y; n <= bot_y; n++)
            {
                if (grid.myGrid[m, n] > (int)Grid.CellType.Player && grid.myGrid[m, n] < (int)Grid.CellType.Enemy5)
                {
                    return false;
                }
            }
        return true;
    }

    /// <summary>
    /// Clears the old cell, or writes the whirl back when flagRandom is set so a teleport cell
    /// survives the player leaving it. A target holding the player, an island or rubble keeps its
    /// value; any other value is replaced by type. nextIndex must lie inside the grid or the
    /// indexing throws.
    /// </summary>
    public void UpdateGrid(Vector2 curIndex, Vector2 nextIndex, int type, bool flagRandom = false)
	{
		// Finding curIndex by scanning the whole grid instead of indexing it means a curIndex
		// outside the grid changes nothing rather than throwing.
		for(int u = 0; u < grid.lenX; u++)
		{
			for(int v = 0; v < grid.lenY; v++)
			{
				if(u == curIndex.x && v == curIndex.y)
				{
                    if(flagRandom)
                        grid.myGrid[u, v] = (int)Grid.CellType.Whirl;
                    else
					    grid.myGrid[u, v] = (int)Grid.CellType.Empty;
				}
			}
		}

		// Read after the old cell was written, so when nextIndex equals curIndex this sees the
		// Empty or Whirl value just stored and replaces it with type.
		int nextCol = grid.myGrid[(int)nextIndex.x, (int)nextIndex.y];
		//check collision player with enemy or enemy with enemy
		if (nextCol == (int)Grid.CellType.Player) 
		{
		}
		//NO still here another enemy
		else if (nextCol == (int)Grid.CellType.Rubble || nextCol == (int)Grid.CellType.Island) 
		{
		}
		//Normal, update my grid
		else 
		{
			grid.myGrid[(int)nextIndex.x, (int)nextIndex.y] = type;
		}
	}

    /// <summary>
    /// Same scan as in UpdateGrid: an index outside the grid matches no cell and is ignored.
    /// PlayerControl uses it to clear the player's start cell before a whirl hop.
    /// </summary>
    public void ResetValueCell(Vector2 curIndex)
    {
        for (int u = 0; u < grid.lenX; u++)
        {
            for (int v = 0; v < grid.lenY; v++)
            {
                if (u == curIndex.x && v == curIndex.y)
                {
                    grid.myGrid[u, v] = (int)Grid.CellType.Empty;
                }
            }
        }
    }

    /// <summary>
    /// Indexes directly, unlike ResetValueCell, so an index outside the grid throws.
    /// </summary>
    public void SetValueDeath(Vector2 curIndex, int type)
    {
        grid.myGrid[(int)curIndex.x, (int)curIndex.y] = type;
    }

	void InitGrid()
	{
		//create new grid 10x10
		grid = new Grid();
        grid.lenX = col;
        grid.lenY = row;
		grid.Start();

        LoadLevel(NameXML);
        
	}

	void DrawGrid()
    {
        GameObject line, bg;
        Vector3 pos, pos1, pos2;
        LineRenderer _line;
        int i = 0;

        if (Screen.orientation == ScreenOrientation.LandscapeLeft || Screen.orientation == ScreenOrientation.LandscapeRight)
        {
            // The board is a square whose side is the screen height in landscape and the width
            // otherwise, rounded down to a multiple of 10: a 1280 by 720 landscape screen gives
            // 720.
            heightGrid = widthGrid = (Screen.height/10)*10;
        }
        else
        {
            heightGrid = widthGrid = (Screen.width/10)*10;
        }

        // Centers the board: on 1280 by 720, locX = (1280 - 720) / 2 = 280 and locY = 0, and a 10
        // by 10 grid then gets 72-pixel cells. Integer division drops any remainder, so on other
        // grid sizes the cells can cover a few pixels less than widthGrid.
        locX = (Screen.width - widthGrid) / 2;
        locY = (Screen.height - heightGrid) / 2;

        ppcWidth = widthGrid / grid.lenX;
        ppcHeight = heightGrid / grid.lenY;

        // LoadLevel clamps curStage to 1 through 7, so this reads index 0 to 6, and backgrounds
        // needs an entry for each stage a level file uses.
        bg = Instantiate(backgrounds[curStage - 1], _transform.position, Quaternion.identity) as GameObject;
        bg.GetComponent<SpriteRenderer>().sortingOrder = 0;
        bg.transform.parent = _transform;
        // Lines sit 5 units off the level's z, while spawned pieces use the level's z itself, so
        // the two get separate depths.
        int locz_line = -5;

        // Each line is one instance of the line_draw prefab whose LineRenderer spans the full
        // board; the endpoints are converted from screen pixels to world space and their z is then
        // replaced with the line depth. Loop bounds are inclusive so both outer edges are drawn, j
        // = 0 at locY and the last one ppcHeight times the count above it.
        for (int j = 0; j <= grid.lenX; j++)
        {
            //HORIZONTAL line
            pos = new Vector3(locX + widthGrid / 2, locY + ppcHeight * j, _transform.position.z);
            pos = _MainCamera.ScreenToWorldPoint(pos);
            pos.z = _transform.position.z + locz_line;

            line = Instantiate(line_draw, pos, Quaternion.identity) as GameObject;
            line.transform.parent = _transform;
            _line = line.GetComponent<LineRenderer>();

            pos1 = new Vector3(locX, locY + ppcHeight * j, _transform.position.z);
            pos1 = _MainCamera.ScreenToWorldPoint(pos1);
            pos1.z = _transform.position.z + locz_line;

            pos2 = new Vector3(locX + widthGrid, locY + ppcHeight * j, _transform.position.z);
            pos2 = _MainCamera.ScreenToWorldPoint(pos2);
            pos2.z = _transform.position.z + locz_line;

            _line.SetPosition(0, pos1);
            _line.SetPosition(1, pos2);
        }

        for (int k = 0; k <= grid.lenY; k++)
        {
            //VECTICAL line
            pos = new Vector3(locX + ppcWidth * k, locY + heightGrid / 2, _transform.position.z);
            pos = _MainCamera.ScreenToWorldPoint(pos);
            pos.z = _transform.position.z + locz_line;

            line = Instantiate(line_draw, pos, Quaternion.identity) as GameObject;
            line.transform.parent = _transform;
            _line = line.GetComponent<LineRenderer>();

            pos1 = new Vector3(locX + ppcWidth * k, locY, _transform.position.z);
            pos1 = _MainCamera.ScreenToWorldPoint(pos1);
            pos1.z = _transform.position.z + locz_line;

            pos2 = new Vector3(locX + ppcWidth * k, locY + heightGrid, _transform.position.z);
            pos2 = _MainCamera.ScreenToWorldPoint(pos2);
            pos2.z = _transform.position.z + locz_line;

            _line.SetPosition(0, pos1);
            _line.SetPosition(1, pos2);
        }

        for (int x = 0; x < grid.lenX; x++)
        {
            for (int y = 0; y < grid.lenY; y++)
            {
                //Position in world
                Vector3 point3D = new Vector3(locX + ppcWidth * x + ppcWidth / 2, locY + ppcHeight * y + ppcHeight / 2, _transform.position.z);
                point3D = _MainCamera.ScreenToWorldPoint(point3D);
                point3D.z = _transform.position.z;

                int Col = grid.myGrid[x, y];
                //Instance object prefabs
                //Player
                if (Col > 0)
                {
                    if (Col < 1 || Col > ListObjects.Length)
                    {
                        Debug.LogWarning("The 'Type' in XML is out of range!");
                        // Only this cell is skipped.
                        continue;
                    }
                    // Cell values map to prefabs by value minus one: value 1 uses ListObjects[0]
                    // and is named Player, values 2 to 6 become Enemy1 to Enemy5, and higher
                    // values keep the prefab's clone name. Value 3, for example, spawns
                    // ListObjects[2] as Enemy2 plus a suffix.
                    Col = Col - 1;
                    // i counts every spawned piece, the player included, so each enemy name gets a
                    // different suffix.
                    i = i + 1;
                    GameObject obj = Instantiate(ListObjects[Col], point3D, Quaternion.identity) as GameObject;
                    obj.transform.parent = _transform;
                    if (Col == 0)
                    {
                        obj.name = "Player";
                    }
                    else if (Col < 6)
                    {
                        obj.name = "Enemy" + Col + "_" + i;

                    }

                    // Every prefab in ListObjects needs a Cell component; adding 1 back to the
                    // enum restores the cell's grid value, so value 3 gives Col 2 and then type 3.
                    Cell _cell = obj.GetComponent<Cell>();
                    _cell.cellIndex = new Vector2(x, y);
                    _cell.type = (Grid.CellType)Col + 1;
                }
            }
        }
    }

    public bool LoadLevel(string nameFile)
    {
        // nameFile is a path under a Resources folder without the file extension, as
        // Resources.Load expects. Only the first level element's attributes are read, and a
        // missing idLevel, idStage, maxMove or nameStage attribute, or a non-numeric number,
        // throws.
        TextAsset xmlText = Resources.Load(nameFile, typeof(TextAsset)) as TextAsset;
        XmlDocument xmlDoc = LoadXmlFromResource(xmlText);
        XmlNodeList topNodeList = xmlDoc.GetElementsByTagName("level");

        curLevel = int.Parse(topNodeList[0].Attributes["idLevel"].Value);
        curStage = int.Parse(topNodeList[0].Attributes["idStage"].Value);
        // An idStage of 0 becomes 1 and 9 becomes 7, which keeps DrawGrid's background index in
        // range.
        if (curStage < 1) curStage = 1;
        if (curStage > 7) curStage = 7;
        maxMove = int.Parse(topNodeList[0].Attributes["maxMove"].Value);
        nameStage = topNodeList[0].Attributes["nameStage"].Value;
        grid.SetValueFromXML(xmlDoc);

        return true;
    }

    public void SaveLevel(string nameFile, XmlDocument m_xmlDoc)
    {

        // The file is written only if it already exists at this path; a name with no file there
        // writes nothing and reports nothing.
        string filepath = Application.dataPath + "/Resources/" + nameFile + ".xml";
        WriteXmlToRecource(filepath, m_xmlDoc);
    }

    private XmlDocument LoadXmlFromResource(TextAsset xmlFile)
    {
        MemoryStream _strAsMemoryStream = new MemoryStream(xmlFile.bytes);
        XmlReader _read = XmlReader.Create(_strAsMemoryStream);
        XmlDocument _xmlDoc = new XmlDocument();
        try
        {
            // A parse error is logged and the document is returned anyway, possibly empty, so
            // LoadLevel then finds no level element.
            _xmlDoc.Load(_read);
        }
        catch (Exception e)
        {
            Debug.Log("Error loading " + xmlFile.name + ":\n" + e);
        }
        return _xmlDoc;
    }

    private void WriteXmlToRecource(string filepath, XmlDocument xmlDoc)
    {

        if (File.Exists(filepath))
        {

            // Passing false overwrites the existing file instead of appending to it.
            using (TextWriter sw = new StreamWriter(filepath, false, System.Text.Encoding.UTF8))
            {
                xmlDoc.Save(sw);
            }
        }
    }
    #endregion
}
