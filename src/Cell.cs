/*
 * Component that stores a grid position and cell type on its game object.
 */
using UnityEngine;

public class Cell : MonoBehaviour 
{
    public Vector2 cellIndex;
    public Grid.CellType type;
}
