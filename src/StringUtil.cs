using System.Collections.Generic;
using MelroLix.ARpg.GameInfo;

/// <summary>
/// Texts written in the code are looked up in the code text table (loaded by Init): a listed text
/// is replaced by its translation through I18NLang, anything else is shown as written.
/// </summary>
public static class StringUtil
{
    /// <summary>
    /// Code text to its id in the I18N text list.
    /// </summary>
    private static readonly Dictionary<string, int> textIds = new Dictionary<string, int>();

    /// <summary>
    /// Reads the code text table: one row per line, "id TAB code text TAB translation". Lines
    /// whose first field is not a number (headers) are skipped.
    /// </summary>
    public static void Init(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return;
        }
        string[] lines = text.Replace("\r", string.Empty).Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string[] fields = lines[i].Split('\t');
            int id;
            if (fields.Length < 3 || !int.TryParse(fields[0], out id))
            {
                continue;
            }
            textIds[fields[1]] = id;
            ResourcesManager.GetInst().AddI18Lang(id, fields[2]);
        }
    }

    /// <summary>
    /// The text (translated when listed) with {0}, {1}... filled from args.
    /// </summary>
    public static string GetText(string text, params object[] args)
    {
        if (text == null)
        {
            return string.Empty;
        }
        int id;
        if (textIds.TryGetValue(text, out id))
        {
            return I18NLang.GetLang(id, args);
        }
        if (args == null || args.Length == 0)
        {
            return text;
        }
        return string.Format(text, args);
    }
}
