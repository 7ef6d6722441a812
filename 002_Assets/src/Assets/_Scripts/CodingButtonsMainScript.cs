using UnityEngine;
using UnityEngine.Events;

// The code buttons' sounds, played by SoundEventHandler.
public class CodingButtonsMainScript : MonoBehaviour
{
    public static event UnityAction<_SoundNames> SoundEvent;
}
