using UnityEngine;

// One item on the map: its mark where it is to be used (EventOjbect), its mark where it is found
// (ItemObject), and whether it is used already.
[System.Serializable]
public class MapObjects
{
    public _ItemNames ItemName;
    public GameObject EventOjbect;
    public GameObject ItemObject;
    public bool used;
}
