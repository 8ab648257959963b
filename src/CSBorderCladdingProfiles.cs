/*
 * Acts as the plug-in entry point: DefineInput picks the edge's two points, and Run measures the
 * edge, stores the usable length in the shared CladdingParameters and has CladdingBuilder build
 * the parts.
 */
using System;
using System.Collections.Generic;

using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Plugins;

namespace CS_Border_cladding_profiles_Net_m023
{
	/// <summary>
	/// The plug-in class that the host loads. It picks the two edge points and hands the data to
	/// CladdingBuilder, which builds the parts.
	/// </summary>
	[Plugin("CSBorderCladdingProfiles")]
	public class CSBorderCladdingProfiles : PluginBase
	{
		readonly CladdingParameters data;

		public CSBorderCladdingProfiles(CladdingParameters _Data)
		{
			data = _Data;
			data.model = new Model();
		}

		public override List<InputDefinition> DefineInput()
		{
			Picker picker = new Picker();
			List<InputDefinition> input = new List<InputDefinition>();
			input.Add(new InputDefinition(picker.PickPoint("Pick the first point of the edge")));
			input.Add(new InputDefinition(picker.PickPoint("Pick the second point of the edge")));
			return input;
		}

		public override bool Run(List<InputDefinition> Input)
		{
			data.edgeStart = (Point)Input[0].GetInput();
			data.edgeEnd = (Point)Input[1].GetInput();

			// Straight distance between the picks: from (1000,2000,3000) to (4600,6800,3000) it is
			// 6000, and a StartOffset of 500 leaves a TotalLength of 5500.
			double edgeLength = Math.Sqrt(Math.Pow(data.edgeEnd.X - data.edgeStart.X, 2) + Math.Pow(data.edgeEnd.Y - data.edgeStart.Y, 2) + Math.Pow(data.edgeEnd.Z - data.edgeStart.Z, 2));
			data.TotalLength = edgeLength - data.StartOffset - data.EndOffset;

			// Only the builder's constructor is needed, and Run returns true whatever it built.
			new CladdingBuilder(this, data);
			return true;
		}
	}
}
