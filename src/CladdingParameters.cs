/*
 * Holds every setting of one run as public fields: the attributed fields are filled by their
 * StructuresField name, and model, edgeStart, edgeEnd and TotalLength are filled by the plug-in
 * class before CladdingBuilder reads them. One object is shared and changed in place, and numbered
 * fields act on their own row, so Thickness2 or Distances2 affect only row 2, as the tests check.
 * Unset strings are null, so Program and the tests set them to empty.
 */
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Model;
using Tekla.Structures.Plugins;

namespace CS_Border_cladding_profiles_Net_m023
{
	/// <summary>
	/// The plug-in's data: the host fills each StructuresField from the plug-in's attributes. model,
	/// edgeStart, edgeEnd and TotalLength are set by the plug-in class.
	/// </summary>
	public class CladdingParameters
	{
		/// <summary>
		/// Set by the plug-in's constructor, not from the attributes.
		/// </summary>
		public Model model;
		/// <summary>
		/// The picked points in pick order; the edge runs from edgeStart to edgeEnd.
		/// </summary>
		public Point edgeStart, edgeEnd;
		/// <summary>
		/// Edge length less StartOffset and EndOffset, set in Run; rows are laid over this length
		/// starting StartOffset from edgeStart, so a 6000 edge with StartOffset 500 gives a 5500
		/// row that starts at 500.
		/// </summary>
		public double TotalLength;

		[StructuresField("AssemblyStartNumber1")]
		public int AssemblyStartNumber1;
		[StructuresField("AssemblyStartNumber2")]
		public int AssemblyStartNumber2;
		[StructuresField("CreateRow1")]
		public int CreateRow1;
		[StructuresField("CreateRow2")]
		public int CreateRow2;
		[StructuresField("CreateRow3")]
		public int CreateRow3;
		/// <summary>
		/// Chooses how a row is split into pieces: in the tests, modes 1 to 3 lay start, middle and
		/// end pieces joined by Overlap, mode 4 lays the row's own Distances list, and mode 0 gives
		/// no drainage.
		/// </summary>
		[StructuresField("DistributionMode1")]
		public int DistributionMode1;
		[StructuresField("DistributionMode2")]
		public int DistributionMode2;
		[StructuresField("DistributionMode3")]
		public int DistributionMode3;
		/// <summary>
		/// When 1, a drainage part of DrainageWidth is centred under each overlap of row 1, so
		/// joints at 900 to 1000 and 2800 to 2900 with width 60 give drainage at 920 and 2820.
		/// </summary>
		[StructuresField("Drainage")]
		public int Drainage;
		[StructuresField("DrainageAssemblyStartNumber")]
		public int DrainageAssemblyStartNumber;
		[StructuresField("DrainagePartStartNumber")]
		public int DrainagePartStartNumber;
		/// <summary>
		/// With 0 the tests get rows 1 to 3; with 1 only rows 1 and 2 are built, even when
		/// CreateRow3 is set.
		/// </summary>
		[StructuresField("EdgeProtection")]
		public int EdgeProtection;
		[StructuresField("PartStartNumber1")]
		public int PartStartNumber1;
		[StructuresField("PartStartNumber2")]
		public int PartStartNumber2;
		/// <summary>
		/// When 1, a row is laid from its end back to its start: the start piece lands at the far
		/// end and the cut piece at the beginning.
		/// </summary>
		[StructuresField("ReverseDirection1")]
		public int ReverseDirection1;
		[StructuresField("ReverseDirection2")]
		public int ReverseDirection2;
		[StructuresField("ReverseDirection3")]
		public int ReverseDirection3;
		[StructuresField("ReverseDirection4")]
		public int ReverseDirection4;
		[StructuresField("ReverseDirection5")]
		public int ReverseDirection5;

