using System;
using UnityEngine;

/// <summary>
/// A label that mixes text with sprite digits and emoji ("{...}" segments). SetCombatPowerStr and
/// SetZhanLi show a number in the digit sprites; defaultAtlas holds the emoji sprites; lineWidth
/// is the width lines wrap at, 0 for none. SetMixStrByTime rolls a number up from 0.
/// </summary>
public class UIMix : UILabel
{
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
