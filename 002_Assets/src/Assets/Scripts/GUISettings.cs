using UnityEngine;

public static class GUISettings {
	
	//Height of the 3D GUI in GUI units, whatever the screen: the menus are laid out for it.
	const float GUIHeight = 768f;
	
	//Size of the 3D GUI's screen: 768 high, as wide as the screen's aspect makes it.
	public static Vector2 MyScreen
	{
		get
		{
			return new Vector2(GUIHeight * Screen.width / Screen.height, GUIHeight);
		}
	}
}
