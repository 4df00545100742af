using UnityEngine;

/// <summary>
/// The achievement notice of the main window.
/// </summary>
public class AchievementNoticeData : MonoBehaviour
{
}
