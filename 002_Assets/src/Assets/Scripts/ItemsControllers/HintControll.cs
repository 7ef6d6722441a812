/*
 * Relays item pickup and item use to a persistent hint object that is found by name. While
 * enabled, it listens to the StaticData take and use events. Each handler scans Hints for the
 * first entry that matches both the item and the hint kind. It then sends that entry's 1-based
 * position as the hint event number. CheckHintsStatus rebuilds the in-use and used item lists from
 * the StaticData flag arrays and marks matching hints Done.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintControll : MonoBehaviour {

    [SerializeField] 
    public HintClass[] Hints;

	List<_ItemNames> InUseList;
    List<_ItemNames> UsedList;

	void Awake ()
    {

    }


    void OnEnable()
    {
        // Subscribed here and removed in OnDisable, so a disabled component is not called by these
        // static events.
        StaticData.RegisterTakeItem += RegisterTakeItem;
        StaticData.RegisterUsedItem += RegisterUsedItem;

    }

    void OnDisable()
    {
        StaticData.RegisterTakeItem -= RegisterTakeItem;
        StaticData.RegisterUsedItem -= RegisterUsedItem;

    }

    /// <summary>
    /// When taken is true the hint is registered, and when false it is unregistered. A match at
    /// index 2 sends 3. The break stops at the first match.
    /// </summary>
    void RegisterTakeItem(_ItemNames iname, bool taken)
    {
        for (int i = 0; i < Hints.Length; i++)
        {
            if (Hints[i].ItemName == iname && Hints[i].hintType == HintType.Take)
            {
                // GameObject.Find returns null when no active object has that name, and the
                // resulting exception is swallowed, so a missing hint object is ignored.
                try
                {
                    if (taken)
                        GameObject.Find("HintsControllerYacht-Persistent").SendMessage("registerHintEvent", i + 1);
                    else
                        GameObject.Find("HintsControllerYacht-Persistent").SendMessage("unRegisterHintEvent", i + 1);
                }
                catch (System.Exception)
                {
                }
                break;
            }
        }
    }

    /// <summary>
    /// Only Use hints are matched here, and there is no unregister path.
    /// </summary>
    void RegisterUsedItem(_ItemNames iname)
    {
        string error = string.Empty;
        for (int i = 0; i < Hints.Length; i++)
        {
            if (Hints[i].ItemName == iname && Hints[i].hintType == HintType.Use)
            {

                try
                {
                    GameObject.Find("HintsControllerYacht-Persistent").SendMessage("registerHintEvent", i + 1);
                }
                catch (System.Exception e)
                {
                    // Exception messages are only appended to the local string.
                    error += e.Message;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Flag index i is read as the item whose enum value is i. Take hints finish when their item is
    /// in use, and any hint finishes when its item is used.
    /// </summary>
    void CheckHintsStatus()
    {
        InUseList = new List<_ItemNames>();
        UsedList = new List<_ItemNames>();

        for (int i = 0; i < StaticData.ItemInUse.Length; i++)
        {
            if(StaticData.ItemInUse[i])
                InUseList.Add((_ItemNames)i);
            
        }

        for (int i = 0; i < StaticData.ItemInUse.Length; i++)
        {
            if (StaticData.ItemUsed[i])
                UsedList.Add((_ItemNames)i);

        }

        foreach (var hint in Hints)
        {
            if (InUseList.Contains(hint.ItemName) && hint.hintType == HintType.Take)
            {
                // HintClass is a class, so setting Done on the loop variable changes the element
                // held in Hints.
                hint.Done = true;

            }
            else if (UsedList.Contains(hint.ItemName))
            {
                hint.Done = true;
            }
        }
    }
}


/// <summary>
/// Serializable, so the Hints array can be edited in the inspector.
/// </summary>
[System.Serializable]
public class HintClass
{
    public HintType hintType;
    public _ItemNames ItemName;
    public bool Done;
}
