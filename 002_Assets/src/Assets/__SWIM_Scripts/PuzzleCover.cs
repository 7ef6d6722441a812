using UnityEngine;

public class PuzzleCover : MonoBehaviour
{
    // order worn lamp, battery lamp, matches, saw, hammer, big screwdriver, Small screwdriver, gasoline, muriatic acid, silicon, hairdryer, Masking tape = 
    // true, false, true, true, false, false, false, true, true, true, false, true


    bool[] _myCode;
    bool[] _registeredCode;
    public float OpenPause;

    void Awake()
    {                
        _registeredCode = new bool[12];
        _myCode = new bool[] { true, false, true, true, false, false, false, true, true, true, false, true };

        for (int i = 0; i < _registeredCode.Length; i++)
        {
            _registeredCode[i] = true;
        }
    }

	void Start () 
    {
        if (PlayerPrefs.HasKey("Yacht_" + transform.name))
        {
            GetComponent<OpenItemRotate>().AnimationPlay(true, true);       //static object           
            GetComponent<OpenItemRotate>().MyInsideItem.SetActive(true);    
        }
	}

    void OnEnable()
    {
        woodenPuzzleButton.ButtonPressEvent += RegisterButtonPress;
    }

    void OnDisable()
    {
        woodenPuzzleButton.ButtonPressEvent -= RegisterButtonPress;
    }

    void RegisterButtonPress(bool on, int num)
    {
        _registeredCode[num] = on;      // put registered button value to array 

        int k = 0;
        for (int i = 0; i < _myCode.Length; i++)
        {
            if (_myCode[i] == _registeredCode[i])        // if values of actual _myCode array and _registered is equal count value increase
            {
                k++;
            }
        }

        if (k == _myCode.Length)                         // if value == 12 (all values in array are true) animation plays
        {
            Invoke("InvokeOpen", OpenPause);
        }

    }

    // open item after configuration
    void InvokeOpen()
    {
        GetComponent<OpenItemRotate>().OnClick1();
        GetComponent<OpenItemRotate>().MyInsideItem.SetActive(true);

        PlayerPrefs.SetInt("Yacht_" + transform.name, 1);        
    }
}
