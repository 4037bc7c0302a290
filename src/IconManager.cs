/*
 * Every overload forwards to Get, which builds a key from the id's type name and value. The first
 * time a key is seen, Get creates a named Sprite; after that it returns the cached one. The cache
 * only grows, because nothing here removes entries.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The icon of each id: a blank placeholder picture named after the id, the same one each time.
/// </summary>
public class IconManager : BaseMonoBehaviour
{
	public static IconManager instance => ResourceSingleton<IconManager>.Instance;

	Dictionary<string, Sprite> sprites = new Dictionary<string, Sprite>();

	Sprite Get<T>(T id)
	{
		// The type name keeps equal values of different enums apart; for example,
		// NaturalResourceID.COAL gives the key NaturalResourceID_COAL.
		string key = typeof(T).Name + "_" + id;
		Sprite sprite;
		if (!sprites.TryGetValue(key, out sprite))
		{
			// Stored before returning, so each key maps to exactly one sprite.
			sprite = sprites[key] = new Sprite { name = key };
		}
		return sprite;
	}

	public Sprite GetSpriteIcon(ItemID itemTypeId) => Get(itemTypeId);
	public Sprite GetSpriteIcon(Item.Category itemCategory) => Get(itemCategory);
	public Sprite GetSpriteIcon(NaturalResourceID naturalResourceTypeId) => Get(naturalResourceTypeId);
	public Sprite GetSpriteIcon(WaterContentID waterContentTypeId) => Get(waterContentTypeId);
	public Sprite GetSpriteIcon(FloraID floraTypeId) => Get(floraTypeId);
	public Sprite GetSpriteIcon(AnimalID animalTypeId) => Get(animalTypeId);
	public Sprite GetSpriteIcon(Game.MiscellaneousCategory miscellaneousCategory) => Get(miscellaneousCategory);
	public Sprite GetSpriteIcon(TechID techId) => Get(techId);
	public Sprite GetSpriteIcon(Notification2.Type notificationType) => Get(notificationType);
	public Sprite GetSpriteIcon(ScenarioVictoryID victoryTypeId) => Get(victoryTypeId);
}
