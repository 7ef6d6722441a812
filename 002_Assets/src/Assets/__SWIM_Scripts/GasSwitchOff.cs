using UnityEngine;
using UnityEngine.Events;

public class GasSwitchOff : MonoBehaviour
{

    public static UnityAction SwitchOffEvent;

    // Use this for initialization
    void Awake()
    {
        if (SwitchOffEvent != null)
        {
            SwitchOffEvent.Invoke();
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {

    }

    void OnDisable()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
