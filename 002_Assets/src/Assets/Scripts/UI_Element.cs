/*
 * Pins an object to an edge or corner of the screen once, in Start. It finds the object's
 * half-size, then sets local X and/or Y so that edge sits Padding units inside the border of
 * GUISettings.MyScreen. Positions are measured from the screen centre.
 */
using UnityEngine;

public class UI_Element : MonoBehaviour {	

	public enum _Anchor {
		_Top,
		_Top_Right,
		_Right,
		_Bottom_Right,
		_Bottom,
		_Bottom_Left,
		_Left,
		_Top_Left,
		_Center
	};

	public _Anchor Anchor;


	[System.Serializable]
	public class _Padding {
		public int Top;
		public int Right;
		public int Bottom;
		public int Left;
	}
	[SerializeField]
	public _Padding Padding;


	/// <summary>
	/// When false, half-size comes from scale, at 10 units per scale unit on X and Z; when true, it
	/// comes from Size.
	/// </summary>
	public bool OnFBX = false;
	public Vector2 Size;

	private float _TextWidth;
	private float _TextHeight;

	private float _ScreenW;
	private float _ScreenH;
	
	void Start()
	{
		tsIpadAdFix ();
		if (!OnFBX) {
			_TextWidth = transform.localScale.x * 10 / 2.0f;
			_TextHeight = transform.localScale.z * 10 / 2.0f;				
		} else {
			_TextWidth = Size.x / 2.0f;
			_TextHeight = Size.y / 2.0f;	
		}
		_ScreenW = GUISettings.MyScreen.x;
		_ScreenH = GUISettings.MyScreen.y;

		// _Center has no case, so it leaves the position unchanged.
		switch (Anchor) {
		case _Anchor._Top:
			SetTop();
			break;
			
		case _Anchor._Bottom:
			SetBottom();
			break;
			
		case _Anchor._Bottom_Left:
			SetBottom();
			SetLeft();
			break;
			
		case _Anchor._Bottom_Right:
			SetBottom();
			SetRight();
			break;
			
		case _Anchor._Top_Right:
			SetTop();
			SetRight();
			break;
			
		case _Anchor._Top_Left:
			SetTop();
			SetLeft();
			break;
			
		case _Anchor._Right:
			SetRight();
			break;
			
		case _Anchor._Left:
			SetLeft();
			break;
		}

	}

	private void SetRight()
	{		
		Vector3 CurPos = transform.localPosition;		
		// Example: ScreenW 1024, half-width 50 and padding 10 give x = 512 - 50 - 10 = 452.
		CurPos.x = _ScreenW / 2.0f - _TextWidth - Padding.Right;
		transform.localPosition = CurPos;
	}

	private void SetLeft()
	{
		Vector3 CurPos = transform.localPosition;		
		CurPos.x = -_ScreenW / 2.0f + _TextWidth + Padding.Left;
		transform.localPosition = CurPos;
	}

	private void SetTop()
	{
		Vector3 CurPos = transform.localPosition;		
		CurPos.y = _ScreenH / 2.0f - _TextHeight - Padding.Top;
		transform.localPosition = CurPos;
	}

	private void SetBottom()
	{
		Vector3 CurPos = transform.localPosition;		
		CurPos.y = -_ScreenH / 2.0f + _TextHeight + Padding.Bottom;
		transform.localPosition = CurPos;
	}

	private void tsIpadAdFix()
	{		
	}
}
