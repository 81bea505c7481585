using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

/// <summary>
/// This class is responsible to manage map(UI) during gameplay
/// </summary>
public class MapManager : MonoBehaviour
{
    /// <summary>
    /// This class defines a map object. Map object has following properties
    /// Owner (Owner Gameobject e.g ejector pad)
    /// mapIcon (icon that represents owner is instantiated from this)
    /// </summary>
    public class Map
    {
        public Image mapIcon 
        { 
            get; 
            set; 
        }

        public GameObject Owner 
        { 
            get; 
            set; 
        }
    }
    // mapObjs contains list of all the map objects created in level
    public static List<Map> mapObjs = new List<Map>();
    [HideInInspector]
    public GameObject[] mapObjects;
    [HideInInspector]
    public Camera mapCamera;
    [HideInInspector]
    public Transform playerPos;
    /// <summary>
    /// This method is used to add a map object to the maps list. it is called when anything other than player bicycle is
    /// instantiated
    /// </summary>
    /// <param name="o">Objects that own the map </param>
    /// <param name="i">icon to display on map</param>
    public static void RegisterMapObject(GameObject o,Image i)
    {
        // A copy of the image is placed on the map, not the passed image itself.
        Image tempImg = Instantiate(i) as Image;
        mapObjs.Add(new Map { Owner = o, mapIcon = tempImg });
    }
    
    /// <summary>
    /// This method is removes a map object from the list and destroy its icon from the map (UI) e.g all ejector pads are removed
    /// after the pad is activated
    /// </summary>
    /// <param name="o">Owner of the object</param>
    public static void RemoveMapObject(GameObject o)
    {
        // Every entry with this owner is removed and its icon destroyed, and the other entries
        // keep their order. An unknown owner changes nothing.
        List<Map> tempMapObjs = new List<Map>();
        for (int i = 0; i < mapObjs.Count; i++)
        {
            if (mapObjs[i].Owner == o)
            {
                Destroy(mapObjs[i].mapIcon);
            }
            else
            {
                tempMapObjs.Add(mapObjs[i]);
            }
        }

        // The list is emptied in place, so the static list object stays the same for all users.
        mapObjs.RemoveRange(0, mapObjs.Count);
        mapObjs.AddRange(tempMapObjs);
    }
    void Start()
    {
        // The scene needs objects tagged MapCamera and PlayerIcon.
        mapCamera = GameObject.FindGameObjectWithTag("MapCamera").GetComponent<Camera>();
        playerPos = GameObject.FindGameObjectWithTag("PlayerIcon").GetComponent<Transform>();
    }

    void Update()
    {
        // mapObjs is static and outlives scenes. Owners must be removed with RemoveMapObject
        // before being destroyed, because this loop reads every owner's transform.
        foreach (var v in mapObjs)
        {
            Vector2 p1 = new Vector2(v.Owner.transform.position.x, v.Owner.transform.position.y);
            Vector2 p2 = new Vector2(playerPos.position.x, playerPos.position.y);
            Vector3 v3 = mapCamera.WorldToViewportPoint(v.Owner.transform.position);
            v.mapIcon.transform.SetParent(this.transform);

            RectTransform r = this.gameObject.transform.GetChild(0).GetComponent<RectTransform>();
            Vector3[] corners = new Vector3[4];
            r.GetWorldCorners(corners);

            // The viewport value is scaled onto child 0's rect and clamped to its corners. E.g. x
            // 0.5, width 200, left corner 100 gives 200.
            v3.x = Mathf.Clamp(v3.x * r.rect.width + corners[0].x, corners[0].x, corners[2].x);
            v3.y = Mathf.Clamp(v3.y * r.rect.height + corners[0].y, corners[0].y, corners[1].y);
            v3.z = 0;
            v.mapIcon.transform.position = v3;
        }
    }

}
