/*
 * Plain data for a scripted story. A StoryInfo holds a camera position and rotation as six
 * separate floats, plus two lists: camera steps and action steps. Each ActionInfo groups
 * ActionModle entries under one sequence number and time. Each ActionModle carries a
 * playActionType with many optional parameters. Nothing here has logic, so the reading code
 * decides how these values are used.
 */
using System.Collections.Generic;
using MelroLix.ARpg.Engine;
using UnityEngine;

namespace MelroLix.ARpg.GameInfo
{
	public class StoryInfo
	{
		public int storyId;
		public float cameraPosx;
		public float cameraPosy;
		public float cameraPosz;
		public float cameraRotx;
		public float cameraRoty;
		public float cameraRotz;
		public int maxStoryCount;
		public List<CameraActionInfo> cameraList = new List<CameraActionInfo>();
		public List<ActionInfo> actionList = new List<ActionInfo>();
	}
	public class CameraActionInfo
	{
		public int sequence;
		public int CameraTarget;
		public float scale;
		public int yaw;
		public int picth;
		public int viewlen;
		public int max_dis;
		public int min_dis;
		public Vector3 dir;
		public float cameraSpeed;
	}
	public class ActionInfo
	{
		public int sequence;
		public float time;
		public List<ActionModle> modleList = new List<ActionModle>();
	}
	public class ActionModle
	{
		public EventStoryType playActionType;
		public int targetId;
		public int isOther;
		public int AddSpriteId;
		public Vector3 SpritePos;
		public int spriteDir;
		public int RemoveSpriteId;
		public int SpriteExplicitId;
		public int SkillSpriteId;
		public string speakMsg;
		public Vector3 MovePos;
		public int skillId;
		public int skillPosx;
		public int skillPosz;
		public int SkillTargetId;
		/// <summary>
		/// Starts as an empty list, so readers can iterate it without a null check when no targets
		/// are given.
		/// </summary>
		public List<int> DeletTargtId = new List<int>();
		public float rotSprite;
		public string aimName;
	}
}
