/*
 * Location codes step by 10, except INIT at 1 and MBQF at 55.
 */
using UnityEngine;

public enum LocationId
{
    INIT = 1,
    AFGH = 10,
    MAFR = 20,
    CYPR = 30,
    GNTN = 40,
    MTBS = 50, // ここじゃない
    MBQF = 55,
    HLSP = 60,
    FLYK = 70
};