		[StructuresField("AssemblyPrefix1")]
		public string AssemblyPrefix1;
		[StructuresField("AssemblyPrefix2")]
		public string AssemblyPrefix2;
		[StructuresField("Class1")]
		public string Class1;
		[StructuresField("Class2")]
		public string Class2;
		[StructuresField("Class3")]
		public string Class3;
		/// <summary>
		/// Space-separated piece lengths for mode 4, so 2*1500 1000 gives pieces of 1500, 1500 and
		/// 1000.
		/// </summary>
		[StructuresField("Distances1")]
		public string Distances1;
		[StructuresField("Distances2")]
		public string Distances2;
		[StructuresField("Distances3")]
		public string Distances3;
		[StructuresField("Distances4")]
		public string Distances4;
		[StructuresField("Distances5")]
		public string Distances5;
		[StructuresField("DrainageAssemblyPrefix")]
		public string DrainageAssemblyPrefix;
		[StructuresField("DrainageClass")]
		public string DrainageClass;
		[StructuresField("DrainageFinish")]
		public string DrainageFinish;
		[StructuresField("DrainageMaterial")]
		public string DrainageMaterial;
		[StructuresField("DrainageName")]
		public string DrainageName;
		[StructuresField("DrainagePartPrefix")]
		public string DrainagePartPrefix;
		[StructuresField("DrainageUserAttribute")]
		public string DrainageUserAttribute;
		[StructuresField("Finish1")]
		public string Finish1;
		[StructuresField("Finish2")]
		public string Finish2;
		[StructuresField("Finish3")]
		public string Finish3;
		[StructuresField("Material1")]
		public string Material1;
		[StructuresField("Material2")]
		public string Material2;
		[StructuresField("Name1")]
		public string Name1;
		[StructuresField("Name2")]
		public string Name2;
		[StructuresField("PartPrefix1")]
		public string PartPrefix1;
		[StructuresField("PartPrefix2")]
		public string PartPrefix2;
		[StructuresField("UserAttribute1")]
		public string UserAttribute1;
		[StructuresField("UserAttribute2")]
		public string UserAttribute2;

