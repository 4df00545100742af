using UnityEngine;

/// <summary>
/// A picture plane of the DouHun realm scene that shows its picture by fading it in. The callback
/// of a showing gets isClosed true when a new showing cut it short.
/// </summary>
public class ShearShader : MonoBehaviour
{
    public delegate void PlayOverCallBack(bool isClosed);

    public float playTime = 1f;

    private PlayOverCallBack playOverCallBack;
    private float progress;
    private bool isPlaying;

    /// <summary>
    /// Shows the realm picture again: faded in with playAnimation, else at once.
    /// </summary>
    public void ResetShader(bool playAnimation, PlayOverCallBack callBack)
    {
        StartShow(callBack);
        if (!playAnimation)
        {
            SetProgress(1f);
            EndShow(false);
        }
    }

    /// <summary>
    /// Plays the entering effect of the realm with this id (the picture its mask shows).
    /// </summary>
    public void PlayEffect(int id, PlayOverCallBack callBack)
    {
        StartShow(callBack);
    }

    public void setMaskTexture(Texture2D texture)
    {
        renderer.material.mainTexture = texture;
    }

    void Update()
    {
        if (!isPlaying)
        {
            return;
        }
        SetProgress(progress + (playTime > 0f ? Time.deltaTime / playTime : 1f));
        if (progress >= 1f)
        {
            EndShow(false);
        }
    }

    private void StartShow(PlayOverCallBack callBack)
    {
        if (isPlaying)
        {
            EndShow(true);
        }
        playOverCallBack = callBack;
        isPlaying = true;
        SetProgress(0f);
    }

    private void EndShow(bool isClosed)
    {
        isPlaying = false;
        PlayOverCallBack callBack = playOverCallBack;
        playOverCallBack = null;
        if (callBack != null)
        {
            callBack(isClosed);
        }
    }

    private void SetProgress(float value)
    {
        progress = value > 1f ? 1f : value;
        Color color = renderer.material.color;
        color.a = progress;
        renderer.material.color = color;
    }
}
