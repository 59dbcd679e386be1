/*
 * Creates the level markers on the map at start from the "Prefab/Map/Level" prefab, places them at
 * fixed local positions and registers each DragSelectLevel with loadData.
 */
using System.Collections.Generic;
using UnityEngine;

public class PositionLevel : MonoBehaviour
{
    public LoadData loadData;
    // Start is called before the first frame update
    void Start()
    {
        // i runs 1 and 2; ids start at 1, while positionLv and loadData.Drag_Level are indexed
        // from 0, so Drag_Level needs at least two slots.
        for (int i = 1; i < 3; i++) // Level 
        { 
            GameObject LevelColum = Instantiate(Resources.Load("Prefab/Map/Level") as GameObject);
            LevelColum.name = "level" + i;
            LevelColum.transform.SetParent(transform);
            LevelColum.transform.localPosition = new Vector3(positionLv[i-1].x, positionLv[i-1].y, 0);
            LevelColum.transform.localScale = Vector3.one;
            DragSelectLevel drag_Level = LevelColum.GetComponent<DragSelectLevel>();
            drag_Level.idLevel = i;
            loadData.Drag_Level[i-1] = drag_Level;
        }
    }
    /// <summary>
    /// Local positions under this transform, one per marker and in the order of the ids.
    /// </summary>
    public static  List<Vector2>positionLv = new List<Vector2>()
    {
        new Vector2(-15782.0f, -251f),
        new Vector2(-15692.0f, -198.6f)
    };

}
