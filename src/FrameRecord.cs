/*
 * Holds timing data for one game frame. Output logs it as a single Debug.Log message prefixed
 * "#FRAME#". The message has a header with gameTime and totalTime to four decimals, one indexed
 * line per FrameRecordData, a separator, each entity type with a non-zero dirty count, then
 * customLog.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class FrameRecord
{
    public int gameTime;
    public float startTime;
    public float totalTime;
    public int dirtyFloorTileLayerCount;

    public Dictionary<EntityInfo.Type, int> dirtyEntityCountDict;

    public List<FrameRecordData> datas = new List<FrameRecordData>();

    public StringBuilder customLog;

    public void Output()
    {
        var txt = new StringBuilder();
        txt.AppendFormat("FRAME WARNING[{0}] took {1}:", gameTime, totalTime.ToString("0.0000"));
        for (int Index = 0, Length = datas.Count; Index < Length; Index++)
        {
            txt.AppendLine();
            txt.AppendFormat("[{0}]{1}", Index, datas[Index].ToString());
        }
        txt.AppendLine();
        txt.Append("----------------------");
        // dirtyEntityCountDict must be assigned before Output runs; if it is null, the foreach
        // throws NullReferenceException.
        foreach (var pair in dirtyEntityCountDict)
        {
            if (pair.Value > 0)
            {
                txt.AppendLine();
                txt.AppendFormat("{0}:{1}", pair.Key, pair.Value);
            }
        }
        txt.AppendLine();
        txt.Append(customLog);
        Debug.Log("#FRAME#" + txt);
    }
}