		[StructuresField("BackLegLength")]
		public double BackLegLength;
		[StructuresField("BackWidth")]
		public double BackWidth;
		[StructuresField("BendAngle")]
		public double BendAngle;
		[StructuresField("CladdingThickness")]
		public double CladdingThickness;
		[StructuresField("DrainageFlangeWidth")]
		public double DrainageFlangeWidth;
		[StructuresField("DrainageHeight")]
		public double DrainageHeight;
		[StructuresField("DrainageLegHeight")]
		public double DrainageLegHeight;
		[StructuresField("DrainageOffset")]
		public double DrainageOffset;
		[StructuresField("DrainageThickness")]
		public double DrainageThickness;
		[StructuresField("DrainageWidth")]
		public double DrainageWidth;
		[StructuresField("EdgeAngle")]
		public double EdgeAngle;
		[StructuresField("EdgeWidth")]
		public double EdgeWidth;
		[StructuresField("EndLegHeight")]
		public double EndLegHeight;
		[StructuresField("EndOffset")]
		public double EndOffset;
		[StructuresField("EndOffset1")]
		public double EndOffset1;
		[StructuresField("EndOffset2")]
		public double EndOffset2;
		[StructuresField("EndOffset3")]
		public double EndOffset3;
		/// <summary>
		/// In mode 2 this piece closes the row and the piece before it is cut to fit, giving 800,
		/// 2000, 2000, 1100 and 500 on 6000; in mode 3 the cut piece sits in the middle instead.
		/// </summary>
		[StructuresField("EndPieceLength1")]
		public double EndPieceLength1;
		[StructuresField("EndPieceLength2")]
		public double EndPieceLength2;
		[StructuresField("EndPieceLength3")]
		public double EndPieceLength3;
		[StructuresField("EndPieceLength4")]
		public double EndPieceLength4;
		[StructuresField("EndPieceLength5")]
		public double EndPieceLength5;
		[StructuresField("FlangeHeight")]
		public double FlangeHeight;
		[StructuresField("FlangeOffset")]
		public double FlangeOffset;
		[StructuresField("FlangeWidth")]
		public double FlangeWidth;
		[StructuresField("FrontLegHeight")]
		public double FrontLegHeight;
		[StructuresField("FrontWidth")]
		public double FrontWidth;
		[StructuresField("InnerHeight")]
		public double InnerHeight;
		[StructuresField("InnerLegHeight")]
		public double InnerLegHeight;
		[StructuresField("InnerWidth")]
		public double InnerWidth;
		[StructuresField("InsertionOffsetY")]
		public double InsertionOffsetY;
		[StructuresField("InsertionOffsetZ")]
		public double InsertionOffsetZ;
		[StructuresField("LastLegWidth")]
		public double LastLegWidth;
		[StructuresField("LowerLegHeight")]
		public double LowerLegHeight;
		[StructuresField("OuterLegHeight")]
		public double OuterLegHeight;
		[StructuresField("OuterWidth")]
		public double OuterWidth;
		/// <summary>
		/// Length by which consecutive pieces overlap; a row shorter than its overlap uses half the
		/// row length instead, so a 150 row with Overlap 200 uses 75.
		/// </summary>
		[StructuresField("Overlap1")]
		public double Overlap1;
		[StructuresField("Overlap2")]
		public double Overlap2;
		[StructuresField("Overlap3")]
		public double Overlap3;
		[StructuresField("Overlap4")]
		public double Overlap4;
		[StructuresField("Overlap5")]
		public double Overlap5;
		/// <summary>
		/// In modes 1 to 3 the middle pieces take this length and the last is cut to fit: with
		/// start piece 1000, piece 2000 and overlap 100 on 5000, the pieces end at 1000, 2900, 4800
		/// and 5000.
		/// </summary>
		[StructuresField("PieceLength1")]
		public double PieceLength1;
		[StructuresField("PieceLength2")]
		public double PieceLength2;
		[StructuresField("PieceLength3")]
		public double PieceLength3;
		[StructuresField("PieceLength4")]
		public double PieceLength4;
		[StructuresField("PieceLength5")]
		public double PieceLength5;
		[StructuresField("SideOverhang")]
		public double SideOverhang;
		[StructuresField("SlopeAngle")]
		public double SlopeAngle;
		[StructuresField("StartLegHeight")]
		public double StartLegHeight;
		[StructuresField("StartOffset")]
		public double StartOffset;
		[StructuresField("StartOffset1")]
		public double StartOffset1;
		[StructuresField("StartOffset2")]
		public double StartOffset2;
		[StructuresField("StartOffset3")]
		public double StartOffset3;
		/// <summary>
		/// The first piece of a row in modes 1 to 3, or the last when the row is reversed; a start
		/// piece longer than the row is cut to it, so 1000 on 800 gives one 800 piece.
		/// </summary>
		[StructuresField("StartPieceLength1")]
		public double StartPieceLength1;
		[StructuresField("StartPieceLength2")]
		public double StartPieceLength2;
		[StructuresField("StartPieceLength3")]
		public double StartPieceLength3;
		[StructuresField("StartPieceLength4")]
		public double StartPieceLength4;
		[StructuresField("StartPieceLength5")]
		public double StartPieceLength5;
		/// <summary>
		/// A thickness of 0 leaves the row without parts, and row 2's profile string carries
		/// Thickness2.
		/// </summary>
		[StructuresField("Thickness1")]
		public double Thickness1;
		[StructuresField("Thickness2")]
		public double Thickness2;
		[StructuresField("Thickness3")]
		public double Thickness3;
		[StructuresField("Thickness4")]
		public double Thickness4;
		[StructuresField("Thickness5")]
		public double Thickness5;
		[StructuresField("TopWidth")]
		public double TopWidth;
		[StructuresField("UpperLegHeight")]
		public double UpperLegHeight;
		[StructuresField("VerticalOffset")]
		public double VerticalOffset;
	}
}
