/*
 * A pooled row type with no members of its own beyond AssetPoolItem.
 */
using MiroRix.UI;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class KeyBindingsWindowBindingSepRowUI : AssetPoolItem
{
}
