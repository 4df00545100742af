using System;
using UnityEngine;

/// <summary>
/// Turns a ring of the lucky wheel: TurntableRevolutions spins it a few full turns and eases it
/// to stop at angle, in direction 1 or -1. bigEffect hears the phases (0 start, 1 full speed,
/// 3 slowing, 4 stopped, signed by the direction) and endRing runs when it stops.
/// </summary>
public class TurnSmoothDamp : MonoBehaviour
{
    private const int TURNS = 3;
    private const float TURN_TIME = 4f;

    public Action<int> bigEffect;
    public Action endRing;

    private GameObject ring;
    private int direction;
    private float targetAngle;
    private float time;
    private int phase;
    private bool isTurning;

    public static TurnSmoothDamp Get(GameObject go)
    {
        TurnSmoothDamp turn = go.GetComponent<TurnSmoothDamp>();
        if (turn == null)
        {
            turn = go.AddComponent<TurnSmoothDamp>();
        }
        return turn;
    }

    public void TurntableRevolutions(GameObject go, int dir, float angle)
    {
        ring = go;
        direction = dir;
        targetAngle = 360f * TURNS + angle;
        time = 0f;
        isTurning = true;
        SetPhase(0);
    }

    void Update()
    {
        if (!isTurning)
        {
            return;
        }
        time += Time.deltaTime;
        float t = time / TURN_TIME;
        if (t >= 1f)
        {
            SetAngle(targetAngle);
            isTurning = false;
            SetPhase(4);
            if (endRing != null)
            {
                endRing();
            }
            return;
        }
        // Eased in and out: fast in the middle, slow at both ends.
        float eased = t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
        SetAngle(targetAngle * eased);
        if (t >= 0.7f)
        {
            SetPhase(3);
        }
        else if (t >= 0.2f)
        {
            SetPhase(1);
        }
    }

    private void SetAngle(float angle)
    {
        ring.transform.localEulerAngles = new Vector3(0f, 0f, direction * angle);
    }

    private void SetPhase(int value)
    {
        if (phase == value && value != 0)
        {
            return;
        }
        phase = value;
        if (bigEffect != null)
        {
            bigEffect(value * direction);
        }
    }
}
