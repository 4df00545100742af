using UnityEngine;

/// <summary>
/// The full-screen sprite of a story movie that fades the picture in or out (精灵过场): while
/// isPlay its alpha moves by speed per second, from 0 up for a positive speed and from 1 down for
/// a negative one, and stops at the end; faded out, the sprite is hidden.
/// </summary>
public class KeepSprite : MonoBehaviour
{
    private static KeepSprite instance;

    public UISprite keepSptite;
    public float speed;
    public bool isPlay;

    public static KeepSprite GetInst()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    void Update()
    {
        if (!isPlay)
        {
            return;
        }
        float alpha = keepSptite.alpha + speed * Time.deltaTime;
        if (alpha >= 1f)
        {
            keepSptite.alpha = 1f;
            isPlay = false;
        }
        else if (alpha <= 0f)
        {
            keepSptite.alpha = 0f;
            isPlay = false;
            keepSptite.gameObject.SetActive(false);
        }
        else
        {
            keepSptite.alpha = alpha;
        }
    }
}
