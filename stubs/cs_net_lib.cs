// Replacement for cs_net_lib, the maker's own library, which can't be had here. Own code, written
// from what the plug-in calls: SetPlane, Compare.GE and Input.ParseDistanceList.
using System;
using System.Collections.Generic;
using System.Globalization;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;

namespace cs_net_lib
{
	/// <summary>
	/// Makes a work plane current between Begin and End, and turns the registered points into it and
	/// back, in place.
	/// </summary>
	public class SetPlane
	{
		readonly WorkPlaneHandler handler;
		readonly List<Point> points = new List<Point>();
		TransformationPlane kept;

		public SetPlane(Model model)
		{
			handler = model.GetWorkPlaneHandler();
		}

		public void AddPoints(Point[] newPoints)
		{
			points.AddRange(newPoints);
		}

		/// <summary>The origin and axes are given in the current plane.</summary>
		public void Begin(Point origin, Vector xAxis, Vector yAxis)
		{
			kept = handler.GetCurrentTransformationPlane();
			TransformationPlane plane = new TransformationPlane(kept.ToGlobal(origin), kept.AxisToGlobal(xAxis), kept.AxisToGlobal(yAxis));
			Move(kept, plane);
			handler.SetCurrentTransformationPlane(plane);
		}

		public void End()
		{
			Move(handler.GetCurrentTransformationPlane(), kept);
			handler.SetCurrentTransformationPlane(kept);
		}

		void Move(TransformationPlane from, TransformationPlane to)
		{
			foreach (Point point in points)
			{
				Point moved = to.ToLocal(from.ToGlobal(point));
				point.X = moved.X;
				point.Y = moved.Y;
				point.Z = moved.Z;
			}
		}
	}

	public static class Compare
	{
		const double Tolerance = 1e-6;

		public static bool GE(double a, double b)
		{
			return a >= b - Tolerance;
		}
	}

	public static class Input
	{
		/// <summary>
		/// Puts the space-separated distances of text into distances, in place of what was there, and
		/// returns their count. "3*500" or "3x500" is 500 three times; a token that can't be read adds
		/// nothing.
		/// </summary>
		public static int ParseDistanceList(string text, ref List<double> distances)
		{
			distances.Clear();
			foreach (string token in text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] parts = token.Split('*', 'x', 'X');
				int times = 1;
				double value;
				if (parts.Length > 2 || (parts.Length == 2 && !int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out times))
					|| !double.TryParse(parts[parts.Length - 1], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
					continue;
				for (int i = 0; i < times; i++)
					distances.Add(value);
			}
			return distances.Count;
		}
	}
}
