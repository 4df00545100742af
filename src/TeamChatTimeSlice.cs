using UnityEngine;

/// <summary>
/// The chat bubble of a team member on the main window: ShowContent shows the words for a few
/// seconds, then the bubble hides itself.
/// </summary>
public class TeamChatTimeSlice : MonoBehaviour
{
    private const float SHOW_TIME = 5f;

    private float hideTime;

    public void ShowContent(string content)
    {
        UILabel label = GetComponentInChildren<UILabel>();
        if (label != null)
        {
            label.text = content;
        }
        hideTime = Time.time + SHOW_TIME;
    }

    void Update()
    {
        if (Time.time >= hideTime)
        {
            gameObject.SetActive(false);
        }
    }
}
