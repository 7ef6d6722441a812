/*
 * Tag strings that scripts assign and compare, such as Move for camera positions and Code for
 * coded items.
 */
using UnityEngine;

public class Tags {

    public static string Events = "Events";
    public static string Locked = "Locked";
    public static string Code = "Code";
    public static string Items = "Items";

    public static string Scale = "Scale";
    public static string Move = "Move";

}
