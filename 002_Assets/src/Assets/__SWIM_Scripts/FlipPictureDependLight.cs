/*
 * Swaps between a plain image and a numbered image when OpenItemWithEvent.OpenEvent arrives from
 * either curtain object.
 */
using UnityEngine;

public class FlipPictureDependLight : MonoBehaviour 
{
	public GameObject ImageSimple;
	public GameObject ImageWithNumbers;

	bool SecondOpen = false;		// check if second curtain is open 
	void OnEnable()
	{
		OpenItemWithEvent.OpenEvent += ChangeImage;
	}

	void OnDisable()
	{
		OpenItemWithEvent.OpenEvent -= ChangeImage;
	}
		

	/// <summary>
	/// The second curtain sets both images from its close flag and records whether it is open. The
	/// first curtain switches to the numbered image only while the second is not open.
	/// </summary>
	void ChangeImage(bool close, bool fast, string senderName)
	{
		if (senderName == "CurtainsSecondObj") 
		{
			ImageSimple.SetActive (!close);
			ImageWithNumbers.SetActive (close);

			SecondOpen = !close; 
		} 
		else if (senderName == "CurtainsFirstObj" && !SecondOpen) 
		{
			ImageSimple.SetActive (false);
			ImageWithNumbers.SetActive (true);			
		}
	}
}
