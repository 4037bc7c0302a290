/*
 * Holds the data for one tutorial step and writes it to or reads it from a byte buffer. Its fields
 * cover the dialogue, an optional focus resource or item, start and advance actions, objectives,
 * focus coordinates, rotation and flip, a coordinate range, and auto-advance, hide and skip flags.
 * Both methods pass an offset through successive DataEncoder calls and return the offset just past
 * the last value. Deserialise must read in the same order Serialise writes. Fields gated on
 * Game.instance.currentBundleVersion are read only when that version is high enough; otherwise
 * they keep their current values.
 */
using System.Collections.Generic;

public class TutorialSegment : ISerialisable
{
	public TutorialDialogueID dialogueId;
	public NaturalResourceID focusNaturalResourceTypeId = NaturalResourceID._NONE;
	public ItemID focusItemTypeId = ItemID._NONE;

	public List<TutorialActionType> startActions = new List<TutorialActionType>();
	public List<TutorialActionType> advanceActions = new List<TutorialActionType>();

	public List<GameObjective> objectives = new List<GameObjective>();
	public List<FloorIntVector2> focusCoords = new List<FloorIntVector2>();
	public FloorIntVector2 focusStartCoord;
	public FloorIntVector2 focusEndCoord;

	public FloorIntVector2 focusRotation;
	public bool isFocusFlipped;

	public FloorIntVector2 minCoord;
	public FloorIntVector2 maxCoord;

	public bool isAutoAdvance;
	public bool isHideable;
	public bool isSkippable;

	#region ISerialisable Members
	/// <summary>
	/// Always writes every field, including the gated ones. The result therefore reads back
	/// correctly only while currentBundleVersion is at least 261.
	/// </summary>
	public int Serialise (byte[] buffer, int offset)
	{
		offset = DataEncoder.Encode (dialogueId, buffer, offset);
		offset = DataEncoder.Encode (focusNaturalResourceTypeId, buffer, offset);
		offset = DataEncoder.Encode (focusItemTypeId, buffer, offset);
		offset = DataEncoder.Encode (startActions, buffer, offset);
		// Objectives are written between startActions and advanceActions rather than in
		// declaration order. Deserialise follows the same order, and the two must change together.
		offset = DataEncoder.EncodeList<GameObjective> (objectives, buffer, offset);
		offset = DataEncoder.Encode (advanceActions, buffer, offset);
		offset = DataEncoder.EncodeList<FloorIntVector2> (focusCoords, buffer, offset);
		// EncodeObj is paired with DecodeObj<FloorIntVector2> in Deserialise, unlike minCoord and
		// maxCoord, which use plain Encode and Decode.
		offset = DataEncoder.EncodeObj (focusRotation, buffer, offset);
		offset = DataEncoder.Encode (isFocusFlipped, buffer, offset);
		offset = DataEncoder.Encode (minCoord, buffer, offset);
		offset = DataEncoder.Encode (maxCoord, buffer, offset);
		offset = DataEncoder.Encode (isAutoAdvance, buffer, offset);
		offset = DataEncoder.Encode (isHideable, buffer, offset);
		offset = DataEncoder.Encode (isSkippable, buffer, offset);
		return offset;
	}
	public int Deserialise (byte[] buffer, int offset)
	{
		offset = DataEncoder.Decode (out dialogueId, buffer, offset);
		// Data for a bundle version below 261 has no focus resource or item. Reading them anyway
		// would shift every later value.
		if (Game.instance.currentBundleVersion >= 261) {
			offset = DataEncoder.Decode (out focusNaturalResourceTypeId, buffer, offset);
			offset = DataEncoder.Decode (out focusItemTypeId, buffer, offset);
		}
		offset = DataEncoder.Decode (out startActions, buffer, offset);
		offset = DataEncoder.DecodeList<GameObjective> (out objectives, buffer, offset);
		offset = DataEncoder.Decode (out advanceActions, buffer, offset);
		offset = DataEncoder.DecodeList<FloorIntVector2> (out focusCoords, buffer, offset);
		offset = DataEncoder.DecodeObj<FloorIntVector2> (out focusRotation, buffer, offset);
		offset = DataEncoder.Decode (out isFocusFlipped, buffer, offset);
		// The coordinate range is also gated at 261 and sits after isFocusFlipped, matching the
		// write order.
		if (Game.instance.currentBundleVersion >= 261) {
			offset = DataEncoder.Decode (out minCoord, buffer, offset);
			offset = DataEncoder.Decode (out maxCoord, buffer, offset);
		}
		offset = DataEncoder.Decode (out isAutoAdvance, buffer, offset);
		offset = DataEncoder.Decode (out isHideable, buffer, offset);
		// Below bundle version 110 there is no isSkippable value, so the field keeps its value.
		if (Game.instance.currentBundleVersion >= 110) {
			offset = DataEncoder.Decode (out isSkippable, buffer, offset);
		}
		return offset;
	}
	#endregion
}
