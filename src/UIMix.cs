using System;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// A label that mixes text with sprite digits and emoji ("{...}" segments). Setting text builds
/// one child per part of each line, named Child_line_part: a UISprite for an emoji
/// ("{Texture:n}"), a UILabel for a run of text, and one UILabel for what stands between "{mg:}"
/// and "{mg}", braces and all (a chat link). A new text reuses the children in order (so a link
/// label keeps its name and handlers) and drops the ones left over. SetCombatPowerStr and
/// SetZhanLi show a number in the digit sprites; defaultAtlas holds the emoji sprites; lineWidth
/// is the width lines wrap at, 0 for none. SetMixStrByTime rolls a number up from 0.
/// </summary>
public class UIMix : UILabel
{
    private static readonly Regex Parts = new Regex(@"\{mg:\}(?<label>.*?)\{mg\}|\{Texture:(?<sprite>[^}]*)\}|(?<label>(?:[^{]|\{(?!mg:\}|Texture:))+)");

    public UIAtlas defaultAtlas;
    private int mLineWidth;
    private int rollTarget;
    private float rollTime;
    private float rollElapsed;
    private bool rolling;
    private Action rollEnd;

    public int lineWidth
    {
        get
        {
            return mLineWidth;
        }
        set
        {
            mLineWidth = value;
            if (value > 0)
            {
                width = value;
            }
        }
    }

    public new string text
    {
        get
        {
            return base.text;
        }
        set
        {
            base.text = value;
            BuildParts();
        }
    }

    public void SetCombatPowerStr(long combatPower)
    {
        text = combatPower.ToString();
    }

    public void SetZhanLi(string zhanLi)
    {
        text = zhanLi;
    }

    /// <summary>
    /// Counts the shown number up from 0 to value over seconds, then calls onEnd.
    /// </summary>
    public void SetMixStrByTime(int value, int seconds, Action onEnd)
    {
        rollTarget = value;
        rollTime = seconds;
        rollElapsed = 0f;
        rollEnd = onEnd;
        rolling = true;
        text = "0";
    }

    /// <summary>
    /// Stops a count SetMixStrByTime started, without calling its end.
    /// </summary>
    public void CloseMixStrByTime()
    {
        rolling = false;
        rollEnd = null;
    }

    private void BuildParts()
    {
        int count = 0;
        string[] lines = (base.text ?? string.Empty).Split('\n');
        for (int line = 0; line < lines.Length; line++)
        {
            int part = 0;
            foreach (Match match in Parts.Matches(lines[line]))
            {
                bool isSprite = match.Groups["sprite"].Success;
                Transform child = count < transform.childCount ? transform.GetChild(count) : null;
                if (child != null && (isSprite ? child.GetComponent<UISprite>() == null : child.GetComponent<UILabel>() == null))
                {
                    DropChildrenFrom(count);
                    child = null;
                }
                if (child == null)
                {
                    GameObject go = new GameObject(string.Format("Child_{0}_{1}", line, part));
                    go.transform.parent = transform;
                    if (isSprite)
                    {
                        go.AddComponent<UISprite>().atlas = defaultAtlas;
                    }
                    else
                    {
                        go.AddComponent<UILabel>();
                    }
                    child = go.transform;
                }
                if (isSprite)
                {
                    child.GetComponent<UISprite>().spriteName = match.Groups["sprite"].Value;
                }
                else
                {
                    child.GetComponent<UILabel>().text = match.Groups["label"].Value;
                }
                count++;
                part++;
            }
        }
        DropChildrenFrom(count);
    }

    private void DropChildrenFrom(int index)
    {
        while (transform.childCount > index)
        {
            NGUITools.Destroy(transform.GetChild(index).gameObject);
        }
    }

    private void Update()
    {
        if (!rolling)
        {
            return;
        }
        rollElapsed += Time.deltaTime;
        if (rollElapsed < rollTime)
        {
            text = ((int)(rollTarget * rollElapsed / rollTime)).ToString();
            return;
        }
        rolling = false;
        text = rollTarget.ToString();
        Action end = rollEnd;
        rollEnd = null;
        if (end != null)
        {
            end();
        }
    }
}
