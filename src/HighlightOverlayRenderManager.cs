using System.Collections.Generic;

/// <summary>
/// Keeps the groups of layers highlighted over the floor; a mode takes a group on entry and gives
/// it back on exit.
/// </summary>
public class HighlightOverlayRenderManager
{
	public List<HighlightOverlayGroup> groups = new List<HighlightOverlayGroup>();

	public HighlightOverlayGroup GetOverlayGroup(int layer)
	{
		var group = new HighlightOverlayGroup { layer = layer };
		groups.Add(group);
		return group;
	}

	public void ReleaseOverlayGroup(HighlightOverlayGroup group)
	{
		groups.Remove(group);
	}
}
