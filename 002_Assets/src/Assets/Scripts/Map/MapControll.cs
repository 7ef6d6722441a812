/*
 * Places a player marker on the map and highlights the current objective item each time the map is
 * enabled. Awake turns the active scene's build index into a YachtSceneNames value. OnEnable finds
 * the matching ScenePositions entry, scrolls MapFloorsAndScroll to that entry's floor and moves
 * the pointer there. It then runs CheckItem, which picks a MapObjects entry. _currentItemNum is
 * shared state: OnDisable hides the objects of whichever entry CheckItem chose last.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class MapControll : MonoBehaviour {
    public MapFloorsAndScroll ScrollMap;


    [SerializeField]
    public MapObjects[] MapObjects;
    public Transform PlayerPointer;

    [SerializeField]
    public ScenePositions[] PlayerPositions;

    private int _currentSceneNum;
    private int _currentItemNum;

    List<_ItemNames> InUseList;
    List<_ItemNames> UsedList;

    public Text UsedText;
    public Text InUseText;

    
	void Awake()
	{
	    // Build index 1 maps to scene value 0. Build index 0 gives -1, which matches no position
	    // entry.
	    _currentSceneNum = SceneManager.GetActiveScene().buildIndex - 1;
        print("MapControll Awake!!!");
	}
	void Start () {

	
	}
    void OnEnable()
    {
        SetPlayerPosititon();
        CheckItem();
    }

	void OnDisable()
    {
        if (MapObjects[_currentItemNum].EventOjbect != null)
            MapObjects[_currentItemNum].EventOjbect.SetActive(false);

        if (MapObjects[_currentItemNum].ItemObject != null)
            MapObjects[_currentItemNum].ItemObject.SetActive(false);
    }

    void SetPlayerPosititon()
    {
        // If no entry matches, the pointer is moved to the origin; assigning a Vector2 to position
        // sets z to 0.
        Vector2 pointerPos = new Vector2();
        foreach (var position in PlayerPositions)
        {
            if (position.SceneName == (YachtSceneNames)_currentSceneNum )
            {
                ScrollMap.ScrollFloor(position.floor);
                // Extended entries pick a transform by the index returned from
                // StaticData.GetCameraPos(), while other entries use their single Position.
                pointerPos =  position.Extended ? position.ExtendedPositions[StaticData.GetCameraPos()].position : position.Position.position;
               
                break;
            }
        }

        PlayerPointer.position = pointerPos;
    }

    /// <summary>
    /// When any item is in use, the first MapObjects entry holding an in-use item has its
    /// EventOjbect shown. Otherwise the code marks used entries and shows the ItemObject of the
    /// first unused one. For example, with entries A, B, C, where A is used and nothing is in use,
    /// index 1 is chosen and B's object appears. If nothing matches, _currentItemNum keeps its
    /// previous value.
    /// </summary>
    void CheckItem()
    {
        InUseList = new List<_ItemNames>();
        UsedList = new List<_ItemNames>();

        var itemToShow = 0;
        // check in use condition

        for (int i = 0; i < StaticData.ItemInUse.Length; i++)
        {

            if (StaticData.ItemInUse[i])
            {
                InUseList.Add((_ItemNames)i);

            }
        }

        if (InUseList.Count != 0)
        {
            for (int i = 0; i < MapObjects.Length; i++)
            {
                if (InUseList.Contains(MapObjects[i].ItemName))
                {
                    _currentItemNum = i;
                    break;
                }
            }
            print("yangerItem " + _currentItemNum);

            // Only the in-use branch activates EventOjbect, with no null check.
            MapObjects[_currentItemNum].EventOjbect.SetActive(true);
            
        }
        else
        {
            for (int i = 0; i < StaticData.ItemInUse.Length; i++)
            {

                if (StaticData.ItemUsed[i])
                {
                    UsedList.Add((_ItemNames)i);
                }
            }

            for (int i = 0; i < MapObjects.Length; i++)
            {
                if (UsedList.Contains(MapObjects[i].ItemName))
                {
                    // The used flag is only ever set to true here.
                    MapObjects[i].used = true;
                }

            }


            for (int i = 0; i < MapObjects.Length; i++)
            {
                if (!MapObjects[i].used)
                {

                    _currentItemNum = i;
                    break;
                }
            }

            print("need to show " + MapObjects[_currentItemNum].ItemName);
            if (MapObjects[_currentItemNum].ItemObject != null)
            {
                MapObjects[_currentItemNum].ItemObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// A stored value of 1 enables hints and any other stored value passes false. A missing key
    /// sets HintEnable to false directly.
    /// </summary>
    void CheckHintPrefs()
    {
        if (PlayerPrefs.HasKey("Yacht_HintEnable"))
        {
            StaticData.EnableHints(PlayerPrefs.GetInt("Yacht_HintEnable") == 1);

        }
        else
        {
            StaticData.HintEnable = false;
        }
    }

    /// <summary>
    /// floor is passed to ScrollFloor. Extended selects ExtendedPositions instead of Position.
    /// </summary>
    [System.Serializable]
    public struct ScenePositions
    {
        public Transform Position;
        public YachtSceneNames SceneName;
        public int floor;
        public bool Extended;
        public Transform[] ExtendedPositions;
    }
}
