using System;
using UnityEngine;
using MelroLix.ARpg.Config;
using MelroLix.ARpg.GameInfo;

namespace MelroLix.ARpg.Engine
{
    /// <summary>
    /// Engine helpers: text to number parsing for tables and messages, time formatting, the
    /// eight facing directions, layers and child lookup.
    /// </summary>
    public static class TTools
    {
        #region 字符串转换
        // Empty or unparsable text gives 0 (false), so a blank table cell reads as a default.

        public static int GetIntFromString(this string str)
        {
            int value;
            int.TryParse(str, out value);
            return value;
        }

        public static float GetFloatFromString(this string str)
        {
            float value;
            float.TryParse(str, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
            return value;
        }

        /// <summary>
        /// "1" and "true" (any case) are true.
        /// </summary>
        public static bool GetBoolFromString(this string str)
        {
            if (string.IsNullOrEmpty(str))
            {
                return false;
            }
            str = str.Trim();
            return str == "1" || string.Equals(str, "true", StringComparison.OrdinalIgnoreCase);
        }

        public static byte GetByteFromString(this string str)
        {
            byte value;
            byte.TryParse(str, out value);
            return value;
        }

        public static sbyte GetSByteFromString(this string str)
        {
            sbyte value;
            sbyte.TryParse(str, out value);
            return value;
        }

        /// <summary>
        /// The first character, or '\0' for empty text.
        /// </summary>
        public static char GetCharFromString(this string str)
        {
            return string.IsNullOrEmpty(str) ? '\0' : str[0];
        }

        public static short GetShortFromString(this string str)
        {
            short value;
            short.TryParse(str, out value);
            return value;
        }

        public static long GetLongFromString(this string str)
        {
            long value;
            long.TryParse(str, out value);
            return value;
        }
        #endregion

        #region 时间
        /// <summary>
        /// Local clock in milliseconds.
        /// </summary>
        public static long GetLocalSystemMillilsTime()
        {
            return DateTime.Now.Ticks / TimeSpan.TicksPerMillisecond;
        }

        /// <summary>
        /// Server time in milliseconds: the time the server sent at login plus the local time
        /// passed since it arrived.
        /// </summary>
        public static long GetGameSystemTime()
        {
            return ConstantConfig.SYSTEM_TIME + (GetLocalSystemMillilsTime() - ConstantConfig.RECEIVE_SYSTEM_TIME_GAME_TIME_LEN);
        }

        /// <summary>
        /// Milliseconds since the system started.
        /// </summary>
        public static int TickCount()
        {
            return Environment.TickCount;
        }

        /// <summary>
        /// Seconds as "HH:MM:SS"; type 2 gives "MM:SS" (minutes may exceed 59). Negative time
        /// shows as zero.
        /// </summary>
        public static string GetHMS(long seconds, int formatType = 1)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            if (formatType == 2)
            {
                return string.Format("{0:00}:{1:00}", seconds / 60, seconds % 60);
            }
            return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds % 3600 / 60, seconds % 60);
        }

        /// <summary>
        /// Seconds as "MM:SS".
        /// </summary>
        public static string GetMS(long seconds)
        {
            return GetHMS(seconds, 2);
        }

        public static string GetMS(this int seconds)
        {
            return GetHMS(seconds, 2);
        }

        /// <summary>
        /// Seconds as "HH:MM".
        /// </summary>
        public static string GetHM(long seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            return string.Format("{0:00}:{1:00}", seconds / 3600, seconds % 3600 / 60);
        }

        /// <summary>
        /// Seconds as days plus "HH:MM:SS", e.g. 90061 gives "1天01:01:01"; under a day only
        /// "HH:MM:SS".
        /// </summary>
        public static string GetDHMS(long seconds)
        {
            if (seconds < 0)
            {
                seconds = 0;
            }
            long days = seconds / 86400;
            string hms = GetHMS(seconds % 86400);
            if (days > 0)
            {
                return StringUtil.GetText("{0}天", days) + hms;
            }
            return hms;
        }
        #endregion

