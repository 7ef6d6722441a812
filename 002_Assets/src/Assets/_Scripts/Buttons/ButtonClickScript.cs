/*
 * Base button script that caches its Button and routes its clicks to the virtual Click while
 * enabled. Disabling removes all code-added listeners, and subclasses override Click.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonClickScript : MonoBehaviour
{
    Button _button;

    void Awake()
    {
        _button = GetComponent<Button>();
    }

    void OnEnable()
    {
        _button.onClick.AddListener(Click);
    }

    void OnDisable()
    {
        _button.onClick.RemoveAllListeners();
    }

    public virtual void Click()
    {

    }
}
