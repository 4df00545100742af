/*
 * MonoBehaviour with no logic that holds button, label, sprite and parent GameObject references,
 * all set in the Inspector.
 */
using UnityEngine;

public class BoxAwardData:MonoBehaviour
{
	public  GameObject btn_box;
	public  UILabel  request_price;
	public  GameObject exit_next;
	
	public  UILabel  name_award;
	public  UISprite box_reward_result;
	
	public  UISprite box_img;
	
	public GameObject box_all_reward;
	public GameObject targe;
	public	GameObject	m_model_parent;
	public GameObject effect_da;
}
