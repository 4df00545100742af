/*
 * Component holding a single fire skill icon sprite.
 */
using UnityEngine;
public class fireSkillData : MonoBehaviour
{
	public UISprite fireSkillIcon;
}
