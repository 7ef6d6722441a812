/*
 * Shared game state held in static fields: the highest enabled floor, the hint flag, the current
 * camera position and two item status arrays. The arrays are indexed by the _ItemNames value.
 * SetItemsStatuses builds the arrays from PlayerPrefs, so it must run before any item query;
 * Controls calls it when ItemInUse is null. SetInUse and SetUsed update memory and PlayerPrefs
 * together and raise the matching event.
 */
using UnityEngine;
using UnityEngine.Events;

public static class StaticData
{
    /// <summary>
    /// Floor 1 is enabled before anything is loaded.
    /// </summary>
    public static int EnabledFloor = 1;

    static int camerapos;
    public static bool[] ItemInUse;
    public static bool[] ItemUsed;
    public static bool HintEnable;

    public static event UnityAction<_ItemNames, bool> RegisterTakeItem;
    public static event UnityAction<_ItemNames> RegisterUsedItem;

    public static void ResetItems()
    {
        ItemInUse = null;
        ItemUsed = null;
        
    }

    public static void SetEnabledFloor(int floor)
    {
        // The floor only rises: if floor 2 is stored, SetEnabledFloor(1) does nothing and nothing
        // is saved.
        if (EnabledFloor >= floor) return;

       EnabledFloor = floor;

        PlayerPrefs.SetInt("Yacht_FloorEnable",EnabledFloor);
    }

    public static int GetEnabledFloor()
    {
        return EnabledFloor;
    }

    public static void CheckEnabledFloor()
    {
       // Without a saved value the floor falls back to 1.
       EnabledFloor = PlayerPrefs.HasKey("Yacht_FloorEnable") ? PlayerPrefs.GetInt("Yacht_FloorEnable") : 1;
       
    }

   

    public static void EnableHints(bool b)
    {
        HintEnable = b;
        PlayerPrefs.SetInt("Yacht_HintEnable", b ? 1 : 0);
    }

    public static void SetCameraPos(int num)
    {
        camerapos = num;
    }

    public static int GetCameraPos()
    {
        return camerapos;
    }

    public static void SetItemsStatuses()
    {
       
        Debug.Log("set static data, new");

        // One slot for each enum member. Indexing uses (int)name, so the member values must run
        // from 0 to length-1.
        int length = System.Enum.GetNames(typeof(_ItemNames)).Length;
        ItemInUse = new bool[length];
        ItemUsed = new bool[length];

        for (int i = 0; i<length; i++)
        {
            string pName = GetItemPrefName((_ItemNames)i);
            if (PlayerPrefs.HasKey(pName))
            {
                int value = PlayerPrefs.GetInt(pName);
                // The item pref encodes 0 as taken into use, 1 as used, and a missing key as
                // neither.
                ItemInUse[i] = value == 0;
                ItemUsed[i] = value == 1;
            }
            else
            {
                ItemInUse[i] = false;
                ItemUsed[i] = false;
            }
        }


    }

    public static void SetInUse(_ItemNames name, bool set)
    {
      
        ItemInUse[(int)name] = set;
        string itemPref = GetItemPrefName(name);
        // Taking an item into use writes 0; clearing the flag deletes the key, so the item reads
        // as neither.
        if (set) PlayerPrefs.SetInt(itemPref, 0);
        else PlayerPrefs.DeleteKey(itemPref);

        if (RegisterTakeItem != null)
        {
            RegisterTakeItem(name, set);

        }
    }

    public static void SetUsed(_ItemNames name)
    {
     
        // Used replaces in use, and the pref becomes 1.
        ItemUsed[(int)name] = true;
        ItemInUse[(int)name] = false;
        string itemPref = GetItemPrefName(name);
        PlayerPrefs.SetInt(itemPref, 1);

        if (RegisterUsedItem != null)
        {
            RegisterUsedItem(name);
        }
    }

    /// <summary>
    /// Returns the highest index marked used, or 0 when none is marked.
    /// </summary>
    public static int MaxUsedItem()
    {
        int lastIndex = 0;
        for (byte i = 0; i < ItemUsed.Length; i++ )
        {
            if (ItemUsed[i])
                lastIndex = i;

        }
        return lastIndex;
    }

    /// <summary>
    /// Returns the highest index marked in use, or 0 when none is marked.
    /// </summary>
    public static int MaxInUseItem()
    {
        int lastIndex = 0;
        for (int i = 0; i < ItemInUse.Length; i++)
        {
            if (ItemInUse[i])
                lastIndex = i;

        }
        return lastIndex;
    }

    public static bool CheckItemInUse(_ItemNames name)
    {
        return ItemInUse[(int)name];
    }

    public static bool CheckItemUsed(_ItemNames name)
    {
        return ItemUsed[(int)name];
    }

    /// <summary>
    /// Clears both arrays in memory only; PlayerPrefs keep the saved statuses.
    /// </summary>
    public static void ResetItemsStatus()
    {
        if (ItemUsed != null)
        {
            for (int i = 0; i < ItemUsed.Length; i++)
            {
                ItemUsed[i] = false;
                ItemInUse[i] = false;
            }
        }
    }

    public static string GetItemPrefName(_ItemNames name)
    {
        // A member named X gives the key XUsed.
        return name+"Used";
    }

    

   
    }
