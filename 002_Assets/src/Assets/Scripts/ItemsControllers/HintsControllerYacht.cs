using System.Collections.Generic;
using UnityEngine;

// On "HintsControllerYacht-Persistent": the yacht's reached hint steps, which HintControll registers
// (an item taken or used) and unregisters (an item put back), kept in a pref.
public class HintsControllerYacht : MonoBehaviour
{
    public List<int> ReachedSteps;

    const string PrefName = "Yacht_HintSteps";

    void Awake()
    {
        ReachedSteps = new List<int>();

        if (PlayerPrefs.HasKey(PrefName))
        {
            foreach (string step in PlayerPrefs.GetString(PrefName).Split(','))
            {
                if (step != string.Empty)
                    ReachedSteps.Add(int.Parse(step));
            }
        }
    }

    void registerHintEvent(int step)
    {
        if (!ReachedSteps.Contains(step))
            ReachedSteps.Add(step);

        SavePrefs();
    }

    void unRegisterHintEvent(int step)
    {
        ReachedSteps.Remove(step);

        SavePrefs();
    }

    void SavePrefs()
    {
        PlayerPrefs.SetString(PrefName, string.Join(",", ReachedSteps));
    }
}
