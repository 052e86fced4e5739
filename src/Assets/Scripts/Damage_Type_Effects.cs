/*
 * Static formulas for each damage type's status effect, taking procs per second, that type's share
 * of damage, the elapsed second and a duration multiplier. Most clamp the second to 1 through a
 * base duration times the multiplier, then switch to a fixed cap once the proc rate times share
 * exceeds a threshold that shrinks as time passes.
 */
using UnityEngine;

public class Damage_Type_Effects : MonoBehaviour
{
    public static float Puncture_Effect(float status_per_second, float damage_percantage, float second, float duration_multiplyer)
    {
        float puncture_max_duration = 6f * duration_multiplyer;
        // With 1 proc per second and multiplier 1, second 3 gives threshold 5/3, not exceeded, so
        // 1 × 0.05 × 3 = 0.15; from second 6 the cap of 0.25 applies.
        if (status_per_second * damage_percantage > 5f / Mathf.Clamp(second, 1, puncture_max_duration))
        {
            return 0.25f;
        }
        else
        {
            return status_per_second * damage_percantage * 0.05f * Mathf.Clamp(second, 1, puncture_max_duration);
        }
    }

    public static float Slash_Effect(float status_per_second, float damage_percantage, float second, float duration_multiplyer)
    {
        float slash_max_duration = 6f * duration_multiplyer;
        if (second == 0)
        {
            return 0;
        }
        else
        {
            // Lags one second behind elapsed time and stops growing past the max duration: with
            // multiplier 1.5 (max 9), second 5 counts 4 and second 12 counts 9.
            return 0.35f * status_per_second * damage_percantage * (second >= slash_max_duration + 1 ? Mathf.Floor(slash_max_duration) : (second - 1));
        }
    }

    public static float Elemental_Damage_Effect(float status_per_second, float damage_percantage, float second, float duration_multiplyer)
    {
        float elemental_max_duration = 6f * duration_multiplyer;
        // Linear in clamped seconds with no cap.
        return 0.5f * status_per_second * damage_percantage * Mathf.Clamp(second, 1, elemental_max_duration);
    }

    public static float Heat_Armour_Effect(float status_per_second, float damage_percantage, float second, float duration_multiplyer)
    {
        float heat_max_duration = 6f * duration_multiplyer;
        // At a high enough rate the result steps 0.15, 0.4, 0.5 for seconds 1, 2, 3 and up; second
        // 0 falls through to the formula.
        if (status_per_second * damage_percantage >= 1 / heat_max_duration)
        {
            if (second == 1)
            {
                return 0.15f;
            }
            else if (second == 2)
            {
                return 0.4f;
            }
            else if (second >= 3)
            {
                return 0.5f;
            }
        }
        // With multiplier 1 and rate times share 0.1, second 3 gives 0.15 × 3 × 0.1 × 6 = 0.27,
        // capped at 0.5.
        return Mathf.Clamp(0.15f * second * status_per_second * damage_percantage * heat_max_duration, 0, 0.5f);
    }


    public static float Blast_Damage(float status_per_second, float damage_percantage)
    {
        return 0.3f * status_per_second * damage_percantage;
    }

    public static float Gas_Damage(float status_per_second, float damage_percantage, float second, float duration_multiplyer)
    {
        float gas_max_duration = 6f * duration_multiplyer;
        if (status_per_second * damage_percantage >= 10 / Mathf.Clamp(second, 1, gas_max_duration))
        {
            return 5f;
        }
        else
        {
            return 0.5f * status_per_second * damage_percantage * Mathf.Clamp(second, 1, gas_max_duration);
        }
    }

    public static float Corrosive_Effect(float status_per_second, float damage_percantage, float second, float duration_multiplyer)
    {
        // Uses an 8-second base instead of 6; three tiers: full 0.8, 0.2 plus a growing part up to
        // 0.8 total, or a small linear value that ignores the second.
        float corrosive_max_duration = 8f * duration_multiplyer;
        if (status_per_second * damage_percantage > 10 / Mathf.Clamp(second, 1, corrosive_max_duration))
        {
            return 0.8f;
        }
        else if (status_per_second * damage_percantage > 1 / Mathf.Clamp(second, 1, corrosive_max_duration))
        {
            return 0.2f + Mathf.Clamp(0.06f * status_per_second * damage_percantage, 0f, 0.6f);
        }
        return 0.2f * status_per_second * damage_percantage;
    }

    public static float Magnetic_Viral_Effect(float status_per_second, float damage_percantage, float second, float duration_multiplyer)
    {
        float mag_viral_max_duration = 6f * duration_multiplyer;
        // Same tiers as corrosive with a 6-second base: cap 4.25, else 2 plus up to 2.25, else 2 ×
        // rate.
        if (status_per_second * damage_percantage > 10 / Mathf.Clamp(second, 1, mag_viral_max_duration))
        {
            return 4.25f;
        }
        else if (status_per_second * damage_percantage > 1 / Mathf.Clamp(second, 1, mag_viral_max_duration))
        {
            return 2f + Mathf.Clamp(0.25f * status_per_second * damage_percantage, 0f, 2.25f);
        }
        return 2f * status_per_second * damage_percantage;
    }

    public static float Cascadia_Value(float status)
    {
        // Linear: each unit of status adds 750.
        return 750f * status;
    }
}
