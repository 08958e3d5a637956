/*
 * Enum naming two AI kinds, valued 0 and 1.
 */
using UnityEngine;

public enum AI_Type
{
    AI_Type_0 = 0,
    AI_Type_1,
}
