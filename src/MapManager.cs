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
    /// <param name="owner">Objects that own the map </param>
    /// <param name="icon">icon to display on map</param>
    public static void RegisterMapObject(GameObject owner,Image icon)
    {
        // A copy of the image is placed on the map, not the passed image itself.
        mapObjs.Add(new Map { Owner = owner, mapIcon = Instantiate(icon) });
    }
    
    /// <summary>
    /// This method is removes a map object from the list and destroy its icon from the map (UI) e.g all ejector pads are removed
    /// after the pad is activated
    /// </summary>
    /// <param name="owner">Owner of the object</param>
    public static void RemoveMapObject(GameObject owner)
    {
        // Every entry with this owner is removed and its icon destroyed, and the other entries
        // keep their order. An unknown owner changes nothing.
        List<Map> tempMapObjs = new List<Map>();
        for (int i = 0; i < mapObjs.Count; i++)
        {
            if (mapObjs[i].Owner == owner)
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
        mapCamera = GameObject.FindGameObjectWithTag(GameConstants.MapCamera).GetComponent<Camera>();
        playerPos = GameObject.FindGameObjectWithTag("PlayerIcon").GetComponent<Transform>();
    }

    void Update()
    {
        // mapObjs is static and outlives scenes. Owners must be removed with RemoveMapObject
        // before being destroyed, because this loop reads every owner's transform.
        foreach (var mapObj in mapObjs)
        {
            Vector3 point = mapCamera.WorldToViewportPoint(mapObj.Owner.transform.position);
            mapObj.mapIcon.transform.SetParent(this.transform);

            RectTransform mapRect = this.gameObject.transform.GetChild(0).GetComponent<RectTransform>();
            Vector3[] corners = new Vector3[4];
            mapRect.GetWorldCorners(corners);

            // The viewport value is scaled onto child 0's rect and clamped to its corners. E.g. x
            // 0.5, width 200, left corner 100 gives 200.
            point.x = Mathf.Clamp(point.x * mapRect.rect.width + corners[0].x, corners[0].x, corners[2].x);
            point.y = Mathf.Clamp(point.y * mapRect.rect.height + corners[0].y, corners[0].y, corners[1].y);
            point.z = 0;
            mapObj.mapIcon.transform.position = point;
        }
    }

}
