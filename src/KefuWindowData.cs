/*
 * Window split into a detail panel (close button, send button, player text input) and a button
 * group (the main button and its panel).
 */
using UnityEngine;

public class KefuWindowData : Window
{
    public Kefu_show kefu_show_detail;
    public Kefu_Btn kefu_btn;

    [System.Serializable]
    public class Kefu_show
    {
        public GameObject close_btn;
        public GameObject send_btn;
        public UIInput input_by_player;
    }
    [System.Serializable]
    public class Kefu_Btn
    {
        public GameObject kefu_btn_main;
        public GameObject kefu_panel;
    }
}
