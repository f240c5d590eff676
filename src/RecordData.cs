/*
 * Static run statistics shared between scenes and reset by RecordDataClear.
 */
using UnityEngine;

public static class RecordData
{
    public static int waveCur = 0;
    public static int totalTens;
    public static int overloadsSurvived;
    public static bool newRecord;
}
