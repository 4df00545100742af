/*
 * Looks up localized text by integer id in ResourcesManager and fills numbered placeholders such
 * as {0} and {1}. Missing or empty text comes back as "???". An argument count that does not match
 * the number of '{' characters gives "????".
 */
using System;
using System.Collections;

/// <summary>
/// i18n多国语言支持
/// </summary>
namespace MelroLix.ARpg.GameInfo
{
    public class I18NLang
    {
        public static string GetLang(int key)
        {
            string strValue = ResourcesManager.GetInst().GetI18Lang(key);
            if (!System.String.IsNullOrEmpty(strValue))
                return strValue;
            return "???";
        }

        public static string GetLang(int id, params object[] array)
        {
            string str = GetLang(id);
            if (System.String.IsNullOrEmpty(str))
                return "????";
            int paramNum = array.Length;
            if (paramNum == 0)
                return str;
            string[] sValue = str.Split('{');
            // Each '{' adds one piece, so "Got {0} of {1}" splits into three pieces and needs
            // exactly two arguments; with one argument it returns "????".
            if (sValue.Length != paramNum + 1)
                return "????";
            for (int i = 0; i < paramNum; i++)
            {
                // The doubled braces in the format produce a literal key such as {0}, which
                // Replace swaps for the argument's text.
                string key = string.Format("{{{0}}}", i.ToString());
                str = str.Replace(key, array[i].ToString());
            }
            return str;
        }

        public static string GetLang(int id, System.Collections.ArrayList array)
        {
            string str = GetLang(id);
            if (System.String.IsNullOrEmpty(str))
                return "????";
            int paramNum = array.Count;
            if (paramNum == 0)
                return str;
            string[] sValue = str.Split('{');
            if (sValue.Length != paramNum + 1)
                return "????";
            for (int i = 0; i < paramNum; i++)
            {
                string key = string.Format("{{{0}}}", i.ToString());
                str = str.Replace(key, array[i].ToString());
            }
            return str;
        }
    }
}
