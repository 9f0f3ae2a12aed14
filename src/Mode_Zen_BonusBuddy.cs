using UnityEngine;

/// <summary>
/// A bonus buddy of Zen mode; BuddyList names them all for a stage's fruit list.
/// </summary>
public class Mode_Zen_BonusBuddy : MonoBehaviour
{
    public static string BuddyList()
    {
        string list = "";
        foreach (Mode_Zen_BonusBuddy buddy in FindObjectsOfType(typeof(Mode_Zen_BonusBuddy)))
            list += "," + buddy.name;
        return list;
    }
}
