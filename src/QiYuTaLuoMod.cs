using UnityEngine;

/// <summary>
/// One tarot card: its slot, the buff item on it with its quality, icon and name, the time and
/// uses left, and the front and back faces that turn over.
/// </summary>
public class QiYuTaLuoMod : MonoBehaviour
{
    public int pos;
    public int buffId;
    public int lastTime;
    public float downTime;
    public UISprite quality;
    public UISprite ico;
    public UILabel nameLabel;
    public UILabel lostNum;
    public UILabel time;
    public Transform zhnegMian;
    public Transform beiMian;
}
