/*
 * Opens a subscription web page in the system browser, with PLATFORM=Android added to the query.
 */
using UnityEngine;

public class ComingSoon : MonoBehaviour
{
    public virtual void comingSoonButton()
    {
        string url = "http://dormeza.us9.list-manage1.com/subscribe?u=YOUR_MAILCHIMP_USER_ID&id=YOUR_MAILCHIMP_LIST_ID";
        url += "&PLATFORM=Android";
        Application.OpenURL(url);
    }
}
