/*
 * Times one unit of work within a frame. Complete sets totalTime to Time.realtimeSinceStartup
 * minus startTime, so startTime must hold a reading taken when the work began. type selects which
 * field ToString prints, and an ITEM_CATEGORY_DEMAND record prints only its time.
 */
using System;
using System.Text;
using UnityEngine;

public class FrameRecordData
{
    public enum Type
    {
        PLAYER_ACTION,
        ITEM_DEMAND,
        ITEM_CATEGORY_DEMAND,
        ENTITY_ACTION,
        USER_COMMAND
    }

    public Type type;
    public TimestampAction action;
    public ItemDemand itemDemand;
    public UserCommand userCommand;
    public Player.Action playerAction;

    public float startTime;
    public float totalTime;

    public void Complete()
    {
        totalTime = Time.realtimeSinceStartup - startTime;
    }

    public override string ToString()
    {
        var txt = new StringBuilder();
        txt.AppendFormat("T:{0}", totalTime.ToString("0.0000"));
        switch (type)
        {
            case Type.USER_COMMAND:
                // With ?., a null userCommand or itemDemand adds nothing after the label, because
                // concatenating a null string yields an empty one.
                txt.Append(" - userCommand:" + userCommand?.ToString());
                break;
            case Type.PLAYER_ACTION:
                txt.Append(" - player action:" + playerAction.ToString());
                break;
            case Type.ENTITY_ACTION:
                txt.Append(" - entity action:" + action.ToString());
                break;
            case Type.ITEM_DEMAND:
                txt.Append(" - item demand:" + itemDemand?.ToString());
                break;
        }
        return txt.ToString();
    }
}
