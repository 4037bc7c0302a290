// Stand-in for the ChartAndGraph library (a renderer): a graph chart keeps its categories and their
// points, and its view size and origin; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

namespace ChartAndGraph
{
	public class GraphChartBase : MonoBehaviour
	{
		public GraphData DataSource { get; } = new GraphData();
	}

	public class GraphData
	{
		readonly Dictionary<string, BaseScrollableCategoryData> categories = new Dictionary<string, BaseScrollableCategoryData>();

		public bool AutomaticVerticallView { get; set; } = true;
		public double VerticalViewOrigin { get; set; }
		public double VerticalViewSize { get; set; }

		public void StartBatch()
		{
		}

		public void EndBatch()
		{
		}

		public void ClearCategory(string category)
		{
			GetCategory(category).points.Clear();
		}

		public void AddPointToCategory(string category, double x, double y)
		{
			GetCategory(category).points.Add(new Vector2((float)x, (float)y));
		}

		public BaseScrollableCategoryData GetCategory(string category)
		{
			if (!categories.TryGetValue(category, out var data))
			{
				data = categories[category] = new BaseScrollableCategoryData();
			}
			return data;
		}
	}

	/// <summary>A category: its points in the order they were added, and its vertical bounds.</summary>
	public class BaseScrollableCategoryData
	{
		public readonly List<Vector2> points = new List<Vector2>();
		public double MaxY { get; set; }
		public double MinY { get; set; }
	}
}
