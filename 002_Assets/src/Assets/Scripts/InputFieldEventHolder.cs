/*
 * Relays the input field's text to static subscribers, capped at eight characters, and shows or
 * hides the field when Pleyer_Menu_Prison raises its toggle event.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class InputFieldEventHolder : MonoBehaviour
{
    public static event UnityAction<string> InputSymbolEvent;
    public InputField InputField;
    private int _stringLength = 8;

    private void Awake()
    {

    }

    private void OnEnable()
    {
        Pleyer_Menu_Prison.OnOffInputFieldEvent += OnOffField;
        InputField.onValueChanged.AddListener(InputFieldHolder);
    }

    private void OnDisable()
    {
        Pleyer_Menu_Prison.OnOffInputFieldEvent -= OnOffField;
        InputField.onValueChanged.RemoveAllListeners();
    }

    private void InputFieldHolder(string s)
    {
        // Text of eight or more characters keeps only its first eight, which are written back to
        // the field, so a ten-character paste becomes eight.
        if (s.Length >= _stringLength)
        {
            s = s.Substring(0, _stringLength);
            InputField.text = s;
        }

        InputSymbolEvent.Invoke(s);
    }

    private void OnOffField (bool on)
    {
        InputField.gameObject.SetActive(on);

        // Hiding the field also clears its text.
        if (on == false)
        {
            InputField.text = string.Empty;
        }
    }
}
