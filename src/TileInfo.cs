/*
 * Holds one tile's grid position, name and type, set in the Inspector, plus private selection,
 * occupancy, visit and reveal flags.
 */
using UnityEngine;

public class TileInfo : MonoBehaviour {

    

    GameObject ThisTile;
    public Vector3 GridPosition;
    bool IsSelected;
    bool IsOccupied;
    bool IsVisited;
    bool IsRevealed;
    public string TileName;
    public string TileType;



}
