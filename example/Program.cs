/*
 * Runs the plug-in outside its host: fills a CladdingParameters from an attribute file, lets the
 * plug-in pick its two edge points and build, then prints every part in the shared model. Each
 * field is matched to a line by its StructuresField name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

using CS_Border_cladding_profiles_Net_m023;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;

/// <summary>
/// Does the host's part: fills the plug-in's data from an attributes file, runs the plug-in on two
/// points read from standard input, and prints each part in the model.
/// </summary>
class Program
{
	static void Main(string[] args)
	{
		Dictionary<string, string> attributes = new Dictionary<string, string>();
		foreach (string line in File.ReadAllLines(args[0]).Where(l => l.Trim().Length > 0))
		{
			// Splits at the first space only, so a value may hold spaces; a bare name gives the
			// empty string, and a repeated name keeps its last value.
			string[] pair = line.Split(new[] { ' ' }, 2);
			attributes[pair[0]] = pair.Length > 1 ? pair[1] : "";
		}

		CladdingParameters data = new CladdingParameters();
		foreach (FieldInfo field in typeof(CladdingParameters).GetFields())
		{
			StructuresFieldAttribute structuresField = field.GetCustomAttribute<StructuresFieldAttribute>();
			string value;
			if (structuresField == null)
				continue;
			// Values are converted in the invariant culture, so 2.5 reads the same everywhere; a
			// missing string field is set to empty rather than left null, while a missing number
			// stays 0.
			if (attributes.TryGetValue(structuresField.AttributeName, out value))
				field.SetValue(data, Convert.ChangeType(value, field.FieldType, CultureInfo.InvariantCulture));
			else if (field.FieldType == typeof(string))
				field.SetValue(data, "");
		}

		CSBorderCladdingProfiles plugin = new CSBorderCladdingProfiles(data);
		plugin.Run(plugin.DefineInput());

		foreach (PolyBeam part in new Model().Parts)
		{
			Console.WriteLine("{0} material={1} class={2} name={3} finish={4} part={5}/{6} assembly={7}/{8} {9} depth={10} plane={11} rotation={12}",
				part.Profile.ProfileString, part.Material.MaterialString, part.Class, part.Name, part.Finish,
				part.PartNumber.Prefix, part.PartNumber.StartNumber, part.AssemblyNumber.Prefix, part.AssemblyNumber.StartNumber,
				string.Join(" ", part.UserProperties.Select(p => p.Key + "=" + p.Value)), part.Position.Depth, part.Position.Plane, part.Position.Rotation);
			Console.WriteLine("  " + string.Join(" ", part.Contour.ContourPoints.Select(p => string.Format(CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##}, {2:0.##})", p.X, p.Y, p.Z))));
		}
	}
}
