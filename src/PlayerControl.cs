/*
 * Drives the player piece turn by turn. Update runs one of three modes: moving two bullets toward
 * their target cells, moving the player toward a chosen cell, or, when idle, turning a mouse press
 * or new touch into a cell index for ControlMoveIndex, which starts a step to a neighboring empty
 * or whirl cell, or a shot when the player's own cell is chosen. When a step lands the Level grid
 * is updated; when a shot lands the enemies on its target cells are told to die. Either way
 * MoveAllEnemy then calls StartCalculator on every Enemy-tagged object, and MoveAllEnemiesNow
 * releases them together once it has been called as many times as there are enemies. Input is
 * accepted only while every enemy's GetStatusAction is true, and the level advances when no
 * Enemy-tagged object remains.
 */
using UnityEngine;

/// <summary>
/// Start reads this source through the audio property, and the step and shot sounds play on it.
/// </summary>
[RequireComponent(typeof(AudioSource))]

public class PlayerControl : MonoBehaviour
{
    /// <summary>
    /// Each value names a pair of opposite directions, and ShootBullet fires one bullet each way
    /// along that line. PlayAnimation sets it perpendicular to the last step: a step along x
    /// selects Dir_00_180, which ShootBullet scans along y, and a step along y selects Dir_90_270,
    /// scanned along x. Before any step it holds Dir_00_180, the enum default.
    /// </summary>
    public enum Dir_Player
    {
        Dir_00_180,
        Dir_45_255,
        Dir_90_270,
        Dir_135_315,
    }

    public float speed = 3f;
	public GameObject effect_touch;
    public GameObject bullet_ball;
    public GameObject splash_explosion;

	/// <summary>
	/// World-space distance at which a bullet counts as arrived, and the seconds a splash effect
	/// lives.
	/// </summary>
	private const float BULLET_DISTANCE = 0.1f;
	private const float SPLASH_LIFE = 1.2f;

	#region Global variable
	/// <summary>
	/// World-space target of the current step and its cell; curNextIndex becomes cell.cellIndex
	/// only once the step lands.
	/// </summary>
	Vector3 posDestination;
	Vector2 curNextIndex = Vector2.zero;

	/// <summary>
	/// Bullets in flight and their world and cell targets; a side that fires no bullet keeps its
	/// target at the player's own cell.
	/// </summary>
	GameObject bullet_left;
    GameObject bullet_right;
    Vector3 posDesLeft;
    Vector3 posDesRight;
    Vector2 idxDesLeft;
    Vector2 idxDesRight;

	bool isMoving = false;
    /// <summary>
    /// Counts MoveAllEnemiesNow calls in the current enemy turn; MoveAllEnemy resets it when a turn
    /// starts.
    /// </summary>
    int countEnemyAlready = 0;
    bool isShooting = false;
    public bool isAction = true;
    bool isWin = false;
    /// <summary>
    /// True while the player is hopping between whirl cells; it lets ControlMoveIndex accept a
    /// target more than one cell away and makes UpdateGrid restore the whirl the player leaves.
    /// </summary>
    private bool flagRandom = false;

    Dir_Player dir_player;

	public AudioClip audioMoveGood;
	public AudioClip audioShoot;

	Level level;
	Cell cell;


	public Animator anim;
	AudioSource audioSrc;


    GameLogicSytem gameLogic;
    GameAudioSystem audioSystem;
    public GameObject arrowHelp;
	#endregion

	#region Default unity function
	// Use this for initialization
	void Start()
	{
		posDestination = transform.position;

        // The player must be a child of the Level object, as DrawGrid makes it; without that
        // parent, level stays null and ControlMove refuses input.
        Transform LevelTransform = transform.parent;
        if (LevelTransform)
        {
            level = LevelTransform.GetComponent<Level>();
        }

        cell = transform.GetComponent<Cell>();
        audioSrc = audio;

		//Instance GameLogicSystem
		GameObject _system = GameObject.FindGameObjectWithTag("SystemManagement");
		if (_system)
		{
			gameLogic = _system.GetComponent<GameLogicSytem>();
            audioSystem = _system.GetComponent<GameAudioSystem>();
		}
        arrowHelp.SetActive(true);
	}

