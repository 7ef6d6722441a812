/*
 * Shows a message panel when a multi-item requirement is only partly met. While enabled, it
 * listens to SwimingGearPanel.MessageEvent and ExitDoor.MultiplyItemsEvent. The three-argument
 * handler shows the panel only when count is between 0 and needed, exclusive. So 2 of 3 shows it,
 * while 0 of 3 or 3 of 3 does not.
 */
using UnityEngine;
using UnityEngine.UI;

public class MultiplyEventStatusSliderControll : MonoBehaviour {

    public GameObject Slider;
    private CanvasAlphaAppearing _canvasAlpha;

    public Text MessageText;

	void Awake ()
	{
        _canvasAlpha = Slider.GetComponent<CanvasAlphaAppearing>();
	}

    void OnEnable()
    {
        SwimingGearPanel.MessageEvent += EnableSlider;
        ExitDoor.MultiplyItemsEvent += EnableSlider;
    }

    void OnDisable()
    {

        SwimingGearPanel.MessageEvent -= EnableSlider;
        ExitDoor.MultiplyItemsEvent -= EnableSlider;

    }


    void EnableSlider(int count, int needed, string message)
    {
        if (count > 0 && count < needed) EnableSlider(message);
    }

    void EnableSlider(string message)
    {
        MessageText.text = message;
        Slider.SetActive(true);

        // The slider object is activated before MoreItem runs on the CanvasAlphaAppearing cached
        // in Awake.
        _canvasAlpha.MoreItem();

    }
}
