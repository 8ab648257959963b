/*
 * Runs the plug-in directly on chosen edge points and checks the inserted parts: which rows
 * appear, where each cross-section sits, how each distribution mode splits a row, the drainage,
 * and the cases of zero thickness and an overlap longer than the row. Layouts are read as
 * start:length pairs along an edge on global X.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using CS_Border_cladding_profiles_Net_m023;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;
using Xunit;

// The stand-in model is shared by every run.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CladdingTests
{
	/// <summary>The data as the host gives it, every string attribute empty, with shapes that make a part in each row.</summary>
	static CladdingParameters Data(int edgeProtection)
	{
		// Every string field is set to empty first, as the attribute loading does, so no null
		// string reaches the builder.
		CladdingParameters data = new CladdingParameters();
		foreach (var field in typeof(CladdingParameters).GetFields().Where(f => f.FieldType == typeof(string)))
			field.SetValue(data, "");
		data.EdgeProtection = edgeProtection;
		data.CreateRow1 = 1;
		data.Thickness1 = 2;
		data.Thickness2 = 1;
		data.Thickness3 = 1;
		data.TopWidth = 300;
		data.EdgeWidth = 50;
		data.FrontWidth = 100;
		data.StartLegHeight = 40;
		data.InnerLegHeight = 30;
		data.Class1 = "row1";
		data.Class2 = "row2";
		data.Class3 = "row3";
		return data;
	}

	static CladdingParameters Row1(int mode, double startPiece, double endPiece)
	{
		CladdingParameters data = Data(0);
		data.DistributionMode1 = mode;
		data.StartPieceLength1 = startPiece;
		data.EndPieceLength1 = endPiece;
		data.PieceLength1 = 2000;
		data.Overlap1 = 100;
		return data;
	}

	/// <summary>Runs the plug-in as the host does, on two picked points, and returns the parts it inserted.</summary>
	static List<PolyBeam> Run(CladdingParameters data, Point edgeStart, Point edgeEnd)
	{
		List<Part> parts = new Model().Parts;
		// The part list is shared by every Model, so it is cleared before each run to hold only
		// that run's parts.
		parts.Clear();
		// Run is called with ready points, so DefineInput and its picking are skipped.
		new CSBorderCladdingProfiles(data).Run(new List<InputDefinition> { new InputDefinition(edgeStart), new InputDefinition(edgeEnd) });
		return parts.Cast<PolyBeam>().ToList();
	}

	/// <summary>The parts of one class on an edge along global X, each as "X:length along the edge".</summary>
	static string Layout(CladdingParameters data, double edgeLength, string partClass)
	{
		// With the edge running from the origin along X, a part's first contour X is its start
		// along the edge, and its length is the profile text after the last '>'.
		return string.Join(" ", Run(data, new Point(0, 0, 0), new Point(edgeLength, 0, 0)).Where(p => p.Class == partClass)
			.Select(p => Math.Round(p.Contour.ContourPoints[0].X, 3) + ":" + p.Profile.ProfileString.Substring(p.Profile.ProfileString.LastIndexOf('>') + 1)));
	}

	static string Contour(PolyBeam part)
	{
		return string.Join(" ", part.Contour.ContourPoints.Select(p => string.Format(CultureInfo.InvariantCulture, "{0:0.###},{1:0.###},{2:0.###}", p.X, p.Y, p.Z)));
	}

	[Fact]
	public void BothEdgesMakeRowsOneToThreeAlongThePickedEdge()
	{
		CladdingParameters data = Data(0);
		data.CreateRow2 = 1;
		data.CreateRow3 = 1;
		data.StartOffset = 500;

		List<PolyBeam> parts = Run(data, new Point(1000, 2000, 3000), new Point(4600, 6800, 3000));

		Assert.Equal(new[] { "row1", "row2", "row3" }, parts.Select(p => p.Class));
		Assert.Equal(3, parts.Select(Contour).Distinct().Count());
		// Every cross-section stands square to the edge, 500 along it from edgeStart, and row 2
		// starts at that point itself.
		Assert.All(parts.SelectMany(p => p.Contour.ContourPoints), p => Assert.Equal(500, (p.X - 1000) * 0.6 + (p.Y - 2000) * 0.8, 6));
		// (1300,2400) is edgeStart plus 500 times the edge's unit direction (0.6, 0.8, 0).
		Assert.Contains("1300,2400,3000", Contour(parts[1]));
		// Row 2 has its own thickness, and row 3 its own layout.
		Assert.StartsWith("<38062>1<", parts[1].Profile.ProfileString);
		data.DistributionMode3 = 1;
		data.StartPieceLength3 = 1000;
		data.PieceLength3 = 3000;
		data.Overlap3 = 100;
		// With StartOffset 500 the 4500 row starts at 500: 1000 to 1500, then 3000 from 1400, then
		// the remaining 700 from 4300 to 5000.
		Assert.Equal("500:1000 1400:3000 4300:700", Layout(data, 5000, "row3"));
	}

	[Fact]
	public void TopEdgeMakesRowsOneAndTwo()
	{
		CladdingParameters data = Data(1);
		data.CreateRow2 = 1;
		data.CreateRow3 = 1;

		List<PolyBeam> parts = Run(data, new Point(0, 0, 0), new Point(3000, 0, 0));

		Assert.Equal(new[] { "row1", "row2" }, parts.Select(p => p.Class));
		Assert.Equal(new[] { 4, 5 }, parts.Select(p => p.Contour.ContourPoints.Count));
	}

	[Theory]
	[InlineData(1, 0, 5000, 1000, 0, "0:1000 900:2000 2800:2000 4700:300")]
	[InlineData(1, 1, 5000, 1000, 0, "0:300 200:2000 2100:2000 4000:1000")]
	[InlineData(1, 0, 800, 1000, 0, "0:800")]
	[InlineData(2, 0, 6000, 800, 500, "0:800 700:2000 2600:2000 4500:1100 5500:500")]
	[InlineData(3, 0, 7000, 1000, 1000, "0:1000 900:2000 2800:1400 4100:2000 6000:1000")]
	public void RowLayouts(int mode, int reverse, double length, double startPiece, double endPiece, string expected)
	{
		CladdingParameters data = Row1(mode, startPiece, endPiece);
		data.ReverseDirection1 = reverse;

		// Mode 1 on 5000 gives 0 to 1000, then 2000 from 900, 2000 from 2800, and 300 from 4700 to
		// close; reversed, the 1000 start piece moves to 4000 to 5000.
		Assert.Equal(expected, Layout(data, length, "row1"));
	}

	[Fact]
	public void DistanceListLayoutTakesOnlyItsOwnRowsList()
	{
		CladdingParameters data = Data(0);
		data.CreateRow1 = 0;
		data.CreateRow2 = 1;
		data.DistributionMode2 = 4;
		data.Overlap2 = 100;
		data.Distances1 = "700";
		data.Distances2 = "2*1500 1000";

		// Distances2 expands to 1500, 1500 and 1000, each starting 100 before the previous one
		// ends (1400, then 2800), and Distances1 is ignored.
		Assert.Equal("0:1500 1400:1500 2800:1000", Layout(data, 3800, "row2"));

		// Reversed, the list runs back from the end of the row.
		data.ReverseDirection2 = 1;
		// Reversed, the pieces are laid back from 3800: 2300 to 3800, 900 to 2400, then 0 to 1000.
		Assert.Equal("2300:1500 900:1500 0:1000", Layout(data, 3800, "row2"));
	}

	[Fact]
	public void DrainageSitsUnderEachJointOfRowOne()
	{
		CladdingParameters data = Row1(1, 1000, 0);
		data.Drainage = 1;
		data.DrainageThickness = 1;
		data.DrainageWidth = 60;
		data.DrainageFlangeWidth = 80;
		data.DrainageLegHeight = 30;
		data.DrainageClass = "drain";

		// Row 1's overlaps are 900 to 1000, 2800 to 2900 and 4700 to 4800, and each 60-wide
		// drainage is centred on one, so 950 minus 30 gives 920.
		Assert.Equal("920:60 2820:60 4720:60", Layout(data, 5000, "drain"));

		data.DistributionMode1 = 0;
		Assert.Equal("", Layout(data, 5000, "drain"));
	}

	[Fact]
	public void ZeroThicknessMakesNoPart()
	{
		CladdingParameters data = Data(0);
		data.Thickness1 = 0;

		Assert.Empty(Run(data, new Point(0, 0, 0), new Point(3000, 0, 0)));
	}

	[Fact]
	public void RowShorterThanItsOverlapGetsHalfItsLengthAsOverlap()
	{
		CladdingParameters data = Row1(1, 100, 0);
		data.PieceLength1 = 100;
		data.Overlap1 = 200;

		// Overlap 200 exceeds the 150 row, so 75 is used: pieces start at 0, 25, 50 and 75, and
		// the last is cut to end at 150.
		Assert.Equal("0:100 25:100 50:100 75:75", Layout(data, 150, "row1"));
	}
}