        #region 数值显示
        /// <summary>
        /// Counts of ten thousand and more in units of 万 with at most one decimal: 15000 gives
        /// "1.5万", 20000 "2万", 9999 stays "9999".
        /// </summary>
        public static string FormatCount_W(long count)
        {
            if (count < 10000)
            {
                return count.ToString();
            }
            double w = Math.Floor(count / 1000.0) / 10.0;
            return StringUtil.GetText("{0}万", w.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Colour tag of a quality, as ColorManager gives it.
        /// </summary>
        public static string GetQualityColorBBCode(int quality)
        {
            return ColorManager.getColorByQuality(quality);
        }

        /// <summary>
        /// Name of a prestige medal level.
        /// </summary>
        public static string GetPrestigeLevelName(int level)
        {
            return StringUtil.GetText("{0}级", level);
        }

        /// <summary>
        /// Icon of an escort cargo type: 10200 plus the type.
        /// </summary>
        public static int GetItemTypeSptIconId(int cargoType)
        {
            return 10200 + cargoType;
        }

        /// <summary>
        /// Model folder of an occupation: 1 DS, 2 YX, 3 LR, 4 FS; empty for others.
        /// </summary>
        public static string GetOccupation(int occupation)
        {
            switch (occupation)
            {
                case 1:
                    return "DS";
                case 2:
                    return "YX";
                case 3:
                    return "LR";
                case 4:
                    return "FS";
            }
            return string.Empty;
        }
        #endregion

        #region 方向与坐标
        /// <summary>
        /// One of eight facings (0 to 7, 45 degrees each, 0 along +z) nearest to a y angle.
        /// </summary>
        public static byte GetDir8(float angle)
        {
            angle = angle % 360f;
            if (angle < 0f)
            {
                angle += 360f;
            }
            return (byte)(Mathf.RoundToInt(angle / 45f) % 8);
        }

        public static float GetAngleFromDir8(int dir)
        {
            return (dir % 8) * 45f;
        }

        /// <summary>
        /// A facing as the server takes it: always within 0 to 7.
        /// </summary>
        public static byte ConvertCurrDir(byte dir)
        {
            return (byte)(dir % 8);
        }

        public static Quaternion GetQuaFromAngle(float angle)
        {
            return Quaternion.Euler(0f, angle, 0f);
        }

        public static Quaternion QEuler(Vector3 euler)
        {
            return Quaternion.Euler(euler);
        }

        public static Quaternion QLookRotation(Vector3 forward)
        {
            return Quaternion.LookRotation(forward);
        }

        public static Quaternion QSlerp(Quaternion from, Quaternion to, float t)
        {
            return Quaternion.Slerp(from, to, t);
        }

        public static float V3Distance(Vector3 a, Vector3 b)
        {
            return Vector3.Distance(a, b);
        }

        /// <summary>
        /// The ground-plane part of a position: (x, z).
        /// </summary>
        public static Vector2 Vector3ToVector2(Vector3 pos)
        {
            return new Vector2(pos.x, pos.z);
        }

        /// <summary>
        /// Whether two positions lie within offset of each other on both x and z.
        /// </summary>
        public static bool IsGridPositionEqualOffset(Vector3 a, Vector3 b, float offset)
        {
            return Mathf.Abs(a.x - b.x) <= offset && Mathf.Abs(a.z - b.z) <= offset;
        }

        /// <summary>
        /// Ground height at (x, z) on the walkable ground layer; 0 where there is none.
        /// </summary>
        public static float GetAbsoluteTerrHei(float x, float z)
        {
            return FACESELECT.GetAbsoluteTerrHei(x, z, (int)MelroLix.ARpg.Game.ECOL_LAYER.ECOL_HUMAN_GROUND);
        }

        /// <summary>
        /// The position put onto the surface of the given layer below or above it; unchanged when
        /// nothing of that layer is there.
        /// </summary>
        public static Vector3 IsHitSomeThingInSceneByLayerReturnPos(Vector3 pos, int layer)
        {
            Ray ray = new Ray();
            ray.origin = new Vector3(pos.x, 1000f, pos.z);
            ray.direction = new Vector3(0f, -1f, 0f);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo, 1500f, 1 << layer))
            {
                pos.y = 1000f - hitInfo.distance;
            }
            return pos;
        }

        public static Vector3 IsHitSomeThingInSceneByLayerReturnPos(Vector3 pos, MelroLix.ARpg.Game.ECOL_LAYER layer)
        {
            return IsHitSomeThingInSceneByLayerReturnPos(pos, (int)layer);
        }
        #endregion

        #region 节点
        /// <summary>
        /// The first descendant with this name, searched depth first; null if none.
        /// </summary>
        public static Transform GetChildByName(Transform parent, string name)
        {
            if (parent == null)
            {
                return null;
            }
            for (int i = 0; i < parent.childCount; i++)
            {
                Transform child = parent.GetChild(i);
                if (child.name == name)
                {
                    return child;
                }
                Transform found = GetChildByName(child, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        /// <summary>
        /// Puts the object and all its descendants on the layer.
        /// </summary>
        public static void SetLayer(Transform trans, int layer)
        {
            EngineExpand.SetLayer(trans, layer);
        }

        /// <summary>
        /// Puts a model (its body and everything mounted on it) on the layer.
        /// </summary>
        public static void SetLayerModel(Transform trans, int layer)
        {
            SetLayer(trans, layer);
        }

        /// <summary>
        /// Gives every material of the model its plain colour (white), undoing tints from effects
        /// before the body is shown.
        /// </summary>
        public static void SetSimpleModelColor(Transform trans)
        {
            if (trans == null)
            {
                return;
            }
            Renderer[] renderers = trans.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < renderers.Length; i++)
            {
                Material[] materials = renderers[i].sharedMaterials;
                for (int j = 0; j < materials.Length; j++)
                {
                    if (materials[j] != null)
                    {
                        materials[j].SetColor("_Color", Color.white);
                    }
                }
            }
        }
        #endregion
    }
}
