using UnityEngine;

/// <summary>
/// One friend row of the treasure hunt (to send a key to, or who sent one): id, name,
/// occupation icon, the selection toggle, the key marks, the time and the send-back button.
/// </summary>
public class QiYuTanBaoListMod : MonoBehaviour
{
    public int id;
    public UILabel nameLabel;
    public UISprite zhiYeIco;
    public UIToggle toggle;
    public GameObject jinKey;
    public UISprite keyIco;
    public UILabel timeString;
    public GameObject backBtn;
}
