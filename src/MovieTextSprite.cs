using UnityEngine;

/// <summary>
/// The subtitle of a story movie; effects of the movie are placed beside it.
/// </summary>
public class MovieTextSprite : MonoBehaviour
{
    private static MovieTextSprite instance;

    public UILabel movieText;

    public static MovieTextSprite getInstance()
    {
        return instance;
    }

    void Awake()
    {
        instance = this;
    }

    public void SetMovieText(string text)
    {
        movieText.text = text;
    }
}
