using UnityEngine;

/// <summary>
/// An enemy ship. Each enemy turn it steps one cell toward the player: PlayerControl asks every
/// enemy to calculate, then, once all are ready, to move.
/// </summary>
public class AI : MonoBehaviour
{
    public float speed = 3f;

    #region Global variable
    Vector3 posDestination;
    Vector2 curNextIndex;

    bool isIdle = true;
    bool isMoving = false;
    bool isCaught = false;
    bool isWreck = false;

    Level level;
    Cell cell;
    GameObject player;

    GameLogicSytem gameLogic;
    GameAudioSystem audioSystem;
    #endregion

    #region Default unity function
    void Start()
    {
        // DrawGrid parents every spawned object to the Level.
        Transform LevelTransform = transform.parent;
        if (LevelTransform)
        {
            level = LevelTransform.GetComponent<Level>();
        }

        cell = transform.GetComponent<Cell>();
        player = GameObject.Find("Player");

        GameObject _system = GameObject.FindGameObjectWithTag("SystemManagement");
        if (_system)
        {
            gameLogic = _system.GetComponent<GameLogicSytem>();
            audioSystem = _system.GetComponent<GameAudioSystem>();
        }
    }

    void Update()
    {
        if (!isMoving)
            return;

        Vector3 direction = posDestination - transform.position;
        transform.Translate(direction * Time.deltaTime * speed, Camera.main.transform);
        if (Vector3.Distance(posDestination, transform.position) < 0.01f)
        {
            isMoving = false;
            if (isCaught)
            {
                Application.LoadLevel(Application.loadedLevel);
            }
            else if (isWreck)
            {
                // Every enemy in the cell sinks, this one included.
                GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
                foreach (GameObject en in enemies)
                {
                    if (en.GetComponent<Cell>().cellIndex == cell.cellIndex)
                    {
                        en.GetComponent<AI>().KillMySeft(cell.cellIndex);
                    }
                }
            }
            else
            {
                isIdle = true;
            }
        }
    }
    #endregion

    #region Process move
    /// <summary>
    /// True while the enemy is idle.
    /// </summary>
    public bool GetStatusAction()
    {
        return isIdle;
    }

    /// <summary>
    /// Chooses the next cell, one step toward the player on each axis, leaves the old cell and
    /// reports ready to the player.
    /// </summary>
    public void StartCalculator()
    {
        isIdle = false;
        Vector2 target = player.GetComponent<Cell>().cellIndex;
        curNextIndex = new Vector2(cell.cellIndex.x + System.Math.Sign(target.x - cell.cellIndex.x), cell.cellIndex.y + System.Math.Sign(target.y - cell.cellIndex.y));
        level.ResetValueCell(cell.cellIndex);
        player.GetComponent<PlayerControl>().MoveAllEnemiesNow();
    }

    /// <summary>
    /// Called on every enemy once all are ready. The value now in the chosen cell decides: the
    /// player is caught, an island, rubble or an enemy that claimed the cell first wrecks this one,
    /// otherwise this enemy claims the cell.
    /// </summary>
    public void StartMoveNow()
    {
        int nextCol = level.grid.myGrid[(int)curNextIndex.x, (int)curNextIndex.y];
        if (nextCol == (int)Grid.CellType.Player)
        {
            isCaught = true;
        }
        else if (nextCol == (int)Grid.CellType.Island || nextCol == (int)Grid.CellType.Rubble || (nextCol >= (int)Grid.CellType.Enemy1 && nextCol <= (int)Grid.CellType.Enemy5))
        {
            isWreck = true;
        }
        else
        {
            level.UpdateGrid(cell.cellIndex, curNextIndex, (int)cell.type);
        }
        cell.cellIndex = curNextIndex;
        audioSystem.EnemyMove.Play();

        posDestination = Camera.main.ScreenToWorldPoint(level.GetCellPossition(curNextIndex));
        posDestination.z = transform.position.z;
        isMoving = true;
    }

    /// <summary>
    /// Sinks this enemy: leaves rubble in cell idx, scores one and lets the player check for a win.
    /// </summary>
    public void KillMySeft(Vector2 idx)
    {
        level.SetValueDeath(idx, (int)Grid.CellType.Rubble);
        audioSystem.Explosion.Play();
        gameLogic.score++;
        // Hidden at once, so it is neither found nor sunk twice before Destroy takes effect.
        gameObject.SetActive(false);
        Destroy(gameObject);
        player.GetComponent<PlayerControl>().CheckPlayerWin();
    }
    #endregion
}
