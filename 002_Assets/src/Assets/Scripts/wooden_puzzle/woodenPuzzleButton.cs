/*
 * Toggles a puzzle button between its starting position and the CloseTransformPos position on each
 * OnClick1, playing a sound and reporting the new open state with MyNumber through
 * ButtonPressEvent. Update then moves it at 100 units per second until it is within 0.02 and snaps
 * it onto the target.
 */
using UnityEngine;
using UnityEngine.Events;

public class woodenPuzzleButton : MonoBehaviour
{
    public static event UnityAction<bool,int> ButtonPressEvent;

    private SoundEventer _soundEventer;
    public Transform CloseTransformPos;

    private Transform _transform;
    private Vector3 _openPos;
    private Vector3 _closePos;
    private Vector3 _targetPos;

    private bool _opening;
    private bool _isOpen;

    public int MyNumber;
    void Start ()
	{
	    Init();
	}

    private void Init()
    {
        _soundEventer = GetComponent<SoundEventer>();
        _transform = transform;
        _transform.tag = Tags.Events;
        // It starts open, so the first click closes it; the start position recorded below serves
        // as the open position.
        _isOpen = true;
    
        _closePos = CloseTransformPos.position;
        _openPos = _transform.position;
    }

    void OnClick1()
    {
        _isOpen = !_isOpen;
        _opening = true;
        _soundEventer.CreateSoundEvent();
        if(ButtonPressEvent != null)
            ButtonPressEvent(_isOpen,MyNumber);

        _targetPos = _isOpen ? _openPos : _closePos;


    }

    void Update()
    {
        if (_opening)
        {
            _transform.position = Vector3.MoveTowards(_transform.position, _targetPos, Time.deltaTime * 100);
            if (Vector3.Distance(_transform.position, _targetPos) < 0.02f)
            {
                _opening = false;
                _transform.position = _targetPos;
            }
        }
    }
}
