/*
 * Drives a single on-screen tooltip that follows a hovered entity or the mouse and describes its
 * target according to a State value. Callers pick an Activate overload for the kind of target: an
 * entity, an entity info, a floor tile layer, a sculpt mode or a bare message. Each overload
 * stores its target, clears the others, redraws the labels and colour, and then starts a show that
 * reveals the content after an optional delay. The coroutines run on CoreManager, and a 0.2-second
 * refresh loop keeps redrawing targets whose text changes over time. CustomUpdate repositions the
 * panel while it is activated, and Deactivate stops both coroutines and clears the targets.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Tooltip2UI : BaseMonoBehaviour
{
	public enum Mode
	{
		DEFAULT,
		CUSTOM
	}

	/// <summary>
	/// Selects the background colour and headline that Redraw builds; the placing states read
	/// currentEntityInfo, the removal and dismantle states read currentEntity, and SCULPT reads
	/// currentSculptMode.
	/// </summary>
	public enum State
	{
		DEFAULT,
		BUILD,
		INVALID_BUILD,
		REMOVE,
		CANT_REMOVE,
		SCULPT,
		INVALID_SCULPT,
		STRUCTURE,
		INVALID_STRUCTURE,
		FLAG,
		INVALID_END_ROAD,
		START_PATH,
		COMPLETE_PATH,
		PRIORITY_LAYER,
		INVALID_PRIORITY_LAYER,
		REMOVE_PRIORITY_LAYER,
		START_ROAD,
		COMPLETE_ROAD,
		INVALID_START_ROAD,
		INVALID_START_PATH,
		SET_ROAD_WAYPOINT,
		SCOUT,
		INCORRECT_FILTERED_LAYER,
		INVALID_TRACK,
		REMOVE_STRUCTURE,
		PLACE_FLAG,
		INVALID_PLACE_FLAG,
		DECONSTRUCT,
		CANT_DECONSTRUCT,
		BUILD_ROAD_BRIDGE,
		INVALID_BUILD_ROAD_BRIDGE
	}

	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before this object wakes and after it
	/// is destroyed.
	/// </summary>
	public static Tooltip2UI instance;

	/// <summary>
	/// Redraw paints backgroundImg with one of these four colours for each state; the removal
	/// states and INVALID_PRIORITY_LAYER use destroyColour.
	/// </summary>
	public Color defaultColour;

	public Color buildColour;

	public Color invalidColour;

	public Color destroyColour;

	public Image backgroundImg;

	public Image iconImg;

	/// <summary>
	/// The pointer is shown as soon as ActivateInternal runs, but content stays hidden until Show,
	/// so during a delay only the pointer is visible.
	/// </summary>
	public GameObject pointer;

	public GameObject content;

	public RectTransform mainRect;

	public TMP_Text mainLabel;

	public TMP_Text subLabel;

	/// <summary>
	/// CustomUpdate uses its rect size to turn viewport coordinates into an anchored position.
	/// </summary>
	public RectTransform targetHolder;

	/// <summary>
	/// Shown for a hovered military building (a watchtower).
	/// </summary>
	public TooltipExtraBuildingMilitaryUI extraBuildingMilitaryUI;

	/// <summary>
	/// Seconds ShowCo waits before revealing the content; zero or less shows it at once. Deactivate
	/// resets it to -1, so a caller that wants a delay has to set it again before each activation.
	/// </summary>
	public float delay = -1f;

	/// <summary>
	/// Every Activate change test includes this, so a new message with the same target and state
	/// still redraws.
	/// </summary>
	private string subMessage = "";

	/// <summary>
	/// Only the age-taking EntityInfo overload writes this, and Deactivate leaves it alone, so the
	/// plain EntityInfo overload reuses the last age stored in the BUILD and INVALID_BUILD
	/// headlines.
	/// </summary>
	private Age currentAge;

	private EntityInfo currentEntityInfo;

	private Entity currentEntity;

	private FloorTileLayer currentFloorTileLayer;

	/// <summary>
	/// Filled by TryGetRender in CustomUpdate and cleared by Deactivate.
	/// </summary>
	private EntityRender entityRender;

	/// <summary>
	/// Deactivate resets this to SIDE, which is why the sculpt overload also checks showCo.
	/// </summary>
	private InputSculptState.SculptMode currentSculptMode;

	private State state;

	private Mode mode;

	/// <summary>
	/// Not cleared when ShowCo finishes, so it stays non-null from any activation until the next
	/// Deactivate.
	/// </summary>
	private Coroutine showCo;

	private bool isNewThing;

	/// <summary>
	/// Set by Show and cleared by Deactivate; CustomUpdate moves the panel only while it is true.
	/// </summary>
	private bool isActivated;

	/// <summary>
	/// When true, a refresh loop keeps redrawing; the entity overload forces it on for units and
	/// growing trees.
	/// </summary>
	private bool shouldRefresh;

	private Coroutine refreshCo;

	/// <summary>
	/// Registers the singleton and hides the whole object; ActivateInternal turns it on again.
	/// </summary>
	private void Awake()
	{
		instance = this;
		base.gameObject.SetActive(false);
	}

	private void OnDestroy()
	{
		instance = null;
	}

	public void UnInitGame()
	{
		Deactivate();
	}

	public void Activate(Entity entity, State state, string subMessage = "", bool shouldRefresh = false)
	{
		// Nothing happens when the entity, message and state all match, so calling this every
		// frame for the same hover does not restart the delay or the refresh loop.
		if (!(entity == currentEntity) || !(subMessage == this.subMessage) || state != this.state)
		{
			// Moving the destroy listener from the old entity to the new one lets a destroyed
			// target close the tooltip through CurrentEntity_onDestroyed.
			if (currentEntity != null)
			{
				currentEntity.onDestroyed -= CurrentEntity_onDestroyed;
			}
			currentEntity = entity;
			currentEntity.onDestroyed += CurrentEntity_onDestroyed;
			currentEntityInfo = null;
			currentFloorTileLayer = null;
			this.state = state;
			this.subMessage = subMessage;
			// Units and growing trees have status or growth text that changes while hovered, so
			// they always poll even when the caller passed false.
			if (entity.type == EntityInfo.Type.UNIT)
			{
				shouldRefresh = true;
			}
			else if (entity is Tree && (entity as Tree).state == Flora.State.GROWING)
			{
				shouldRefresh = true;
			}
			this.shouldRefresh = shouldRefresh;
			// Redraw runs before ActivateInternal so the labels are filled before the content can
			// appear.
			Redraw();
			ActivateInternal();
		}
	}

	public void Activate(EntityInfo entityInfo, Age age, State state, string subMessage = "")
	{
		// The age is stored before delegating, and the delegated change test ignores it, so a new
		// age with the same info, message and state is stored but not redrawn.
		currentAge = age;
		Activate(entityInfo, state, subMessage);
	}

	public void Activate(EntityInfo entityInfo, State state, string subMessage = "")
	{
		// Clearing the entity and floor layer keeps Redraw's DEFAULT branch and the removal states
		// from reading an earlier target.
		if (!(entityInfo == currentEntityInfo) || !(subMessage == this.subMessage) || state != this.state)
		{
			if (currentEntity != null)
			{
				currentEntity.onDestroyed -= CurrentEntity_onDestroyed;
			}
			currentEntity = null;
			currentFloorTileLayer = null;
			currentEntityInfo = entityInfo;
			this.state = state;
			this.subMessage = subMessage;
			Redraw();
			ActivateInternal();
		}
	}

	public void Activate(FloorTileLayer floorTileLayer, State state, string subMessage = "")
	{
		if (!(floorTileLayer == currentFloorTileLayer) || !(subMessage == this.subMessage) || state != this.state)
		{
			if (currentEntity != null)
			{
				currentEntity.onDestroyed -= CurrentEntity_onDestroyed;
			}
			currentEntity = null;
			currentEntityInfo = null;
			currentFloorTileLayer = floorTileLayer;
			this.state = state;
			this.subMessage = subMessage;
			Redraw();
			ActivateInternal();
		}
	}

	public void Activate(InputSculptState.SculptMode sculptMode, State state, string subMessage = "")
	{
		// The extra showCo test matters after Deactivate. Deactivate resets the mode to SIDE, so
		// hovering SIDE again with the same state and message would otherwise match and never
		// show.
		if (sculptMode != currentSculptMode || !(subMessage == this.subMessage) || state != this.state || showCo == null)
		{
			if (currentEntity != null)
			{
				currentEntity.onDestroyed -= CurrentEntity_onDestroyed;
			}
			currentEntity = null;
			currentEntityInfo = null;
			currentFloorTileLayer = null;
			currentSculptMode = sculptMode;
			this.state = state;
			this.subMessage = subMessage;
			Redraw();
			ActivateInternal();
		}
	}

	/// <summary>
	/// Like the sculpt overload, this one also re-runs after Deactivate, so a repeated message can
	/// restart a show that Deactivate cancelled; a show still waiting for its delay is not restarted.
	/// </summary>
	public void Activate(string subMessage, State state)
	{
		if (!(subMessage == this.subMessage) || state != this.state || showCo == null)
		{
			if (currentEntity != null)
			{
				currentEntity.onDestroyed -= CurrentEntity_onDestroyed;
			}
			currentEntity = null;
			currentEntityInfo = null;
			currentFloorTileLayer = null;
			this.state = state;
			this.subMessage = subMessage;
			Redraw();
			ActivateInternal();
		}
	}

	/// <summary>
	/// Restarts the 0.2-second redraw loop even when shouldRefresh is false; the loop then runs
	/// until Deactivate, a later show or another restart stops it.
	/// </summary>
	public void ForceRefresh()
	{
		if (refreshCo != null)
		{
			CoreManager.instance.StopCoroutine(refreshCo);
		}
		refreshCo = CoreManager.instance.StartCoroutine(RefreshCo());
	}

	/// <summary>
	/// Because the coroutines are hosted on CoreManager, the old one is stopped first so that at
	/// most one show and one refresh loop stay alive. When delay is zero or less, ShowCo reaches
	/// Show inside StartCoroutine, before the refresh block below runs.
	/// </summary>
	private void ActivateInternal()
	{
		base.gameObject.SetActive(true);
		pointer.SetActive(true);
		if (showCo != null)
		{
			CoreManager.instance.StopCoroutine(showCo);
		}
		showCo = CoreManager.instance.StartCoroutine(ShowCo());
		if (shouldRefresh)
		{
			if (refreshCo != null)
			{
				CoreManager.instance.StopCoroutine(refreshCo);
			}
			refreshCo = CoreManager.instance.StartCoroutine(RefreshCo());
		}
	}

	/// <summary>
	/// Hides the content and pointer but leaves the game object active, and clears the entity, info
	/// and floor targets so that the next Activate call for them sees a change.
	/// </summary>
	public void Deactivate()
	{
		if (showCo != null)
		{
			CoreManager.instance.StopCoroutine(showCo);
		}
		showCo = null;
		if (refreshCo != null)
		{
			CoreManager.instance.StopCoroutine(refreshCo);
		}
		refreshCo = null;
		content.SetActive(false);
		pointer.SetActive(false);
		if (currentEntity != null)
		{
			currentEntity.onDestroyed -= CurrentEntity_onDestroyed;
		}
		currentSculptMode = InputSculptState.SculptMode.SIDE;
		currentEntity = null;
		currentEntityInfo = null;
		currentFloorTileLayer = null;
		entityRender = null;
		delay = -1f;
		shouldRefresh = false;
		isActivated = false;
	}

	/// <summary>
	/// Redraws at once and then every 0.2 seconds; it has no exit of its own and runs until it is
	/// stopped.
	/// </summary>
	private System.Collections.IEnumerator RefreshCo()
	{
		while (true)
		{
			Redraw();
			yield return new WaitForSeconds(0.2f);
		}
	}

	/// <summary>
	/// Subscribed to the target entity's onDestroyed by the entity overload, so the tooltip closes
	/// when its target goes away.
	/// </summary>
	private void CurrentEntity_onDestroyed(Entity entity)
	{
		Deactivate();
	}

	private System.Collections.IEnumerator ShowCo()
	{
		// With delay at -1 or 0 there is no yield, so Show runs within the StartCoroutine call.
		if (delay > 0f)
		{
			yield return new WaitForSeconds(delay);
		}
		Show();
	}

	/// <summary>
	/// Once content is visible the refresh loop starts again from the show, if the target asked
	/// for polling.
	/// </summary>
	private void Show()
	{
		content.SetActive(true);
		isActivated = true;
		if (refreshCo != null)
		{
			CoreManager.instance.StopCoroutine(refreshCo);
		}
		refreshCo = shouldRefresh ? CoreManager.instance.StartCoroutine(RefreshCo()) : null;
	}

	/// <summary>
	/// Not a Unity message, so it runs only when a caller invokes it. Viewport coordinates run from
	/// 0 to 1 and are scaled by the holder's size: viewport (0.5, 0.25) in a 1920 by 1080 holder
	/// gives (960, 270). That lines up only if mainRect is anchored at the holder's lower-left
	/// corner.
	/// </summary>
	public void CustomUpdate()
	{
		if (isActivated)
		{
			Vector2 viewportPos = Vector2.zero;
			// An entity with a render is followed at its world position; an entity without one, or
			// no entity at all, falls back to the mouse position.
			if (currentEntity != null && currentEntity.TryGetRender(out entityRender))
			{
				viewportPos = CameraManager.instance.cam.WorldToViewportPoint(entityRender.transform.position);
			}
			else
			{
				viewportPos = CameraManager.instance.cam.ScreenToViewportPoint(Input.mousePosition);
			}
			Vector2 anchoredPosition = new Vector2(viewportPos.x * targetHolder.rect.width, viewportPos.y * targetHolder.rect.height);
			mainRect.anchoredPosition = anchoredPosition;
		}
	}

	public void ForceRedraw()
	{
		Redraw();
	}

	private void Redraw()
	{
		// Each redraw first resets the optional parts so that the icon, a hidden sub-label or the
		// military panel from an earlier target does not carry over; the cases below turn on only
		// what they need.
		subLabel.gameObject.SetActive(true);
		iconImg.gameObject.SetActive(false);
		extraBuildingMilitaryUI.gameObject.SetActive(false);
		// Only a watchtower hovered in DEFAULT state gets the military panel, and its Init shows
		// the panel unless the building is TEMPORARY.
		if (state == State.DEFAULT && currentEntity is Building building && building.typeId == BuildingID.Watchtower)
		{
			extraBuildingMilitaryUI.Init(building);
		}
		switch (state)
		{
		case State.DEFAULT:
			backgroundImg.color = defaultColour;
			if (currentEntity != null)
			{
				switch (currentEntity.type)
				{
				case EntityInfo.Type.RESOURCE:
					iconImg.gameObject.SetActive(true);
					iconImg.sprite = IconManager.instance.GetSpriteIcon((currentEntity as Item).typeId);
					// With dev tools on, the name is followed by a space and the uid; the same
					// pattern repeats in the cases below.
					mainLabel.text = currentEntity.GetName() + (ResourceSingleton<DevTools>.Instance.isOn ? (" " + currentEntity.uid) : "");
					if ((currentEntity as Item).destinationBuilding != null)
					{
						subLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_ItemHeadingTo"), ((currentEntity as Item).destinationBuilding).GetName().ToBuildingInstance());
					}
					else
					{
						subLabel.text = "";
					}
					break;
				case EntityInfo.Type.NATURAL_RESOURCE:
				{
					iconImg.gameObject.SetActive(true);
					iconImg.sprite = IconManager.instance.GetSpriteIcon((currentEntity as NaturalResource).typeId);
					mainLabel.text = currentEntity.GetName() + (ResourceSingleton<DevTools>.Instance.isOn ? (" " + currentEntity.uid) : "");
					NaturalResourceGroup naturalResourceGroup;
					// When the node belongs to a known group, the text also shows the group's
					// amount visible to the local player; otherwise it shows only the node's own
					// amount.
					if (Game.instance.naturalResourceGroupDict.TryGetValue((currentEntity as NaturalResource).groupId, out naturalResourceGroup))
					{
						subLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_YieldsNatResGrp"), (currentEntity as NaturalResource).amount, naturalResourceGroup.GetVisibleAmount(Player.me), Game.instance.codex.GetItemByNaturalResourceId((currentEntity as NaturalResource).typeId).ToName().ToItemName());
					}
					else
					{
						subLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_YieldsNatRes"), (currentEntity as NaturalResource).amount, Game.instance.codex.GetItemByNaturalResourceId((currentEntity as NaturalResource).typeId).ToName().ToItemName());
					}
					break;
				}
				case EntityInfo.Type.WATER_CONTENT:
				{
					mainLabel.text = currentEntity.GetName() + (ResourceSingleton<DevTools>.Instance.isOn ? (" " + currentEntity.uid) : "");
					WaterContentInfo info = currentEntity.GetInfo<WaterContentInfo>();
					// Names only the first item type in the fish provider's list of generated
					// resources.
					subLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_YieldsFish"), info.GetCompInfo<WaterContentFishProviderDataInfo>(EntityDataComponent.TypeID.WaterContent_Fish_Provider).resourcesGenerated[0].itemTypeId.ToName()).ParseGameText();
					break;
				}
				case EntityInfo.Type.FLORA:
					if (currentEntity is Tree)
					{
						if ((currentEntity as Tree).state == Flora.State.MATURE)
						{
							// Custom yields are joined into one list, so quantities 3 and 2 give
							// "3 X, 2 Y", which is passed as the first format argument with an
							// empty second.
							if (currentEntity.GetInfo<FloraInfo>().customResourceYields != null)
							{
								System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder();
								foreach (ItemStack customResourceYield in currentEntity.GetInfo<FloraInfo>().customResourceYields)
								{
									if (stringBuilder.Length > 0)
									{
										stringBuilder.Append(", ");
									}
									stringBuilder.AppendFormat("{0} {1}", customResourceYield.quantity, customResourceYield.itemTypeId.ToName().ToItemName());
								}
								subLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_YieldsTree"), stringBuilder.ToString(), "");
							}
							else
							{
								ItemStack baseItemYield = currentEntity.GetInfo<FloraInfo>().baseItemYield;
								iconImg.gameObject.SetActive(true);
								iconImg.sprite = IconManager.instance.GetSpriteIcon(Game.MiscellaneousCategory.TREES);
								if (baseItemYield == null)
								{
									subLabel.text = "";
								}
								else
								{
									subLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_YieldsTree"), baseItemYield.quantity, baseItemYield.itemTypeId.ToName().ToItemName());
								}
							}
						}
						else
						{
							// Growth progress is scaled to a whole percent and rounded down, so
							// 0.456 becomes 45.
							subLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_TreeGrowing"), Mathf.FloorToInt((currentEntity as Tree).GetGrowthProgress() * 100f));
						}
					}
					else if (currentEntity is MountainNaturalResourceMine)
					{
						MountainNaturalResourceMine mountainNaturalResourceMine = currentEntity as MountainNaturalResourceMine;
						iconImg.gameObject.SetActive(true);
						iconImg.sprite = IconManager.instance.GetSpriteIcon(mountainNaturalResourceMine.naturalResourceTypeId);
						subLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_YieldsMineInfinite"), Game.instance.codex.GetItemByNaturalResourceId(mountainNaturalResourceMine.naturalResourceTypeId).ToName().ToItemName());
					}
					else
					{
						subLabel.text = "";
					}
					// Set after the branches so that every flora kind gets its name.
					mainLabel.text = currentEntity.GetName() + (ResourceSingleton<DevTools>.Instance.isOn ? (" " + currentEntity.uid) : "");
					break;
				case EntityInfo.Type.UNIT:
					mainLabel.text = currentEntity.GetName() + (ResourceSingleton<DevTools>.Instance.isOn ? (" " + currentEntity.uid) : "");
					// Units poll every 0.2 seconds, so this status line keeps up with them.
					subLabel.text = currentEntity.GetStatus();
					break;
				case EntityInfo.Type.ROAD_BRIDGE_SEGMENT:
				{
					// A bridge segment shows its parent bridge's name, uid and status rather than
					// its own.
					RoadBridge parentRoadBridge = (currentEntity as RoadBridgeSegment).parentRoadBridge;
					mainLabel.text = parentRoadBridge.GetName() + (ResourceSingleton<DevTools>.Instance.isOn ? (" " + parentRoadBridge.uid) : "");
					subLabel.text = parentRoadBridge.GetStatus();
					break;
				}
				case EntityInfo.Type.STRUCTURE:
					if ((currentEntity as Structure).typeId == StructureID.Pier)
					{
						mainLabel.text = currentEntity.GetName() + (ResourceSingleton<DevTools>.Instance.isOn ? (" " + currentEntity.uid) : "");
						subLabel.text = "";
					}
					else
					{
						mainLabel.text = currentEntity.GetName() + (ResourceSingleton<DevTools>.Instance.isOn ? (" " + currentEntity.uid) : "");
						subLabel.text = currentEntity.GetStatus();
					}
					break;
				default:
					// An entity whose uid lies above this bound shows the localized
					// preparing-building text instead of its name; both paths hide the sub-label.
					if (currentEntity.uid > 2146983647)
					{
						mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("MP_PreparingBuilding");
					}
					else
					{
						mainLabel.text = currentEntity.GetName() + (ResourceSingleton<DevTools>.Instance.isOn ? (" " + currentEntity.uid) : "");
					}
					subLabel.gameObject.SetActive(false);
					break;
				}
			}
			else if (currentFloorTileLayer != null)
			{
				// Reached only when no entity is set; when there is neither a layer nor a
				// non-empty message either, both labels keep their previous text.
				mainLabel.text = Lexicon.GetName(currentFloorTileLayer);
				subLabel.text = "";
			}
			else if (subMessage.Length > 0)
			{
				mainLabel.text = subMessage;
				subLabel.gameObject.SetActive(false);
			}
			break;
		case State.BUILD:
			backgroundImg.color = buildColour;
			// The age prefix carries its own trailing space, so with no age the argument is empty
			// rather than a lone space. These states need currentEntityInfo, which only the
			// EntityInfo overloads set.
			mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_Build"), (currentAge != Age._NONE) ? (currentAge.ToShort() + " ") : "", currentEntityInfo.GetName());
			subLabel.text = subMessage;
			break;
		case State.INVALID_BUILD:
			backgroundImg.color = invalidColour;
			mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_CantBuild"), (currentAge != Age._NONE) ? (currentAge.ToShort() + " ") : "", currentEntityInfo.GetName());
			subLabel.text = subMessage;
			break;
		case State.BUILD_ROAD_BRIDGE:
			backgroundImg.color = buildColour;
			// The bridge variants pass an empty age prefix whatever currentAge holds.
			mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_Build"), "", currentEntityInfo.GetName());
			subLabel.text = subMessage;
			break;
		case State.INVALID_BUILD_ROAD_BRIDGE:
			backgroundImg.color = invalidColour;
			mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_CantBuild"), "", currentEntityInfo.GetName());
			subLabel.text = subMessage;
			break;
		case State.STRUCTURE:
			backgroundImg.color = buildColour;
			mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_Place"), currentEntityInfo.GetName());
			subLabel.text = subMessage;
			break;
		case State.INVALID_STRUCTURE:
			backgroundImg.color = invalidColour;
			mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_CantPlace"), currentEntityInfo.GetName());
			subLabel.text = subMessage;
			break;
		case State.START_ROAD:
			backgroundImg.color = buildColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_StartRoad");
			subLabel.text = subMessage;
			break;
		case State.PLACE_FLAG:
			backgroundImg.color = buildColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_StartFlag");
			subLabel.text = subMessage;
			break;
		case State.INVALID_START_ROAD:
			backgroundImg.color = invalidColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_CantStartRoad");
			subLabel.text = subMessage;
			break;
		case State.INVALID_PLACE_FLAG:
			backgroundImg.color = invalidColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_CantPlaceRoadPost");
			subLabel.text = subMessage;
			break;
		case State.COMPLETE_ROAD:
			backgroundImg.color = buildColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_CompleteRoad");
			subLabel.text = subMessage;
			break;
		case State.INCORRECT_FILTERED_LAYER:
			backgroundImg.color = invalidColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_CompleteRoadAtTile");
			subLabel.text = subMessage;
			break;
		case State.INVALID_END_ROAD:
			backgroundImg.color = invalidColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_CantCompleteRoad");
			subLabel.text = subMessage;
			break;
		case State.START_PATH:
			backgroundImg.color = buildColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_StartPath");
			subLabel.text = subMessage;
			break;
		case State.COMPLETE_PATH:
			backgroundImg.color = buildColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_CompletePath");
			subLabel.text = subMessage;
			break;
		case State.INVALID_START_PATH:
			backgroundImg.color = invalidColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_CantStartPath");
			subLabel.text = subMessage;
			break;
		case State.SET_ROAD_WAYPOINT:
			backgroundImg.color = buildColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_SetRoadWaypoint");
			subLabel.text = subMessage;
			break;
		case State.SCULPT:
			backgroundImg.color = buildColour;
			// currentSculptMode comes from the sculpt overload; the other overloads leave it as it
			// was.
			mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_Sculpt"), Lexicon.GetName(currentSculptMode));
			subLabel.text = subMessage;
			break;
		case State.INVALID_SCULPT:
			backgroundImg.color = invalidColour;
			mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_CantSculpt"), Lexicon.GetName(currentSculptMode));
			subLabel.text = subMessage;
			break;
		case State.REMOVE:
			backgroundImg.color = destroyColour;
			// Tracks get a fixed text and a path floor layer is named by its route type; any other
			// target leaves mainLabel unchanged.
			if (currentEntity != null)
			{
				if (currentEntity.type == EntityInfo.Type.TRACK)
				{
					mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_DestroyTrack");
				}
				else
				{
					mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_Destroy"), currentEntity.GetName());
				}
			}
			else if (currentFloorTileLayer != null && currentFloorTileLayer.landRouteTypeId.IsPath())
			{
				mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_Destroy"), currentFloorTileLayer.landRouteTypeId.ToName());
			}
			subLabel.text = subMessage;
			break;
		case State.REMOVE_STRUCTURE:
			backgroundImg.color = destroyColour;
			if (currentEntityInfo != null)
			{
				// Without an entity info, the main label keeps its previous text.
				mainLabel.text = $"Remove {currentEntityInfo.GetName()}?";
			}
			subLabel.text = subMessage;
			break;
		case State.CANT_REMOVE:
			backgroundImg.color = destroyColour;
			if (currentEntity != null)
			{
				// A building in UNDER_DESTRUCTION_1 gets its own message instead of the generic
				// can't-destroy text.
				if (currentEntity.type == EntityInfo.Type.BUILDING && (currentEntity as Building).state == Building.State.UNDER_DESTRUCTION_1)
				{
					mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_CantDestroyBurningBuilding");
				}
				else
				{
					mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_CantDestroy"), currentEntity.GetName());
				}
			}
			subLabel.text = subMessage;
			break;
		case State.PRIORITY_LAYER:
			backgroundImg.color = buildColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_SetTile");
			subLabel.text = subMessage;
			break;
		case State.INVALID_PRIORITY_LAYER:
			backgroundImg.color = destroyColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_CantSetTile");
			subLabel.text = subMessage;
			break;
		case State.REMOVE_PRIORITY_LAYER:
			backgroundImg.color = destroyColour;
			mainLabel.text = I2.Loc.LocalizationManager.GetTranslation("Tooltip_RemoveTile");
			subLabel.text = subMessage;
			break;
		case State.DECONSTRUCT:
			backgroundImg.color = destroyColour;
			if (currentEntity != null)
			{
				mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_Dismantle"), currentEntity.GetName());
			}
			subLabel.text = subMessage;
			break;
		case State.CANT_DECONSTRUCT:
			backgroundImg.color = destroyColour;
			if (currentEntity != null)
			{
				mainLabel.text = string.Format(I2.Loc.LocalizationManager.GetTranslation("Tooltip_CantDeconstruct"), currentEntity.GetName());
			}
			subLabel.text = subMessage;
			break;
		// These states change nothing beyond the resets at the top, so the colour and labels stay
		// as the previous state left them.
		case State.FLAG:
		case State.SCOUT:
		case State.INVALID_TRACK:
			break;
		}
	}
}