	// Update is called once per frame
	void Update()
	{

		// Only one mode runs per frame: bullets in flight take priority over a step, and input is
		// read only when neither is active.
		if (isShooting)
		{   
            float distanceLeft = 0f;
            float distanceRight = 0f;
            if (bullet_left)
            {
                Vector3 direction_ball = posDesLeft - bullet_left.transform.position;
                // Translate moves by a fixed fraction of the remaining distance each frame, along
                // the main camera's axes: with speed 3 at 60 frames per second that is 3 / 2 / 60
                // = 2.5 percent, so the bullet slows as it nears and is finished off by the
                // BULLET_DISTANCE test.
                bullet_left.transform.Translate(direction_ball * Time.deltaTime * speed / 2, Camera.main.transform);
                distanceLeft = Vector3.Distance(posDesLeft, bullet_left.transform.position);
                if (distanceLeft < BULLET_DISTANCE)
                {
                    // Skipping Play while the sound is already playing keeps two bullets landing
                    // together from restarting it.
                    if (!audioSystem.SplashExplosion.isPlaying)
                    {
                        audioSystem.SplashExplosion.Play();
                    }
                    GameObject splash = Instantiate(splash_explosion, posDesLeft, Quaternion.identity) as GameObject;
                    Destroy(splash, SPLASH_LIFE);
                    Destroy(bullet_left);
                }
            }

            if (bullet_right)
            {
                Vector3 direction_ball = posDesRight - bullet_right.transform.position;
                bullet_right.transform.Translate(direction_ball * Time.deltaTime * speed / 2, Camera.main.transform);
                distanceRight = Vector3.Distance(posDesRight, bullet_right.transform.position);
                if (distanceRight < BULLET_DISTANCE)
                {
                    if (!audioSystem.SplashExplosion.isPlaying)
                    {
                        audioSystem.SplashExplosion.Play();
                    }
                    GameObject splash = Instantiate(splash_explosion, posDesRight, Quaternion.identity) as GameObject;
                    Destroy(splash, SPLASH_LIFE);
                    Destroy(bullet_right);
                }
            }

            // Unity destroys objects at the end of the frame, so this test passes on the frame
            // after the last bullet lands; only then are the targets killed and the enemy turn
            // started. A side that fired nothing this shot holds null or an already destroyed
            // bullet, which also tests false.
            if (!bullet_left && !bullet_right)
            {
                isShooting = false;
                KillObjectWithIndex(idxDesLeft, idxDesRight);
                arrowHelp.SetActive(true);
            }else
                arrowHelp.SetActive(false);
		}
		else if(isMoving)
		{
            Vector3 direction = posDestination - transform.position;
            // Same fraction-per-frame approach at full speed: 3 / 60 = 5 percent of the remaining
            // gap per frame at 60 frames per second, until within 0.01.
            transform.Translate(direction * Time.deltaTime * speed, Camera.main.transform);
            if (Vector3.Distance(posDestination, transform.position) < 0.01f)
            {
                // check continue for bonus click like bubble
                Vector2 newIndex = level.GetNewRandom(curNextIndex);
                if (newIndex.x >= 0)
                {
                    level.ResetValueCell(cell.cellIndex);
                    cell.cellIndex = curNextIndex;
                    curNextIndex = newIndex;
                    flagRandom = true;
                    ControlMoveIndex(curNextIndex);
                }
                else
                {
                    isMoving = false;
                    // UpdateGrid still needs the old cell.cellIndex, so cellIndex is updated only
                    // after it; with flagRandom the cell left behind is written back as a whirl.
                    level.UpdateGrid(cell.cellIndex, curNextIndex, (int)cell.type, flagRandom);
                    if (flagRandom)
                    {
                        flagRandom = false;
                    }
                    cell.cellIndex = curNextIndex;
                    // Every completed step, a whirl chain included, gives the enemies one turn.
                    StartCoroutine("MoveAllEnemy");
                }

                arrowHelp.SetActive(true);
            }else
                arrowHelp.SetActive(false);
       
		}
		else
		{
			Vector3 pos = Vector3.zero;
			if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.OSXPlayer)
			{
				// GetMouseButton is true on every frame the button is held, so holding it starts a
				// new step as soon as the last one ends; touches react only on the frame they
				// begin. In the Unity editor neither player platform matches, so only the touch
				// branch is read.
				if (Input.GetMouseButton(0))
				{
					pos = Input.mousePosition;
					ControlMove(pos);
				}
			}
			else if (Input.touchCount > 0)
			{
				Touch t = Input.GetTouch(0);
                if (t.phase == TouchPhase.Began)
				{
					pos = t.position;
					ControlMove(pos);
				}
			}
		}
	}
    #endregion

    #region Check Player Win
    public void CheckPlayerWin()
    {
        StartCoroutine("PlayerWin");
    }

    private System.Collections.IEnumerator PlayerWin()
    {
        // Counts after a one-second wait; isWin stops this and MoveAllEnemy from both calling
        // SetNextLevel and reloading the scene.
        yield return new WaitForSeconds(1);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");

        if (enemies.Length == 0 && !isWin)
        {
            isWin = true;
            gameLogic.SetNextLevel();
            Application.LoadLevel(Application.loadedLevel);
        }
        yield return null;
    }
    #endregion

    #region Process move each enemy
    public System.Collections.IEnumerator MoveAllEnemy()
    {
        countEnemyAlready = 0;
        // Resumes on a later frame, so any object destroyed during the frame that started this
        // turn is already gone when enemies are searched.
        yield return new WaitForSeconds(0.01f);

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        
        if (enemies.Length <= 0 && !isWin)
        {
            isWin = true;
            gameLogic.SetNextLevel();
            Application.LoadLevel(Application.loadedLevel);
        }
        else
        {
            foreach (GameObject en in enemies)
            {
                AI ai_enemy = en.GetComponent<AI>();
                if (ai_enemy)
                {
                    // Each enemy starts its own calculation here; the moves themselves start from
                    // MoveAllEnemiesNow once it has been called once per enemy.
                    ai_enemy.StartCalculator();
                }
            }
        }

        yield return null;
    }

	public void MoveAllEnemiesNow()
	{
        // Works as a barrier: with three enemies the first two calls only count, and the third
        // calls StartMoveNow on all of them and resets the count. Enemies are searched again on
        // each call, so the target is the number present at that moment, and each one needs an AI
        // because this loop does not check for it.
        countEnemyAlready++;

        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        
        if (countEnemyAlready >= enemies.Length)
        {
            foreach (GameObject en in enemies)
            {
                AI ai_enemy = en.GetComponent<AI>();
                ai_enemy.StartMoveNow(); 
            }
            countEnemyAlready = 0;
        }
	}
    #endregion

    #region Function to support move
    /// <summary>
    /// Returns -1 for any index outside the grid and the stored value otherwise, so callers treat
    /// -1 as the end of the line.
    /// </summary>
    int CheckOutOffRange(int[,] colorGridTemp, int x, int y)
    {
        if(x < 0 || y < 0)
        {
            return -1;
        }
        if (x >= level.grid.lenX || y >=level.grid.lenY)
        {
            return -1;
        }


        return colorGridTemp[x, y];
    }
    #endregion

    #region Shooting function
    /// <summary>
    /// Looks up to three cells each way along the line chosen by dir_player. Each side keeps the
    /// last Empty cell passed and stops on the first cell above 0, which becomes its target
    /// whatever it holds; the grid edge also stops it. Example: player at (4,4) with Dir_00_180,
    /// (4,3) empty and (4,2) an enemy gives temp_left (4,2); at row 0 the first lookup is off-grid
    /// and temp_left stays (4,4).
    /// </summary>
    void ShootBullet()
    {
        int i;
        int curX = (int)cell.cellIndex.x;
        int curY = (int)cell.cellIndex.y;
        int _cell;
        bool flagNext = false;

        Vector2 temp_left = new Vector2(curX, curY);
        Vector2 temp_right = new Vector2(curX, curY);
        
        //DIR 00 - 180
        if (dir_player == Dir_Player.Dir_00_180)
        {
            flagNext = false;
            
            i = curY - 1;
            for (; i >= curY - 3; i--)
            {
                if (flagNext)
                    break;
                _cell = CheckOutOffRange(level.grid.myGrid, curX, i);
                if (_cell > 0)
                {
                    temp_left = new Vector2(curX, i);
                    flagNext = true;
                }
                if (_cell == (int)Grid.CellType.Empty)
                {
                    temp_left = new Vector2(curX, i);
                }
                if (_cell == -1) //Nothing to do
                { 
                    flagNext = true;
                }
            }

            flagNext = false;
            
            i = curY + 1;
            for (; i <= curY + 3; i++)
            {
                if (flagNext)
                    break;
                _cell = CheckOutOffRange(level.grid.myGrid, curX, i);
                if (_cell > 0)
                {
                    temp_right = new Vector2(curX, i);
                    flagNext = true;
                }
                if (_cell == (int)Grid.CellType.Empty)
                {
                    temp_right = new Vector2(curX, i);
                }
                if (_cell == -1) //Nothing to do
                {
                    flagNext = true;
                }
            }
        }
        
        //DIR 90 - 270
        if (dir_player == Dir_Player.Dir_90_270)
        {
            flagNext = false;
            
            // Here x varies and y stays fixed, the line PlayAnimation selects after a step along
            // y.
            i = curX - 1;
            for (; i >= curX - 3; i--)
            {
                if (flagNext)
                    break;
                _cell = CheckOutOffRange(level.grid.myGrid, i, curY);
                if (_cell > 0)
                {
                    temp_left = new Vector2(i, curY);
                    flagNext = true;
                }
                if (_cell == (int)Grid.CellType.Empty)
                {
                    temp_left = new Vector2(i, curY);
                }
                if (_cell == -1) //Nothing to do
                {
                    flagNext = true;
                }
            }

            flagNext = false;
            
            i = curX + 1;
            for (; i <= curX + 3; i++)
            {
                if (flagNext)
                    break;
                _cell = CheckOutOffRange(level.grid.myGrid, i, curY);
                if (_cell > 0)
                {
                    temp_right = new Vector2(i, curY);
                    flagNext = true;
                }
                if (_cell == (int)Grid.CellType.Empty)
                {
                    temp_right = new Vector2(i, curY);
                }
                if (_cell == -1) //Nothing to do
                {
                    flagNext = true;
                }
            }
        }

        //DIR 135 - 315
        if (dir_player == Dir_Player.Dir_135_315)
        {
            flagNext = false;

            // Diagonal scans move both indices together: step i checks (curX - i, curY - i) and
            // (curX + i, curY + i), so from (4,4) i = 3 reaches (1,1) and (7,7).
            i = 1;
            for (; i <= 3; i++)
            {
                if (flagNext)
                    break;
                _cell = CheckOutOffRange(level.grid.myGrid, curX - i, curY - i);
                if (_cell > 0)
                {
                    temp_left = new Vector2(curX-i, curY-i);
                    flagNext = true;
                }
                if (_cell == (int)Grid.CellType.Empty)
                {
                    temp_left = new Vector2(curX - i, curY - i);
                }
                if (_cell == -1) //Nothing to do
                {
                    flagNext = true;
                }
            }

            flagNext = false;

            i = 1;
            for (; i <= 3; i++)
            {
                if (flagNext)
                    break;
                _cell = CheckOutOffRange(level.grid.myGrid, curX + i, curY + i);
                if (_cell > 0)
                {
                    temp_right = new Vector2(curX + i, curY + i);
                    flagNext = true;
                }
                if (_cell == (int)Grid.CellType.Empty)
                {
                    temp_right = new Vector2(curX + i, curY + i);
                }
                if (_cell == -1) //Nothing to do
                {
                    flagNext = true;
                }
            }
        }

        //DIR 45 - 225
        if (dir_player == Dir_Player.Dir_45_255)
        {
            flagNext = false;

            // This diagonal runs the other way, checking (curX - i, curY + i) and (curX + i, curY
            // - i).
            i = 1;
            for (; i <= 3; i++)
            {
                if (flagNext)
                    break;
                _cell = CheckOutOffRange(level.grid.myGrid, curX - i, curY + i);
                if (_cell > 0)
                {
                    temp_left = new Vector2(curX - i, curY + i);
                    flagNext = true;
                }
                if (_cell == (int)Grid.CellType.Empty)
                {
                    temp_left = new Vector2(curX - i, curY + i);
                }
                if (_cell == -1) //Nothing to do
                {
                    flagNext = true;
                }
            }

            flagNext = false;

            i = 1;
            for (; i <= 3; i++)
            {
                if (flagNext)
                    break;
                _cell = CheckOutOffRange(level.grid.myGrid, curX + i, curY - i);
                if (_cell > 0)
                {
                    temp_right = new Vector2(curX + i, curY - i);
                    flagNext = true;
                }
                if (_cell == (int)Grid.CellType.Empty)
                {
                    temp_right = new Vector2(curX + i, curY - i);
                }
                if (_cell == -1) //Nothing to do
                {
                    flagNext = true;
                }
            }
        }

        posDesLeft = ConvertCellToPoint(temp_left);
        posDesRight = ConvertCellToPoint(temp_right);

        idxDesLeft = temp_left;
        idxDesRight = temp_right;
		// A side whose target is still the player's cell fires nothing; if neither side fires,
		// isShooting stays false and no enemy turn starts, though ControlMoveIndex has already
		// counted the move.
		if (temp_left != cell.cellIndex) 
		{
			bullet_left = Instantiate (this.bullet_ball, transform.position, Quaternion.identity) as GameObject;
            isShooting = true;
		}
        if (temp_right != cell.cellIndex)
        {
            bullet_right = Instantiate(this.bullet_ball, transform.position, Quaternion.identity) as GameObject;
            isShooting = true;
        }
    }

    /// <summary>
    /// Kills the enemy standing on each target cell whose value is above Player and not Rubble;
    /// the player, rubble and off-grid -1 are skipped. It then starts the enemy turn, so a shot uses
    /// a turn like a move.
    /// </summary>
    void KillObjectWithIndex(Vector2 idx1, Vector2 idx2)
    {
        // A side that fired no bullet keeps the player's own index, which holds the player's own
        // type and fails the test below.
        int value1 = CheckOutOffRange(level.grid.myGrid, (int)idx1.x, (int)idx1.y);
        int value2 = CheckOutOffRange(level.grid.myGrid, (int)idx2.x, (int)idx2.y);
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        if(value1 > (int)Grid.CellType.Player && value1 != (int)Grid.CellType.Rubble)
        {
            foreach (GameObject en in enemies)
            {
                Cell enemy_Cell = en.GetComponent<Cell>();
                if (enemy_Cell.cellIndex.x == idx1.x && enemy_Cell.cellIndex.y == idx1.y)
                {
                    AI   enemy_AI = en.GetComponent<AI>();
                    enemy_AI.KillMySeft(idx1);
                }
            }
        }

        if (value2 > (int)Grid.CellType.Player && value2 != (int)Grid.CellType.Rubble)
        {
            foreach (GameObject en in enemies)
            {
                Cell enemy_Cell = en.GetComponent<Cell>();
                if (enemy_Cell.cellIndex.x == idx2.x && enemy_Cell.cellIndex.y == idx2.y)
                {
                    AI enemy_AI = en.GetComponent<AI>();
                    enemy_AI.KillMySeft(idx2);
                }
            }
        }

        StartCoroutine("MoveAllEnemy");
    }
    #endregion

    #region Check state player is true or false
	void ControlMove(Vector3 pos)
    {
        if (!PlayerCanMove())
            return;

        if (level == null)
        {
            Debug.Log("return level Null");
            return;
        }
        
        Vector2 nextIndex = level.GetCellIndex(pos);
        
        ControlMoveIndex(nextIndex);
    }

	void ControlMoveIndex(Vector2 nextIndex)
	{
        if (!PlayerCanMove())
            return;

        // The larger per-axis distance decides the action: from (3,3), a tap on (4,2) has diffX 1
        // and diffY 1 and is a diagonal step, (3,3) itself is a shot, and (5,3) is ignored unless
        // a whirl hop set flagRandom.
        int diffX = (int)Mathf.Abs (cell.cellIndex.x - nextIndex.x);
        int diffY = (int)Mathf.Abs(cell.cellIndex.y - nextIndex.y);
        if (diffX > 1 || diffY > 1) 
        {
            if (flagRandom)
            {
                SetMovePlayer(nextIndex);
            }
        }
        // Move shoot
        else if (diffX == 0 && diffY == 0) 
        {
            // Shoot bullet
            if (!audioSrc.isPlaying)
            {
                // Reached only while this audio source is silent, so a tap on the player's cell
                // during the previous sound does nothing.
                level.SetCountSteps();
                audioSrc.clip = audioShoot;
                audioSrc.Play();

                ShootBullet();
            }
        }
        else
        {
            int _cell = CheckOutOffRange(level.grid.myGrid, (int)nextIndex.x, (int)nextIndex.y);
            // Steps only onto empty or whirl cells; off-grid cells return -1 and are refused.
            if (_cell == (int)Grid.CellType.Empty || _cell == (int)Grid.CellType.Whirl)
            {
                SetMovePlayer(nextIndex);
            }
        }
    }

    /// <summary>
    /// Counts the move, marks the target with a touch effect one unit off in z that is removed
    /// after 2 seconds, and sets isMoving so Update animates the step. PlayAnimation runs while
    /// cell.cellIndex still holds the start cell it compares against.
    /// </summary>
    void SetMovePlayer(Vector2 nextIndex)
    {
        level.SetCountSteps();
        posDestination = ConvertCellToPoint(nextIndex);
        GameObject splash = Instantiate(this.effect_touch, posDestination, Quaternion.identity) as GameObject;
        splash.transform.localPosition += new Vector3(0f, 0f, -1f);
        Destroy(splash, 2f);

        isMoving = true;
        PlayAnimation(nextIndex);
        curNextIndex = nextIndex;
        audioSrc.PlayOneShot(audioMoveGood);
    }

    bool PlayerCanMove()
    {
        // Every Enemy-tagged object must have an AI; one enemy not ready blocks input, and with no
        // enemies the player may always move.
        GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
        foreach (GameObject en in enemies)
        {
            AI enemy_AI = en.GetComponent<AI>();
            if (!enemy_AI.GetStatusAction())
                return false;
        }

        return true;
    }


    /// <summary>
    /// Keeps the player's own z so the Distance test in Update compares positions in one plane and
    /// can fall below 0.01.
    /// </summary>
    Vector3 ConvertCellToPoint(Vector2 cellIndex)
    {
        
        Vector3 pos = level.GetCellPossition(cellIndex);
        pos = Camera.main.ScreenToWorldPoint(pos);
        pos.z = transform.position.z;

        return pos;
    }

    /// <summary>
    /// Blend is set in eighths counterclockwise from +x: +x is 0, +x+y 0.125, +y 0.25, -x+y 0.375,
    /// -x 0.5, -x-y 0.625, -y 0.75, +x-y 0.875. A target equal to the current cell leaves Blend
    /// unchanged but still selects Dir_90_270.
    /// </summary>
    private void PlayAnimation(Vector2 nextIndex)
    {
        if (nextIndex.x == cell.cellIndex.x)
        {
            if(nextIndex.y > cell.cellIndex.y)
            {
                anim.SetFloat("Blend", 0.25f);
            }

            if (nextIndex.y < cell.cellIndex.y)
            {
                anim.SetFloat("Blend", 0.75f);
            }

            dir_player = Dir_Player.Dir_90_270;
        }

        if(nextIndex.x < cell.cellIndex.x)
        {
            if (nextIndex.y > cell.cellIndex.y)
            {
                anim.SetFloat("Blend", 0.375f);
                dir_player = Dir_Player.Dir_135_315;
            }

            if (nextIndex.y < cell.cellIndex.y)
            {
                anim.SetFloat("Blend", 0.625f);
                dir_player = Dir_Player.Dir_45_255;
            }

            if (nextIndex.y == cell.cellIndex.y)
            {
                anim.SetFloat("Blend", 0.5f);
                dir_player = Dir_Player.Dir_00_180;
            }
        }

        if(nextIndex.x > cell.cellIndex.x)
        {
            if (nextIndex.y > cell.cellIndex.y)
            {
                anim.SetFloat("Blend", 0.125f);
                dir_player = Dir_Player.Dir_45_255;
            }

            if (nextIndex.y < cell.cellIndex.y)
            {
                anim.SetFloat("Blend", 0.875f);
                dir_player = Dir_Player.Dir_135_315;
            }

            if (nextIndex.y == cell.cellIndex.y)
            {
                anim.SetFloat("Blend", 0.0f);
                dir_player = Dir_Player.Dir_00_180;
            }
        }
    }
	#endregion
}
