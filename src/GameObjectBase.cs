/*
 * Plain data holder pairing two game object references with a grid cell type.
 */
using UnityEngine;

public class GameObjectBase 
{
    public GameObject advatar;
    public GameObject animator;
    public Grid.CellType type;
}
