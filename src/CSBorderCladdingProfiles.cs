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
			data.p5 = (Point)Input[0].GetInput();
			data.p6 = (Point)Input[1].GetInput();

			double edgeLength = Math.Sqrt(Math.Pow(data.p6.X - data.p5.X, 2) + Math.Pow(data.p6.Y - data.p5.Y, 2) + Math.Pow(data.p6.Z - data.p5.Z, 2));
			data.TotalLength = edgeLength - data.StartOffset - data.EndOffset;

			new CladdingBuilder(this, data);
			return true;
		}
	}
}
