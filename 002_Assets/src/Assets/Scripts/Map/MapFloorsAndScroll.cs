/*
 * Sets the map's vertical offset and a fill amount that reveals how many floors are enabled. Awake
 * records the starting anchored position, derives a second position shifted by a quarter of the
 * map height, and defines one fill value per floor. OnEnable applies the fill for StaticData's
 * enabled floor and, half a second later, hooks a test slider that previews floors 0 to 3.
 * MapControll calls ScrollFloor to choose between the two positions.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapFloorsAndScroll : MonoBehaviour
{
    public Slider TestFloorSlider;
    public Text FloorText;
    public RectTransform _rectrMap;
    public Image MapImage;
    public ScrollRect _scrollRect;

    private Vector2 _startPosition;
    private Vector2 _secondPosition;

    private float[] _floorMapFilledAmound;
  
	void Awake ()
	{
	    _startPosition = _rectrMap.anchoredPosition;

        _secondPosition = _startPosition;
	    // The shift is applied only when the y value is zero. A height of 800 with y at 0 gives a
	    // second y of 200.
	    if (_secondPosition.y == 0f)
	    {
            _secondPosition.y += _rectrMap.sizeDelta.y/4;
	    }
        // There are four entries for floors 1 to 4, indexed by floor minus one in
        // SetCurrentEnabledFloor, so the enabled floor must lie in that range.
        _floorMapFilledAmound = new[] { 0.26f, 0.51f, 0.76f, 1.0f };
	}
	void Start () {
	
	}
    void OnEnable()
    {
        // The method is called by name through Invoke after a 0.5 second delay.
        Invoke("TestEnableListgening",0.5f);

        SetCurrentEnabledFloor();

    }
    void OnDisable()
    {
        // All listeners are cleared so that the listener added on each enable does not pile up.
        TestFloorSlider.onValueChanged.RemoveAllListeners();
    }

    void TestEnableListgening()
    {
        TestFloorSlider.onValueChanged.AddListener((x) => 
        {
            CheckEnabledFloorTest();
            
        });
        TestFloorSlider.wholeNumbers = true;
        TestFloorSlider.minValue = 0;
        TestFloorSlider.maxValue = 3;
        TestFloorSlider.value = 0;

    }

    void CheckEnabledFloorTest()
    {
        // A slider value of 2 gives a fill of 0.76 and the text "Floor : 3".
        var floor = (int)TestFloorSlider.value;
        MapImage.fillAmount = _floorMapFilledAmound[floor];

        FloorText.text = "Floor : "  + (floor+1);

    }

    public void SetCurrentEnabledFloor()
    {
        var enabledfloor = StaticData.GetEnabledFloor();

        MapImage.fillAmount = _floorMapFilledAmound[enabledfloor - 1];
    }

    public void ScrollFloor(int num)
    {

        // This repeats the Awake offset if the second position's y is still zero.
        if (_secondPosition.y == 0f)
        {
            _secondPosition.y += _rectrMap.sizeDelta.y / 4;
        }

        // Floors below 4 use the start position, while floor 4 and above use the shifted one.
        _rectrMap.anchoredPosition = num < 4 ? _startPosition : _secondPosition;
    }

    void TestEnableFloorScroll()
    {
        // Vertical scrolling is allowed only from floor 4 upward.
        _scrollRect.vertical = StaticData.GetEnabledFloor() >= 4;
    }

    void EnableFloorScroll()
    {
        var floor = StaticData.GetEnabledFloor();

        _scrollRect.vertical = floor >= 4;
    }

   
}
