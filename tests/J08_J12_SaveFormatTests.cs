/*
 * Round-trip tests for the binary save format and the frame-timing log. The encoder tests write a
 * run of values into one shared byte buffer, read them back in the same order and check that each
 * decoder returns the offset where the next value starts. The factory tests build every victory
 * condition, measurement and command subtype by its byte id and check that decoding restores the
 * same concrete type. A hand-written bundle checks that a field is skipped when the stored version
 * predates it. The tutorial test saves a whole game and loads it again, and the frame-record test
 * reads the log text written to the console.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

public class J08_J12_SaveFormatTests
{
	/// <summary>
	/// Shared by every test in this class. Each test writes from its own start offset and reads
	/// back only what it wrote, so nothing carries over from one test to the next.
	/// </summary>
	static readonly byte[] buffer = new byte[4096];

	/// <summary>Gives every public field of the object a value other than its default.</summary>
	static void Fill(object obj)
	{
		// Only public instance fields are set, so private state and properties keep whatever the
		// constructor gave them.
		foreach (FieldInfo f in obj.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Each value differs from the type's default, so a field the format drops would show
			// up as a JSON difference after the round trip. Field types not matched here are left
			// unchanged. typeId is skipped so the id the factory set still matches the concrete
			// class.
			if (f.FieldType == typeof(int)) f.SetValue(obj, 7);
			else if (f.FieldType == typeof(float)) f.SetValue(obj, 2.5f);
			else if (f.FieldType.IsEnum && f.Name != "typeId") f.SetValue(obj, Enum.ToObject(f.FieldType, 1));
			else if (f.FieldType == typeof(List<ItemStack>)) f.SetValue(obj, new List<ItemStack> { new ItemStack((ItemID)3, 40) });
		}
	}

	/// <summary>
	/// Objects are compared by their JSON text because these tests need field-by-field equality.
	/// </summary>
	static string Json(object obj) => JsonConvert.SerializeObject(obj);

	[Fact]
	public void J08_DataEncoder_ContainersAndEnumsRoundTrip()
	{
		// Two stacks, so the test also checks that element order survives.
		var stacks = new List<ItemStack> { new ItemStack((ItemID)2, 5), new ItemStack((ItemID)4, 9) };
		var coords = new HashSet<FloorIntVector2> { new FloorIntVector2(1, 2), new FloorIntVector2(-3, 4) };
		// Items of an ext list are different UserCommand subclasses, and the decoder has to
		// rebuild each one as its own type.
		var commands = new List<UserCommand> { new ChangeColonyNameUserCommand("Isle") { timestamp = 4 }, new RemoveFinishedMarketContractUserCommand(9) };
		var itemInts = new Dictionary<ItemID, int> { { (ItemID)1, 10 }, { (ItemID)5, -2 } };
		var categories = new Dictionary<Item.Category, bool> { { (Item.Category)2, true } };
		// The value is created through the factory from its byte id, so decoding must restore the
		// subclass and not just the base type.
		var byteDict = new Dictionary<byte, ScenarioVictoryMeasurementInfo> { { 9, SerialiseFactory.Create<ScenarioVictoryMeasurementInfo>((byte)ScenarioVictoryMeasurementId.Cash_Money_Balance) } };
		var queue = new Queue<ItemStack>(stacks);
		var building = new Building { uid = 42 };
		var layer = new FloorTileLayer { coord = new FloorIntVector2(6, 7), layerIndex = 1 };
		var layerDict = new Dictionary<FloorIntVector2, FloorTileLayer> { { layer.coord, layer } };
		var blockDict = new Dictionary<StorageBlock, List<FloorTileLayer>> { { new StorageBlock { buildingUId = 42, index = 3 }, new List<FloorTileLayer> { layer } } };
		// Twelve values, 10 to 21. The decoder fills a caller-allocated array, which is why a
		// twelve-slot array is made before decoding.
		var heights = Enumerable.Range(10, 12).ToArray();

		// Every encode returns the offset just past what it wrote, and that result becomes the
		// start of the next value. The decodes below must run in exactly the same order.
		int offset = 0;
		offset = DataEncoder.EncodeList(stacks, buffer, offset);
		// Writes a null list, which must come back as null and not as an empty list.
		offset = DataEncoder.EncodeNullableList<ItemStack>(null, buffer, offset);
		offset = DataEncoder.Encode(coords, buffer, offset);
		// The start and end of the ext list are kept so the alternative decoder can be run over
		// the same bytes afterwards.
		int extListStart = offset;
		offset = DataEncoder.EncodeExtList(commands, buffer, offset);
		int extListEnd = offset;
		offset = DataEncoder.Encode(itemInts, buffer, offset);
		offset = DataEncoder.Encode(categories, buffer, offset);
		offset = DataEncoder.EncodeByteExtDict(byteDict, buffer, offset);
		offset = DataEncoder.Encode(queue, buffer, offset);
		offset = DataEncoder.EncodeEntity(building, buffer, offset);
		// The set holds a null next to the building. The decoder returns uids, with -1 in place of
		// the null.
		offset = DataEncoder.EncodeNullableEntities(new HashSet<Building> { building, null }, buffer, offset);
		offset = DataEncoder.EncodeFloorTileLayer(layer, buffer, offset);
		offset = DataEncoder.EncodeCoordLayerDict(layerDict, buffer, offset);
		offset = DataEncoder.Encode(blockDict, buffer, offset);
		offset = DataEncoder.EncodeFloorTileLayerHeights(heights, buffer, offset);
		offset = DataEncoder.EncodePure(-123456, buffer, offset);
		offset = DataEncoder.Encode(BuildingID.Space_Port, buffer, offset);
		offset = DataEncoder.Encode(KeyCode.RightControl, buffer, offset);
		offset = DataEncoder.Encode("colony", buffer, offset);
		int end = offset;

		// Decoding starts again at 0. Entities, layers and storage blocks come back as uids or Ref
		// types, not as the objects that were encoded.
		offset = 0;
		offset = DataEncoder.DecodeList(out List<ItemStack> stacks2, buffer, offset);
		offset = DataEncoder.DecodeNullableList(out List<ItemStack> nullList, buffer, offset);
		offset = DataEncoder.Decode(out HashSet<FloorIntVector2> coords2, buffer, offset);
		offset = DataEncoder.DecodeExtList(out List<UserCommand> commands2, buffer, offset);
		offset = DataEncoder.Decode(out Dictionary<ItemID, int> itemInts2, buffer, offset);
		offset = DataEncoder.Decode(out Dictionary<Item.Category, bool> categories2, buffer, offset);
		offset = DataEncoder.DecodeByteExtDict(out Dictionary<byte, ScenarioVictoryMeasurementInfo> byteDict2, buffer, offset);
		offset = DataEncoder.Decode(out Queue<ItemStack> queue2, buffer, offset);
		offset = DataEncoder.DecodeEntity(out int uid, buffer, offset);
		offset = DataEncoder.DecodeNullableEntities(out int[] uids, buffer, offset);
		offset = DataEncoder.DecodeFloorTileLayer(out FloorTileLayerRef layerRef, buffer, offset);
		offset = DataEncoder.DecodeCoordLayerDict(out Dictionary<FloorIntVector2, FloorTileLayerRef> layerDict2, buffer, offset);
		offset = DataEncoder.Decode(out Dictionary<StorageBlockRef, List<FloorTileLayerRef>> blockDict2, buffer, offset);
		// Must already have the encoded length, because it is filled through ref.
		var heights2 = new int[12];
		offset = DataEncoder.DecodeFloorTileLayerHeightsUsingRef(ref heights2, buffer, offset);
		offset = DataEncoder.DecodePure(out int pure, buffer, offset);
		offset = DataEncoder.Decode(out BuildingID buildingId, buffer, offset);
		offset = DataEncoder.Decode(out KeyCode key, buffer, offset);
		offset = DataEncoder.Decode(out string text, buffer, offset);

		// If any decoder read too few or too many bytes, every later value would be misread and
		// this final offset would not match.
		Assert.Equal(end, offset);
		Assert.Equal(Json(stacks), Json(stacks2));
		Assert.Null(nullList);
		Assert.Equal(coords, coords2);
		Assert.Equal(Json(commands), Json(commands2));
		Assert.Equal(new[] { typeof(ChangeColonyNameUserCommand), typeof(RemoveFinishedMarketContractUserCommand) }, commands2.Select(c => c.GetType()));
		// The alternative ext-list decoder must consume exactly the same span and give the same
		// commands.
		Assert.Equal(extListEnd, DataEncoder.DecodeExtListFix(out List<UserCommand> commands3, buffer, extListStart));
		Assert.Equal(Json(commands), Json(commands3));
		Assert.Equal(itemInts, itemInts2);
		Assert.Equal(categories, categories2);
		Assert.IsType<ScenarioVictoryMeasurementCashMoneyInfo>(byteDict2[9]);
		Assert.Equal(Json(queue), Json(queue2));
		Assert.Equal(42, uid);
		// Sorted because set order is not fixed: the real uid 42 comes first, then -1 for the null
		// entry.
		Assert.Equal(new[] { 42, -1 }, uids.OrderByDescending(i => i));
		Assert.Equal(Json(layer.GetRef()), Json(layerRef));
		Assert.Equal(1, layerDict2[layer.coord].layerIndex);
		var block = blockDict2.Single();
		Assert.Equal((42, 3), (block.Key.buildingUId, block.Key.index));
		Assert.Equal(layer.coord, block.Value.Single().coord);
		Assert.Equal(heights, heights2);
		Assert.Equal(-123456, pure);
		Assert.Equal(BuildingID.Space_Port, buildingId);
		Assert.Equal(KeyCode.RightControl, key);
		Assert.Equal("colony", text);
	}

	[Fact]
	public void J08_DataEncoder_WrongMarkerOrCountThrows()
	{
		// Writes an int at offset 3. Reading a list there must fail on the marker byte.
		int offset = DataEncoder.Encode(5, buffer, 3);
		var wrongMarker = Assert.Throws<Exception>(() => DataEncoder.DecodeList(out List<ItemStack> _, buffer, 3));
		// The message gives the offset it read from and the value it found in place of the list
		// marker.
		Assert.Equal("Expected LIST_VALUE at 3 got '5'", wrongMarker.Message);

		// A negative count and a very large count are both rejected.
		foreach (int count in new[] { -1, 1000000 })
		{
			// Builds a header by hand: the hash-set marker at 0, a byte of 1 at 1, then the count
			// at 2.
			buffer[0] = DataEncoder.HASHSET_VALUE;
			buffer[1] = 1;
			DataEncoder.Encode(count, buffer, 2);
			var badCount = Assert.Throws<Exception>(() => DataEncoder.DecodeNullableEntities(out int[] _, buffer, 0));
			// The reported offset of 6 is the position just past the count that was written at 2.
			Assert.Equal("Invalid element count " + count + " at 6", badCount.Message);
		}
	}

	[Fact]
	public void J09_VictoryConditionsAndMeasurement_RoundTripThroughFactory()
	{
		// One group, whose condition list the loop fills.
		var settings = new MultiplayerGameSettings { victoryConditionGroups = { new ScenarioVictoryConditionGroup() } };
		List<ScenarioVictoryConditionInfo> infos = settings.victoryConditionGroups[0].victoryConditionInfos;
		// Covers every victory id, so a subtype the factory or the serialiser misses would fail
		// here.
		foreach (ScenarioVictoryID id in Enum.GetValues(typeof(ScenarioVictoryID)))
		{
			var info = SerialiseFactory.Create<ScenarioVictoryConditionInfo>((byte)id);
			// The factory chooses the subclass from the byte id and sets typeId to match it.
			Assert.Equal(id, info.typeId);
			Fill(info);
			infos.Add(info);
		}
		int end = settings.Serialise(buffer, 0);
		var copy = new MultiplayerGameSettings();
		// Deserialise has to consume exactly the bytes that Serialise wrote.
		Assert.Equal(end, copy.Deserialise(buffer, 0));
		List<ScenarioVictoryConditionInfo> copies = copy.victoryConditionGroups.Single().victoryConditionInfos;
		// The types are compared first, so a wrong subclass with the same JSON shape would still
		// be caught.
		Assert.Equal(infos.Select(info => info.GetType()), copies.Select(info => info.GetType()));
		Assert.Equal(Json(infos), Json(copies));

		var measurement = SerialiseFactory.Create<ScenarioVictoryMeasurementInfo>((byte)ScenarioVictoryMeasurementId.Cash_Money_Balance);
		// A measurement encoded on its own and decoded as the base type comes back as its concrete
		// subclass.
		DataEncoder.Encode(measurement, buffer, 0);
		DataEncoder.Decode(out ScenarioVictoryMeasurementInfo measurementCopy, buffer, 0);
		Assert.IsType<ScenarioVictoryMeasurementCashMoneyInfo>(measurementCopy);
		Assert.Equal(ScenarioVictoryMeasurementId.Cash_Money_Balance, measurementCopy.typeId);
	}

	[Fact]
	public void J09_VersionGatedFields_SkippedForOlderBundles()
	{
		var info = new ScenarioVictoryConstructBuildingsInfo { buildingTypeId = (BuildingID)2, buildingAge = Age.LEVEL_3, amount = 4 };
		// Settings as build 1369 wrote them: its version first, and a condition with no age.
		int offset = new MultiplayerGameSettings { victoryConditionGroups = { new ScenarioVictoryConditionGroup() } }.Serialise(buffer, 0) - 4;
		DataEncoder.Encode(1369, buffer, 0);
		offset = DataEncoder.Encode(1, buffer, offset);
		// The condition fields follow, written in the old order without buildingAge.
		offset = DataEncoder.Encode(info.byteTypeId, buffer, offset);
		offset = DataEncoder.Encode(info.buildingTypeId, buffer, offset);
		offset = DataEncoder.Encode(info.amount, buffer, offset);
		offset = DataEncoder.Encode(info.timeLimitTicks, buffer, offset);
		offset = DataEncoder.Encode(info.energyGenerationMultipler, buffer, offset);
		var settings = new MultiplayerGameSettings();
		// The reader consumes exactly these bytes only if it skips the age field for this version.
		Assert.Equal(offset, settings.Deserialise(buffer, 0));
		var copy = (ScenarioVictoryConstructBuildingsInfo)settings.victoryConditionGroups.Single().victoryConditionInfos.Single();
		// The age takes its default, and the amount read correctly shows that the later fields
		// stayed aligned.
		Assert.Equal((Age._NONE, 4), (copy.buildingAge, copy.amount));
	}

	[Fact]
	public void J10_TutorialSavedOnItsFifthSegment_LoadsThere()
	{
		TestScene.Build();
		CoreManager.instance.PlayScenario(ResourceSingleton<ScenarioManager>.Instance.GetCoreScenario(ScenarioID.TUTORIAL_1), ScenarioDifficulty.NORMAL, false, null, 0);
		// Four clicks on Next move the tutorial from segment 0 to segment 4, its fifth.
		for (int i = 0; i < 4; i++)
		{
			GameUI.instance.tutorialBlackoutDialogueGlobalEnergyOverlayUI.ClickNext();
		}
		// A last segment with every field set, written and read back as it is.
		Game.instance.tutorialManager2.segments.Add(new TutorialSegment
		{
			dialogueId = (TutorialDialogueID)4,
			focusNaturalResourceTypeId = NaturalResourceID.COAL,
			focusItemTypeId = ItemID.STONE,
			startActions = new List<TutorialActionType> { (TutorialActionType)1, (TutorialActionType)3 },
			advanceActions = new List<TutorialActionType> { (TutorialActionType)2 },
			objectives = new List<GameObjective> { new GameObjective { dialogueId = (TutorialDialogueID)5, isComplete = true } },
			focusCoords = new List<FloorIntVector2> { new FloorIntVector2(3, 9) },
			focusRotation = FloorIntVector2.CreateFromRotationInt(2),
			isFocusFlipped = true,
			minCoord = new FloorIntVector2(1, 1),
			maxCoord = new FloorIntVector2(20, 30),
			isAutoAdvance = true,
			isSkippable = true,
		});
		// The snapshot is taken before saving, so the added segment is part of the comparison
		// after loading.
		string segments = Json(Game.instance.tutorialManager2.segments);
		ResourceSingleton<SaveGameManager>.Instance.SaveGame("j10");
		CoreManager.instance.LeaveGame();

		CoreManager.instance.LoadGame("j10");
		TutorialManager2 tutorial = Game.instance.tutorialManager2;
		Assert.Equal(segments, Json(tutorial.segments));
		// Loading resumes at the saved index with that segment's dialogue, and does not restart
		// the tutorial.
		Assert.Equal((4, TutorialDialogueID.T1_KeyboardControls), (tutorial.currentSegmentIndex, tutorial.currentSegment.dialogueId));
		Assert.True(GameUI.instance.tutorial1PanelUI.gameObject.activeSelf);
		// The tutorial UI is rebuilt for the restored segment, not only the data.
		Assert.Equal("Use the keyboard to move and rotate the camera.", GameUI.instance.tutorialDialogueOverlayPanelUI.bodyLbl.text);
	}

	[Fact]
	public void J11_Commands_RoundTripThroughFactoryById()
	{
		var boat = new TransportBoat { uid = 11 };
		var stop = new VehicleStop { uid = 12 };
		var terminal = new Building { uid = 13 };
		// Each command has a timestamp, so the decode test shows the timestamp is part of the
		// format.
		var commands = new UserCommand[]
		{
			new AddBoatTransportRuleUserCommand(boat, stop, ItemID.COAL, TransportRuleType.WHITELIST_ONLY_STORAGE) { timestamp = 100 },
			new AddAlliedTradeTerminalContributionRuleUserCommand(terminal, (BuildingAlliedTradeTerminalContributionRule.Type)1, ItemID.IRON, 30) { timestamp = 101 },
			new AddAlliedTradeTerminalWithdrawalOrderUserCommand(terminal, (BuildingAlliedTradeTerminalWithdrawalOrder.Type)1, ItemID.GOLD, 8) { timestamp = 102 },
		};
		// Checks the fixed byte ids the factory uses to pick each command's class.
		Assert.Equal(new byte[] { 108, 137, 139 }, commands.Select(c => c.byteTypeId));
		foreach (var command in commands)
		{
			// Each command is encoded alone from offset 0 and must decode over exactly the bytes
			// it used.
			int end = DataEncoder.Encode(command, buffer, 0);
			Assert.Equal(end, DataEncoder.Decode(out UserCommand copy, buffer, 0));
			Assert.Equal(command.GetType(), copy.GetType());
			// ToString is used as a field-by-field comparison, and it includes the timestamp.
			Assert.Equal(command.ToString(), copy.ToString());
			Assert.Contains("timestamp: " + command.timestamp, copy.ToString());
		}
	}

	[Fact]
	public void J12_FrameRecord_LogsRecordsAndNonZeroDirtyCounts()
	{
		// The start time is set a quarter second in the past so that Complete gives at least 0.25.
		// The upper bound of 5 leaves room for a slow run.
		var data = new FrameRecordData { type = FrameRecordData.Type.PLAYER_ACTION, playerAction = Player.Action.Check_Advice, startTime = Time.realtimeSinceStartup - 0.25f };
		data.Complete();
		Assert.InRange(data.totalTime, 0.25f, 5f);
		var record = new FrameRecord
		{
			gameTime = 77,
			totalTime = 0.5f,
			datas = { data, new FrameRecordData { type = FrameRecordData.Type.ITEM_CATEGORY_DEMAND, totalTime = 0.125f } },
			dirtyEntityCountDict = new Dictionary<EntityInfo.Type, int> { { EntityInfo.Type.BUILDING, 3 }, { EntityInfo.Type.FLORA, 0 } },
		};

		// Captures the text that Output writes to the console.
		string text = TestScene.Console(record.Output);
		// The header shows the game time in brackets and the total time to four decimals.
		Assert.StartsWith("#FRAME#FRAME WARNING[77] took 0.5000:", text);
		Assert.Contains("[0]T:" + data.totalTime.ToString("0.0000") + " - player action:Check_Advice", text);
		// An entry with no player action ends right after its time.
		Assert.Contains("[1]T:0.1250" + System.Environment.NewLine, text);
		Assert.Contains("BUILDING:3", text);
		// Dirty-entity types with a count of zero are left out of the log.
		Assert.DoesNotContain("FLORA", text);

		// A played game: a tick slower than a frame at the tick rate writes the steps it ran.
		TestScene.PlayGame();
		// Any tick that emits the advice-changed event now sleeps 40 ms, which makes it slow
		// enough to be logged.
		new GameObject("slow").Listen("meAdviceChanged", () => System.Threading.Thread.Sleep(40));
		text = TestScene.Console(() =>
		{
			for (int i = 0; i < 60; i++) Game.instance.ProcessTick();
		});
		// Only tick 60 is expected to be logged, with the advice check as its first recorded step.
		Assert.Matches(@"#FRAME#FRAME WARNING\[60\] took 0\.\d{4}:\r?\n\[0\]T:0\.\d{4} - player action:Check_Advice\r?\n\[1\]", text);
	}
}
