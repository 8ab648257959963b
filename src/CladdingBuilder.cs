/*
 * Creates sheet-metal edge cladding as PolyBeam parts in a Tekla model for one plugin run, plus
 * optional drainage pieces at the joints between them. CladdingBuilder does all its work in the
 * constructor: it opens a work plane along the picked edge, runs the rows for the chosen edge
 * protection, runs drainage, and then closes the plane with End. Each row method turns offsets
 * into a start shift and a row length. CreateProfile splits that length into overlapping pieces
 * according to the distribution mode. CreatePart then draws each piece's cross-section as a
 * polyline at one X and inserts it. CreateDrainageProfiles walks the same layout to place one
 * short part at each joint, and reads overlap values that the row methods may have lowered in the
 * shared input object.
 */
using cs_net_lib;

using System;
using System.Collections.Generic;
using System.Text;

using System.Windows.Forms;
using System.Drawing;


using Tekla.Structures.Model;
using Tekla.Structures.Model.UI;
using Tekla.Structures.Plugins;
using Tekla.Structures.Geometry3d;
using Tekla.Structures.Dialog;
using Tekla.Structures.Dialog.UIControls;
using Tekla.Structures.Model.Operations;

using Line = Tekla.Structures.Geometry3d.Line;
using Part = Tekla.Structures.Model.Part;
using PartNumber = Tekla.Structures.Model.PartNumber;
using Point = Tekla.Structures.Geometry3d.Point;
using Position = Tekla.Structures.Model.Position;
using System.Linq;
using System.Globalization;
using Tekla.Structures.Catalogs;

namespace CS_Border_cladding_profiles_Net_m023
{
	/// <summary>
	/// Builds the sheet-metal parts for one plugin run. Every point handed to CreatePart is in the
	/// local work plane set up in the constructor, where X runs along the picked edge from
	/// edgeStart towards edgeEnd.
	/// </summary>
	class CladdingBuilder
	{
		readonly CSBorderCladdingProfiles plugin;
		/// <summary>
		/// Run parameters shared by every method. The row methods may write a smaller Overlap1,
		/// Overlap2 or Overlap3 back into it, and GetRowSettings and the later drainage pass then
		/// read that changed value.
		/// </summary>
		readonly CladdingParameters input;
		/// <summary>
		/// Work plane opened in the constructor and closed by End. Every CreatePart call runs while
		/// it is active, so point coordinates are local to the edge.
		/// </summary>
		SetPlane plane;

		/// <summary>
		/// All parts are created and inserted before the constructor returns. There is nothing to
		/// call afterwards.
		/// </summary>
		public CladdingBuilder(CSBorderCladdingProfiles _Plugin, CladdingParameters _Input)
		{
			plugin = _Plugin;
			input = _Input;

			#region Set plane
			// The local X axis runs from edgeStart to edgeEnd. The Y axis is the cross product of a
			// downward vector with X, so it lies horizontal and square to the edge. For this the
			// edge must not be vertical, or the cross product is a zero vector.
			Vector xaxis = new Vector(input.edgeEnd.X - input.edgeStart.X, input.edgeEnd.Y - input.edgeStart.Y, input.edgeEnd.Z - input.edgeStart.Z);
			Vector down = new Vector(0, 0, -1000);
			Vector yaxis = down.Cross(xaxis);
			plane = new SetPlane(input.model);

			plane.AddPoints(new Point[] { input.edgeEnd });
			plane.Begin(input.edgeStart, xaxis, yaxis);
			#endregion

			#region Call methods
			// EdgeProtection 0 builds up to three both-edge rows and 1 builds up to two top-edge
			// rows. Any other value creates no rows, though drainage can still run.
			if (input.EdgeProtection == 0)
				ProtectBothEdges();
			else if(input.EdgeProtection == 1)
				ProtectTopEdge();

            // Drainage runs after the rows because it reads row 1 overlap, which TopEdgeRow1 or
            // BothEdgesRow1 may already have clamped.
            if (input.Drainage == 1)
            {
                Drainage();
            }
			#endregion
			// Restores the work plane opened above. It has to come after every part is inserted.
			End();
		}

		#region Member methods

		/// <summary>
		/// Places drainage parts at the joints of the row 1 layout, using row 1 offsets and
		/// DistributionMode1. The profile type follows EdgeProtection: one string when it is 0 and
		/// another otherwise, and CreatePart has a geometry branch for each.
		/// </summary>
		bool Drainage()
		{
			string profileType;
			if (input.EdgeProtection != 0)
				profileType = StringTable.GetString(38100);
			else
				profileType = StringTable.GetString(38109);

			double startOffset = input.StartOffset + input.StartOffset1;
			double endOffset = input.EndOffset + input.EndOffset1;
			// Row length excludes the row 1 offsets at both ends. For example, TotalLength 6000,
			// StartOffset1 100 and EndOffset1 50 give 5850.
			double length = input.TotalLength - (input.StartOffset1 + input.EndOffset1);

			// X is 0, so the point sits at edgeStart in the local plane. Z is negated, so a
			// positive InsertionOffsetZ moves the part downwards. A new Point is built here
			// because CreateDrainageProfiles changes its X in place.
			Point insertionPoint = new Point(0, input.InsertionOffsetY, -input.InsertionOffsetZ);

			CreateDrainageProfiles(1, profileType, input.DrainageThickness, input.DrainagePartPrefix, input.DrainagePartStartNumber, input.DrainageAssemblyPrefix, input.DrainageAssemblyStartNumber, input.DrainageMaterial, input.DrainageName, input.DrainageClass, input.DrainageUserAttribute, input.DrainageFinish, Position.PlaneEnum.RIGHT, startOffset, endOffset, length, input.DistributionMode1, insertionPoint, Position.DepthEnum.BEHIND, 0, 0);

			return true;
		}

		/// <summary>
		/// Puts one part of DrainageWidth at every joint that CreateProfile makes for the same row
		/// and mode, centred on the middle of the overlap. Each placement below starts at a joint
		/// position, then moves back by overlap/2 + width/2, so that the part straddles the joint.
		/// </summary>
		void CreateDrainageProfiles(int row, string profileType, double thickness, string partPrefix, int partStartNumber, string assemblyPrefix, int assemblyStartNumber, string material, string name, string partClass, string userAttribute, string finish, Position.PlaneEnum planePosition, double startOffset, double endOffset, double length, int mode, Point startPoint, Position.DepthEnum depth = Position.DepthEnum.BEHIND, double depthOffset = 0, double planeOffset = 0)
		{
			// Changes the caller's Point in place. Every later X step adds to this shifted value.
			startPoint.X = startPoint.X + startOffset;

			// Mode 0 makes one piece with no joints, so there is nothing to drain.
			if (mode == 0)
				return;

			// Passed to CreatePart as the width, so it becomes the second profile dimension, which
			// is the part's extent along the edge.
			double width = input.DrainageWidth;

			double pieceLength, overlap, startPiece, endPiece, rowThickness;
			bool reverse;
			List<double> distances;
			int distanceCount;
			GetRowSettings(row, out pieceLength, out overlap, out startPiece, out endPiece, out reverse, out distances, out distanceCount, out rowThickness);

			if (mode == 1)
			{
				// Mirrors mode 1 in CreateProfile. For length 5850, startPiece 1000, pieceLength
				// 2000 and overlap 100, rest is 4850 and the step is 1900. That gives count 2 and
				// lastPiece 4850 % 1900 + 100 = 1150, so the row is 1000, 2000, 2000, 1150, with 3
				// joints.
				double rest = length - startPiece;
				if (rest <= 0)
					return;

				int count = (int)(rest / (pieceLength - overlap));
				double lastPiece = rest % (pieceLength - overlap) + overlap;

				if (reverse)
					Swap(ref startPiece, ref lastPiece);

				// First joint, at startPiece - overlap/2 from the row start. After it, joints
				// repeat every pieceLength - overlap, which gives count + 1 parts in all.
				startPoint.X = startPoint.X + startPiece - overlap / 2 - width / 2;
				CreatePart(profileType, startPoint, thickness, width, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				startPoint.X += pieceLength - overlap;

				for (int i = 0; i < count; i++)
				{
					CreatePart(profileType, startPoint, thickness, width, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
					startPoint.X += pieceLength - overlap;
				}
				return;
			}

			if (mode == 2)
			{
				// Mirrors mode 2 in CreateProfile, where the row has count + 2 joints: after the
				// start piece, after each full piece, and after the short piece.
				double rest = length - startPiece - endPiece;
				if (rest <= 0)
					return;

				int count = (int)(rest / (pieceLength - overlap));
				double lastPiece = rest % (pieceLength - overlap) + overlap;

				if (reverse)
					Swap(ref startPiece, ref endPiece);

				startPoint.X = startPoint.X + startPiece - overlap / 2 - width / 2;
				CreatePart(profileType, startPoint, thickness, width, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				startPoint.X += pieceLength - overlap;

				// In reverse, the short piece follows the start piece. The second joint therefore
				// sits lastPiece beyond the first one, rather than a full step beyond it.
				if (reverse)
				{
					startPoint.X -= pieceLength;
					startPoint.X += lastPiece + overlap;
					CreatePart(profileType, startPoint, thickness, width, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
					startPoint.X += pieceLength - overlap;
				}

				for (int i = 0; i < count; i++)
				{
					CreatePart(profileType, startPoint, thickness, width, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
					startPoint.X += pieceLength - overlap;
				}

				// Steps back one full step and forward by lastPiece, which lands on the joint
				// after the short piece when it comes last. In reverse that joint has already been
				// placed, so nothing more is made.
				startPoint.X -= pieceLength - overlap;
				startPoint.X += lastPiece;

				if (reverse)
					return;

				CreatePart(profileType, startPoint, thickness, width, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				return;
			}

			if (mode == 3)
			{
				// Same rest as mode 3 in CreateProfile. The loop below covers the count + 1 middle
				// pieces, and each one ends in a joint.
				double rest = length - startPiece - endPiece + overlap;
				if (rest <= 0)
					return;

				int count = (int)(rest / (pieceLength - overlap));
				double remainder = rest % (pieceLength - overlap);
				int remainderIndex;

				// Puts the remainder piece in the middle of the row. With an even count the index
				// is count / 2. With an odd count it is count / 2 - 0.5, so a count of 3 gives 1.
				if (count % 2 == 0)
					remainderIndex = count / 2;
				else
					remainderIndex = (int)(count / 2.0 - 0.5);

				count++;

				if (reverse)
					Swap(ref startPiece, ref endPiece);

				startPoint.X = startPoint.X + startPiece - overlap / 2 - width / 2;
				CreatePart(profileType, startPoint, thickness, width, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				startPoint.X += pieceLength - overlap;

				for (int i = 0; i < count; i++)
				{
					// At the remainder slot, the joint comes remainder past the previous one
					// instead of a full step. Later joints then continue a full step apart from
					// there.
					if (i == remainderIndex)
					{
						startPoint.X -= pieceLength - overlap;
						startPoint.X += remainder;
						CreatePart(profileType, startPoint, thickness, width, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
						startPoint.X += pieceLength - overlap;
					}
					else
					{
						CreatePart(profileType, startPoint, thickness, width, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
						startPoint.X += pieceLength - overlap;
					}
				}
				return;
			}

			// Modes above 4, and mode 4 with an empty distance list, place nothing.
			if (mode != 4 || distanceCount <= 0)
				return;

			// In reverse the layout runs back from the end of the row, and it is centred by half
			// of width minus overlap.
			if (reverse)
				startPoint.X = startPoint.X + length - (width - overlap) / 2;
			else
				startPoint.X = startPoint.X - overlap / 2 - width / 2;

			// Counts only the positive distances placed so far.
			int index = 0;
			foreach (double distance in distances)
			{
				if (!(distance <= 0))
				{
					// The last positive distance is the final piece, and no joint follows it, so N
					// positive distances yield N - 1 drainage parts. The count of positive
					// distances is worked out again on each pass.
					if (index == distances.Count(d => d > 0) - 1)
						return;

					if (reverse)
						startPoint.X -= distance;
					else
						startPoint.X = startPoint.X + distance;

					// Non-reverse: after the first distance, the centre is at d - overlap/2,
					// matching the joint CreateProfile leaves when the next piece starts overlap
					// before the previous end. Reverse: the centre is at length - d + overlap/2.
					CreatePart(profileType, startPoint, thickness, width, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);

					if (reverse)
						startPoint.X += overlap;
					else
						startPoint.X -= overlap;

					index++;
				}
			}
		}

		/// <summary>
		/// Rows are built in the order 1, 2, 3, and each is skipped unless its CreateRow flag is
		/// exactly 1.
		/// </summary>
		bool ProtectBothEdges()
		{
			if (input.CreateRow1 == 1)
				BothEdgesRow1();

			if (input.CreateRow2 == 1)
				BothEdgesRow2();

			if (input.CreateRow3 == 1)
				BothEdgesRow3();

			return true;
		}

		/// <summary>
		/// Only rows 1 and 2 exist for top-edge protection, so CreateRow3 is not read here.
		/// </summary>
		bool ProtectTopEdge()
		{
			if (input.CreateRow1 == 1)
				TopEdgeRow1();

			if (input.CreateRow2 == 1)
				TopEdgeRow2();

			return true;
		}

		void TopEdgeRow1()
		{
			string profileType = StringTable.GetString(38083);
			double startOffset = input.StartOffset + input.StartOffset1;
			double endOffset = input.EndOffset + input.EndOffset1;
			// Row length is TotalLength minus this row's own start and end offsets. The shared
			// StartOffset is added only to the start shift.
			double length = input.TotalLength - (input.StartOffset1 + input.EndOffset1);

			// An overlap longer than the row is cut to half the length and stored back into input.
			// For example, length 80 with overlap 100 becomes 40, and later reads through
			// GetRowSettings see 40.
			if (length < input.Overlap1)
				input.Overlap1 = length / 2;

			Point insertionPoint = new Point(0, input.InsertionOffsetY, -input.InsertionOffsetZ);

			CreateProfile(1, profileType, input.PartPrefix1, input.PartStartNumber1, input.AssemblyPrefix1, input.AssemblyStartNumber1, input.Material1, input.Name1, input.Class1, input.UserAttribute1, startOffset, endOffset, length, input.Thickness1, input.DistributionMode1, insertionPoint, input.Finish1);
		}

		void TopEdgeRow2()
		{
			string profileType = StringTable.GetString(38087);
			double startOffset = input.StartOffset + input.StartOffset2;
			double endOffset = input.EndOffset + input.EndOffset2;
			// Same start-shift and length rules as row 1, using the row 2 offsets.
			double length = input.TotalLength - (input.StartOffset2 + input.EndOffset2);

			if (length < input.Overlap2)
				input.Overlap2 = length / 2;

			Point insertionPoint = new Point(0, input.InsertionOffsetY, -input.InsertionOffsetZ);

			CreateProfile(2, profileType, input.PartPrefix2, input.PartStartNumber2, input.AssemblyPrefix2, input.AssemblyStartNumber2, input.Material2, input.Name2, input.Class2, input.UserAttribute2, startOffset, endOffset, length, input.Thickness2, input.DistributionMode2, insertionPoint, input.Finish2);
		}

		void BothEdgesRow2()
		{
			string profileType = StringTable.GetString(38075);
			double startOffset = input.StartOffset + input.StartOffset2;
			double endOffset = input.EndOffset + input.EndOffset2;
			// Same layout as TopEdgeRow2, but with the both-edges row 2 profile type, which
			// CreatePart draws differently.
			double length = input.TotalLength - (input.StartOffset2 + input.EndOffset2);

			if (length < input.Overlap2)
				input.Overlap2 = length / 2;

			Point insertionPoint = new Point(0, input.InsertionOffsetY, -input.InsertionOffsetZ);

			CreateProfile(2, profileType, input.PartPrefix2, input.PartStartNumber2, input.AssemblyPrefix2, input.AssemblyStartNumber2, input.Material2, input.Name2, input.Class2, input.UserAttribute2, startOffset, endOffset, length, input.Thickness2, input.DistributionMode2, insertionPoint, input.Finish2);
		}

		void BothEdgesRow3()
		{
			string profileType = StringTable.GetString(38066);
			double startOffset = input.StartOffset + input.StartOffset3;
			double endOffset = input.EndOffset + input.EndOffset3;
			// Uses the row 3 offsets and overlap, and GetRowSettings supplies the row 3 piece
			// lengths and distances.
			double length = input.TotalLength - (input.StartOffset3 + input.EndOffset3);

			if (length < input.Overlap3)
				input.Overlap3 = length / 2;

			Point insertionPoint = new Point(0, input.InsertionOffsetY, -input.InsertionOffsetZ);

			// This row takes the row 1 numbering, material, name and user attribute, but uses its
			// own layout, class, thickness, mode and finish.
			CreateProfile(3, profileType, input.PartPrefix1, input.PartStartNumber1, input.AssemblyPrefix1, input.AssemblyStartNumber1, input.Material1, input.Name1, input.Class3, input.UserAttribute1, startOffset, endOffset, length, input.Thickness3, input.DistributionMode3, insertionPoint, input.Finish3);
		}

		void BothEdgesRow1()
		{
			// Both-edges row 1, built with the same offset, clamp and insertion rules as the other
			// rows.
			string profileType = StringTable.GetString(38058);
			double startOffset = input.StartOffset + input.StartOffset1;
			double endOffset = input.EndOffset + input.EndOffset1;
			double length = input.TotalLength - (input.StartOffset1 + input.EndOffset1);

			if (length < input.Overlap1)
				input.Overlap1 = length / 2;

			Point insertionPoint = new Point(0, input.InsertionOffsetY, -input.InsertionOffsetZ);

			CreateProfile(1, profileType, input.PartPrefix1, input.PartStartNumber1, input.AssemblyPrefix1, input.AssemblyStartNumber1, input.Material1, input.Name1, input.Class1, input.UserAttribute1, startOffset, endOffset, length, input.Thickness1, input.DistributionMode1, insertionPoint, input.Finish1);
		}

		/// <summary>
		/// Gates every CreatePart call. Zero thickness always blocks. If EdgeProtection is 0, or
		/// any of FrontWidth, BackWidth or LowerLegHeight is zero, only TopWidth is checked in
		/// addition. Otherwise, EdgeProtection must be 1 and TopWidth, EdgeWidth, InnerWidth and
		/// InnerHeight must all be non-zero. For example, EdgeProtection 1 with FrontWidth 0 takes
		/// the first branch and checks only thickness and TopWidth.
		/// </summary>
		bool AllowedToCreateBeam(double thickness)
		{
			bool allowed = true;

			if (thickness == 0)
				allowed = false;

			if (input.EdgeProtection == 0 || input.FrontWidth == 0 || input.BackWidth == 0 || input.LowerLegHeight == 0)
			{
				if (input.TopWidth == 0)
					allowed = false;
				return allowed;
			}

			if (input.EdgeProtection != 1)
				return false;

			if (input.TopWidth == 0 || input.EdgeWidth == 0 || input.InnerWidth == 0 || input.InnerHeight == 0)
				return false;

			return allowed;
		}

		/// <summary>
		/// Draws one piece's cross-section as contour points in the local Y-Z plane, all at
		/// startPoint.X. The profile string carries thickness and width, where width is the piece
		/// length along X. It returns null when the piece is blocked, when the needed legs are
		/// zero, or when the profile type matches no branch. In those cases nothing is inserted.
		/// </summary>
		PolyBeam CreatePart(string profileType, Point startPoint, double thickness, double width, string material, string partClass, string userAttribute, string partPrefix, int partStartNumber, string assemblyPrefix, int assemblyStartNumber, string name, string finish)
		{
			PolyBeam polyBeam = new PolyBeam();
			if (AllowedToCreateBeam(thickness) == false)
				return null;

			// Both-edges row 2: a top leg sloping down across TopWidth + SideOverhang, with an
			// optional leg standing up at each end. For SlopeAngle 5 and TopWidth 300, slopeDrop
			// is about 0.0875 * 300 = 26.2.
			if (profileType == StringTable.GetString(38075))
			{
				double slopeDrop = Math.Tan(GetRadianFromDegree(input.SlopeAngle)) * input.TopWidth;
				Point point1 = new Point(startPoint.X, startPoint.Y, startPoint.Z + input.StartLegHeight);
				Point point2 = new Point(startPoint.X, startPoint.Y, startPoint.Z);
				Point point3 = new Point(startPoint.X, startPoint.Y - input.TopWidth - input.SideOverhang, startPoint.Z - slopeDrop);
				Point point4 = new Point(startPoint.X, startPoint.Y - input.TopWidth - input.SideOverhang, startPoint.Z - slopeDrop + input.EndLegHeight);

				if (input.StartLegHeight != 0)
					polyBeam.AddContourPoint(new ContourPoint(point1, null));

				polyBeam.AddContourPoint(new ContourPoint(point2, null));
				polyBeam.AddContourPoint(new ContourPoint(point3, null));

				if (input.EndLegHeight != 0)
					polyBeam.AddContourPoint(new ContourPoint(point4, null));

				// With neither end leg, the contour has only the two slope points, and the piece
				// is dropped before insertion.
				if (input.EndLegHeight == 0 && input.StartLegHeight == 0)
					return null;

				// The contour starts at point1 only when the start leg exists, so the position
				// settings follow which point comes first.
				if (input.StartLegHeight == 0)
				{
					polyBeam.Position.Depth = Position.DepthEnum.FRONT;
					polyBeam.Position.Plane = Position.PlaneEnum.LEFT;
					polyBeam.Position.Rotation = Position.RotationEnum.FRONT;
				}
				else
				{
					polyBeam.Position.Depth = Position.DepthEnum.FRONT;
					polyBeam.Position.Plane = Position.PlaneEnum.RIGHT;
					polyBeam.Position.Rotation = Position.RotationEnum.BELOW;
				}
			}
			else if (profileType == StringTable.GetString(38066))
			{
				double slope = Math.Tan(GetRadianFromDegree(input.SlopeAngle));
				// Dividing by the cosine of the slope makes the value larger. For example, 100 at
				// 10 degrees gives about 101.5.
				double verticalShift = input.VerticalOffset / Math.Cos(GetRadianFromDegree(input.SlopeAngle));
				double horizontalDistance = input.TopWidth + input.CladdingThickness + input.EdgeWidth + input.FrontWidth;
				double drop = slope * horizontalDistance + verticalShift;
				Point point1 = new Point(startPoint.X, startPoint.Y - horizontalDistance, startPoint.Z - drop);

				double flangeDistance = input.Thickness1 + input.FlangeOffset;
				double flangeRise = slope * flangeDistance;
				Point point2 = new Point(point1.X, point1.Y + flangeDistance, point1.Z + flangeRise);

				double cosine = Math.Cos(GetRadianFromDegree(input.SlopeAngle));
				double flangeHeight = input.FlangeHeight / cosine;
				double flangeWidthRise = slope * input.FlangeWidth;

				Point point3 = new Point(startPoint.X, point2.Y, point2.Z + flangeHeight);
				Point point4 = new Point(startPoint.X, point3.Y, point3.Z + input.InnerLegHeight);
				Point point5 = new Point(startPoint.X, point3.Y + input.FlangeWidth, point3.Z + flangeWidthRise);
				Point point6 = new Point(startPoint.X, point5.Y, point5.Z + input.OuterLegHeight);

				if (input.OuterLegHeight != 0)
					polyBeam.AddContourPoint(new ContourPoint(point6, null));

				polyBeam.AddContourPoint(new ContourPoint(point5, null));
				polyBeam.AddContourPoint(new ContourPoint(point3, null));

				if (input.InnerLegHeight != 0)
					polyBeam.AddContourPoint(new ContourPoint(point4, null));

				// With neither leg, only the flange line would remain, so no part is made.
				if (input.InnerLegHeight == 0 && input.OuterLegHeight == 0)
					return null;

				if (input.OuterLegHeight == 0)
				{
					polyBeam.Position.Depth = Position.DepthEnum.FRONT;
					polyBeam.Position.Plane = Position.PlaneEnum.LEFT;
					polyBeam.Position.Rotation = Position.RotationEnum.FRONT;
				}
				else
				{
					polyBeam.Position.Depth = Position.DepthEnum.FRONT;
					polyBeam.Position.Plane = Position.PlaneEnum.RIGHT;
					polyBeam.Position.Rotation = Position.RotationEnum.BELOW;
				}
			}
			else if (profileType == StringTable.GetString(38058))
			{
				double verticalShift = (input.VerticalOffset + thickness) / Math.Cos(GetRadianFromDegree(input.SlopeAngle));
				double slope = Math.Tan(GetRadianFromDegree(input.SlopeAngle));
				double frontDistance = input.TopWidth + input.CladdingThickness + input.EdgeWidth + input.FrontWidth;
				double backDistance = input.BackWidth;
				double frontDrop = slope * frontDistance + verticalShift;
				double backDrop = -(slope * backDistance) + verticalShift;
				// Back leg direction relative to vertical. For example, EdgeAngle 90 and
				// SlopeAngle 5 give -5 degrees, so backLegZ is about 0.996 L and backLegY is about
				// -0.087 L.
				double backAngle = input.EdgeAngle - input.SlopeAngle - 90;
				double backLegZ = Math.Cos(GetRadianFromDegree(backAngle)) * input.BackLegLength;
				double backLegY = Math.Sin(GetRadianFromDegree(backAngle)) * input.BackLegLength;
				double bendSlope = Math.Tan(GetRadianFromDegree(input.BendAngle));
				// Tangent of 90 degrees has no usable value, so a 90-degree bend rises by
				// FrontWidth with no Y shift. Any other angle rises by tan(BendAngle) *
				// FrontWidth.
				double bendRise = input.BendAngle == 90 ? input.FrontWidth : bendSlope * input.FrontWidth;

				Point frontPoint = new Point(startPoint.X, startPoint.Y - frontDistance, startPoint.Z - frontDrop);
				Point backPoint = new Point(startPoint.X, startPoint.Y + backDistance, startPoint.Z - backDrop);
				Point lowerPoint = new Point(startPoint.X, frontPoint.Y, frontPoint.Z + input.LowerLegHeight);
				Point bendPoint = new Point(startPoint.X, lowerPoint.Y + (input.BendAngle == 90 ? 0 : input.FrontWidth - thickness), lowerPoint.Z + bendRise);
				Point frontLegPoint = new Point(startPoint.X, bendPoint.Y, bendPoint.Z + input.FrontLegHeight);
				Point backLegPoint = new Point(startPoint.X, backPoint.Y + backLegY, backPoint.Z + backLegZ);

				// Without a front leg, the bend point starts the contour, and it is moved by one
				// thickness in Y.
				if (input.FrontLegHeight != 0)
					polyBeam.AddContourPoint(new ContourPoint(frontLegPoint, null));
				else
					bendPoint.Y += thickness;

				polyBeam.AddContourPoint(new ContourPoint(bendPoint, null));
				polyBeam.AddContourPoint(new ContourPoint(lowerPoint, null));
				polyBeam.AddContourPoint(new ContourPoint(frontPoint, null));
				polyBeam.AddContourPoint(new ContourPoint(backPoint, null));

				if (input.BackLegLength != 0)
					polyBeam.AddContourPoint(new ContourPoint(backLegPoint, null));

				// Position settings depend on whether the contour begins at the front leg or at
				// the bend point.
				if (input.FrontLegHeight == 0)
				{
					polyBeam.Position.Depth = Position.DepthEnum.BEHIND;
					polyBeam.Position.Plane = Position.PlaneEnum.LEFT;
					polyBeam.Position.Rotation = Position.RotationEnum.FRONT;
				}
				else
				{
					polyBeam.Position.Depth = Position.DepthEnum.FRONT;
					polyBeam.Position.Plane = Position.PlaneEnum.LEFT;
					polyBeam.Position.Rotation = Position.RotationEnum.BELOW;
				}
			}
			else if (profileType == StringTable.GetString(38087))
			{
				double firstY = startPoint.Y - input.TopWidth + (thickness + input.Thickness1 + input.OuterWidth);
				Point point1 = new Point(startPoint.X, firstY, startPoint.Z - input.SideOverhang);
				Point point2 = new Point(startPoint.X, point1.Y - (input.OuterWidth - input.InnerWidth) - 2 * thickness, point1.Z);
				Point point3 = new Point(startPoint.X, point2.Y, point2.Z - input.InnerHeight + thickness);
				Point point4 = new Point(startPoint.X, point3.Y - input.InnerWidth + 2 * thickness, point3.Z);
				Point point5 = new Point(startPoint.X, point4.Y, point4.Z + input.InnerHeight + input.StartLegHeight + input.SideOverhang - thickness);
				Point point6 = new Point(startPoint.X, point5.Y - input.LastLegWidth, point5.Z);

				polyBeam.AddContourPoint(new ContourPoint(point1, null));
				polyBeam.AddContourPoint(new ContourPoint(point2, null));
				polyBeam.AddContourPoint(new ContourPoint(point3, null));
				polyBeam.AddContourPoint(new ContourPoint(point4, null));
				polyBeam.AddContourPoint(new ContourPoint(point5, null));

				if (input.LastLegWidth != 0)
					polyBeam.AddContourPoint(new ContourPoint(point6, null));

				polyBeam.Position.Rotation = Position.RotationEnum.FRONT;
				polyBeam.Position.Depth = Position.DepthEnum.BEHIND;
				polyBeam.Position.Plane = Position.PlaneEnum.LEFT;
			}
			else if (profileType == StringTable.GetString(38083))
			{
				double slope = Math.Tan(GetRadianFromDegree(input.SlopeAngle));
				double cosine = Math.Cos(GetRadianFromDegree(input.SlopeAngle));
				double sine = Math.Sin(GetRadianFromDegree(input.SlopeAngle));
				double edgeCosine = Math.Cos(GetRadianFromDegree(input.EdgeAngle));
				double edgeSine = Math.Sin(GetRadianFromDegree(input.EdgeAngle));

				Point point1 = new Point(startPoint.X, startPoint.Y - input.EdgeWidth, startPoint.Z + input.StartLegHeight);
				double shiftY = (input.VerticalOffset + thickness) * sine;
				// d * cos + tan * d * sin equals d / cos(slope). For d = 10 at 5 degrees, that
				// gives about 10.04 below the start height.
				double shiftZ = (input.VerticalOffset + thickness) * cosine + slope * shiftY;
				point1.Z -= shiftZ;

				double frontRise = slope * input.FrontWidth;
				double topDistance = input.EdgeWidth + input.FrontWidth - input.TopWidth;
				double topDrop = slope * topDistance;
				double legY = input.FrontLegHeight * edgeCosine;
				double legZ = input.FrontLegHeight * edgeSine;

				Point point2 = new Point(startPoint.X, startPoint.Y - (input.FrontWidth + input.EdgeWidth), point1.Z + frontRise);
				Point point3 = new Point(startPoint.X, point2.Y + topDistance, point2.Z - topDrop);
				Point point4 = new Point(startPoint.X, point3.Y, point3.Z - input.EndLegHeight);
				Point point5 = new Point(startPoint.X, point2.Y, point2.Z + input.UpperLegHeight);
				Point point6 = new Point(startPoint.X, point5.Y + legY, point5.Z - legZ);

				polyBeam.AddContourPoint(new ContourPoint(point4, null));
				polyBeam.AddContourPoint(new ContourPoint(point3, null));
				polyBeam.AddContourPoint(new ContourPoint(point2, null));
				polyBeam.AddContourPoint(new ContourPoint(point5, null));

				if (input.FrontLegHeight != 0)
					polyBeam.AddContourPoint(new ContourPoint(point6, null));

				polyBeam.Position.Depth = Position.DepthEnum.BEHIND;
				polyBeam.Position.Plane = Position.PlaneEnum.LEFT;
			}
			else if (profileType == StringTable.GetString(38109))
			{
				double slope = Math.Tan(GetRadianFromDegree(input.SlopeAngle));
				double verticalShift = input.VerticalOffset / Math.Cos(GetRadianFromDegree(input.SlopeAngle));
				double horizontalDistance = input.TopWidth + input.CladdingThickness + input.EdgeWidth + input.FrontWidth;
				double drop = slope * horizontalDistance + verticalShift;
				Point point1 = new Point(startPoint.X, startPoint.Y - horizontalDistance, startPoint.Z - drop);

				double drainageDistance = input.Thickness1 + input.DrainageOffset;
				double drainageRise = slope * drainageDistance;
				Point point2 = new Point(point1.X, point1.Y + drainageDistance, point1.Z + drainageRise);

				double cosine = Math.Cos(GetRadianFromDegree(input.SlopeAngle));
				double drainageHeight = input.DrainageHeight / cosine;
				// The flange length along the slope becomes its horizontal part, cos(slope) *
				// DrainageFlangeWidth, and then rises by slope times that amount.
				double flangeWidth = cosine * input.DrainageFlangeWidth;
				double flangeRise = slope * flangeWidth;

				Point point3 = new Point(startPoint.X, point2.Y, point2.Z + drainageHeight);
				Point point4 = new Point(startPoint.X, point3.Y, point3.Z + input.DrainageLegHeight);
				Point point5 = new Point(startPoint.X, point3.Y + flangeWidth, point3.Z + flangeRise);

				// A zero flange width or leg height gives no drainage part.
				if (input.DrainageFlangeWidth == 0 || input.DrainageLegHeight == 0)
					return null;

				polyBeam.AddContourPoint(new ContourPoint(point5, null));
				polyBeam.AddContourPoint(new ContourPoint(point3, null));
				polyBeam.AddContourPoint(new ContourPoint(point4, null));

				polyBeam.Position.Depth = Position.DepthEnum.FRONT;
				polyBeam.Position.Plane = Position.PlaneEnum.LEFT;
				polyBeam.Position.Rotation = Position.RotationEnum.BACK;
			}
			else if (profileType == StringTable.GetString(38100))
			{
				double slope = Math.Tan(GetRadianFromDegree(input.SlopeAngle));
				double cosine = Math.Cos(GetRadianFromDegree(input.SlopeAngle));
				double sine = Math.Sin(GetRadianFromDegree(input.SlopeAngle));

				Point point1 = new Point(startPoint.X, startPoint.Y - input.EdgeWidth, startPoint.Z + input.StartLegHeight);
				double shiftY = (input.VerticalOffset + input.Thickness1) * sine;
				double shiftZ = (input.VerticalOffset + input.Thickness1) * cosine + slope * shiftY;
				point1.Z -= shiftZ;

				double frontRise = slope * input.FrontWidth;
				Point point2 = new Point(startPoint.X, startPoint.Y - (input.FrontWidth + input.EdgeWidth), point1.Z + frontRise);

				// Z change over one Thickness1 step: Thickness1 / cos(slope) minus the slope rise
				// over Thickness1.
				double thicknessRise = input.Thickness1 / cosine - slope * input.Thickness1;
				Point point3 = new Point(point2.X, point2.Y + input.Thickness1, point2.Z + thicknessRise);

				double drainageHeight = input.DrainageHeight / cosine;
				double offsetDrop = slope * input.DrainageOffset;
				double flangeWidth = cosine * input.DrainageFlangeWidth;
				double flangeDrop = slope * flangeWidth;

				Point point4 = new Point(startPoint.X, point3.Y + input.DrainageOffset, point3.Z + drainageHeight - offsetDrop);
				Point point5 = new Point(startPoint.X, point4.Y, point4.Z + input.DrainageLegHeight);
				Point point6 = new Point(startPoint.X, point4.Y + flangeWidth, point4.Z - flangeDrop);

				if (input.DrainageFlangeWidth == 0 || input.DrainageLegHeight == 0)
					return null;

				polyBeam.AddContourPoint(new ContourPoint(point6, null));
				polyBeam.AddContourPoint(new ContourPoint(point4, null));
				polyBeam.AddContourPoint(new ContourPoint(point5, null));

				polyBeam.Position.Depth = Position.DepthEnum.FRONT;
				polyBeam.Position.Plane = Position.PlaneEnum.LEFT;
				polyBeam.Position.Rotation = Position.RotationEnum.BACK;
			}
			else
				return null;

			polyBeam.Material.MaterialString = material;
			// Profile text is built from four pieces: a StringTable prefix, the thickness, a
			// StringTable separator, and the width. GetString formats both numbers.
			polyBeam.Profile.ProfileString = StringTable.GetString(38062) + GetString(thickness) + StringTable.GetString(38051) + GetString(width);
			polyBeam.Class = partClass;
			polyBeam.Name = name;
			polyBeam.PartNumber.Prefix = partPrefix;
			polyBeam.PartNumber.StartNumber = partStartNumber;
			polyBeam.AssemblyNumber.Prefix = assemblyPrefix;
			polyBeam.AssemblyNumber.StartNumber = assemblyStartNumber;
			polyBeam.Finish = finish;
			// The user property is set after Insert, so it goes onto the inserted part.
			polyBeam.Insert();

			polyBeam.SetUserProperty(StringTable.GetString(38049), userAttribute);

			if(polyBeam.Contour.ContourPoints.Count == 0)
				return null;

			return polyBeam;
		}

		/// <summary>
		/// Splits one row into pieces by mode and creates each piece through CreatePart. Pieces lie
		/// end to end along X, and each one starts overlap before the previous piece ends. The
		/// startPoint passed in is moved in place.
		/// </summary>
		void CreateProfile(int row, string profileType, string partPrefix, int partStartNumber, string assemblyPrefix, int assemblyStartNumber, string material, string name, string partClass, string userAttribute, double startOffset, double endOffset, double length, double thickness, int mode, Point startPoint, string finish)
		{
			startPoint.X = startPoint.X + startOffset;

			if (mode == 0)
			{
				// Mode 0: a single piece covering the whole row length.
				CreatePart(profileType, startPoint, thickness, length, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				return;
			}

			double pieceLength, overlap, startPiece, endPiece, rowThickness;
			bool reverse;
			List<double> distances;
			int distanceCount;
			GetRowSettings(row, out pieceLength, out overlap, out startPiece, out endPiece, out reverse, out distances, out distanceCount, out rowThickness);

			// When the start piece alone covers the length, the whole length is one piece and the
			// mode branches do not run. Mode 4 has no start piece.
			if (mode != 4 && cs_net_lib.Compare.GE(startPiece, length))
			{
				CreatePart(profileType, startPoint, thickness, length, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				return;
			}

			// Mode 1: start piece, count full pieces, then a last piece holding the remainder plus
			// one overlap. For example, length 5850, startPiece 1000, pieceLength 2000 and overlap
			// 100 give 1000, 2000, 2000, 1150, and 1000 + 2000 + 2000 + 1150 - 3 * 100 = 5850.
			if (mode == 1)
			{
				double rest = length - startPiece;
				if (rest <= 0)
				{
					CreatePart(profileType, startPoint, thickness, length, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
					return;
				}

				int count = (int)(rest / (pieceLength - overlap));
				double lastPiece = rest % (pieceLength - overlap) + overlap;

				// Reverse swaps the start piece and the last piece, so the leftover length comes
				// first.
				if (reverse)
					Swap(ref startPiece, ref lastPiece);

				CreatePart(profileType, startPoint, thickness, startPiece, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				startPoint.X += startPiece - overlap;

				for (int i = 0; i < count; i++)
				{
					CreatePart(profileType, startPoint, thickness, pieceLength, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
					startPoint.X += pieceLength - overlap;
				}

				CreatePart(profileType, startPoint, thickness, lastPiece, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				return;
			}

			// Mode 2: start piece, full pieces, a short piece of lastPiece + overlap, then the end
			// piece. For example, length 5850, start 1000, end 800, pieceLength 2000 and overlap
			// 100 give rest 4050, count 2 and lastPiece 350, so the row is 1000, 2000, 2000, 450,
			// 800.
			if (mode == 2)
			{
				double rest = length - startPiece - endPiece;
				// Start and end pieces already meet or pass each other, so the row is split into
				// at most two pieces.
				if (rest <= 0)
				{
					CreateTwoPieces(profileType, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, material, name, partClass, userAttribute, finish, startPoint, overlap, thickness, startPiece, rest, length, reverse);
					return;
				}

				int count = (int)(rest / (pieceLength - overlap));
				double lastPiece = rest % (pieceLength - overlap) + overlap;

				// Reverse swaps the start and end pieces and moves the short piece to just after
				// the start piece.
				if (reverse)
					Swap(ref startPiece, ref endPiece);

				CreatePart(profileType, startPoint, thickness, startPiece, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				startPoint.X += startPiece - overlap;

				if (reverse)
				{
					CreatePart(profileType, startPoint, thickness, lastPiece + overlap, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
					startPoint.X += lastPiece;
				}

				for (int i = 0; i < count; i++)
				{
					CreatePart(profileType, startPoint, thickness, pieceLength, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
					startPoint.X += pieceLength - overlap;
				}

				if (!reverse)
				{
					CreatePart(profileType, startPoint, thickness, lastPiece + overlap, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
					startPoint.X += lastPiece;
				}

				CreatePart(profileType, startPoint, thickness, endPiece, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				return;
			}

			// Mode 3 puts the short piece in the middle. For example, length 5850, start 1000, end
			// 800, pieceLength 2000 and overlap 100 give rest 4150, count 2 and remainder 350. The
			// remainder index is then 1, and the row is 1000, 2000, 450, 2000, 800.
			if (mode == 3)
			{
				double rest = length - startPiece - endPiece + overlap;
				if (rest <= 0)
				{
					CreateTwoPieces(profileType, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, material, name, partClass, userAttribute, finish, startPoint, overlap, thickness, startPiece, rest, length, reverse);
					return;
				}

				int count = (int)(rest / (pieceLength - overlap));
				double remainder = rest % (pieceLength - overlap);
				int remainderIndex;

				if (count % 2 == 0)
					remainderIndex = count / 2;
				else
					remainderIndex = (int)(count / 2.0 - 0.5);

				count++;

				if (reverse)
					Swap(ref startPiece, ref endPiece);

				CreatePart(profileType, startPoint, thickness, startPiece, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				startPoint.X += startPiece - overlap;

				for (int i = 0; i < count; i++)
				{
					// The remainder piece is remainder + overlap long, and the next start moves by
					// remainder, so the overlap stays constant.
					if (i == remainderIndex)
					{
						CreatePart(profileType, startPoint, thickness, remainder + overlap, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
						startPoint.X += remainder;
					}
					else
					{
						CreatePart(profileType, startPoint, thickness, pieceLength, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
						startPoint.X += pieceLength - overlap;
					}
				}

				CreatePart(profileType, startPoint, thickness, endPiece, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				return;
			}

			// Modes above 4 create nothing.
			if (mode != 4)
				return;

			if (distanceCount > 0)
			{
				// Reverse starts at the end of the row and moves back by each distance before
				// placing that piece.
				if (reverse)
					startPoint.X = startPoint.X + length;

				// Each positive distance is one piece of that length, and non-positive entries are
				// skipped. For example, row 1 text "3*2000 500" with overlap 100 gives pieces at
				// 0, 1900, 3800 and 5700.
				foreach (double distance in distances)
				{
					if (!(distance <= 0))
					{
						if (reverse)
							startPoint.X -= distance;

						CreatePart(profileType, startPoint, thickness, distance, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);

						if (reverse)
							startPoint.X += overlap;
						else
							startPoint.X += distance - overlap;
					}
				}
			}
		}

		/// <summary>
		/// Starts from the row 1 values and replaces them for rows 2 to 5. Any other row number
		/// keeps the row 1 values, with reverse left false. Row 1 distances come from Parse, and
		/// rows 2 to 5 come from cs_net_lib ParseDistanceList.
		/// </summary>
		void GetRowSettings(int row, out double pieceLength, out double overlap, out double startPiece, out double endPiece, out bool reverse, out List<double> distances, out int distanceCount, out double thickness)
		{
			pieceLength = input.PieceLength1;
			overlap = input.Overlap1;
			startPiece = input.StartPieceLength1;
			endPiece = input.EndPieceLength1;
			thickness = input.Thickness1;
			reverse = false;
			distances = new List<double>();
			distanceCount = Parse(input.Distances1, ref distances);

			if (row == 1 && input.ReverseDirection1 == 1)
				reverse = true;

			if (row == 2)
			{
				pieceLength = input.PieceLength2;
				overlap = input.Overlap2;
				startPiece = input.StartPieceLength2;
				endPiece = input.EndPieceLength2;
				thickness = input.Thickness2;
				distanceCount = cs_net_lib.Input.ParseDistanceList(input.Distances2, ref distances);
				if (input.ReverseDirection2 == 1)
					reverse = true;
			}
			else if (row == 3)
			{
				pieceLength = input.PieceLength3;
				overlap = input.Overlap3;
				startPiece = input.StartPieceLength3;
				endPiece = input.EndPieceLength3;
				thickness = input.Thickness3;
				distanceCount = cs_net_lib.Input.ParseDistanceList(input.Distances3, ref distances);
				if (input.ReverseDirection3 == 1)
					reverse = true;
			}
			else if (row == 4)
			{
				pieceLength = input.PieceLength4;
				overlap = input.Overlap4;
				startPiece = input.StartPieceLength4;
				endPiece = input.EndPieceLength4;
				thickness = input.Thickness4;
				distanceCount = cs_net_lib.Input.ParseDistanceList(input.Distances4, ref distances);
				if (input.ReverseDirection4 == 1)
					reverse = true;
			}
			else if (row == 5)
			{
				pieceLength = input.PieceLength5;
				overlap = input.Overlap5;
				startPiece = input.StartPieceLength5;
				endPiece = input.EndPieceLength5;
				thickness = input.Thickness5;
				distanceCount = cs_net_lib.Input.ParseDistanceList(input.Distances5, ref distances);
				if (input.ReverseDirection5 == 1)
					reverse = true;
			}
		}

		/// <summary>
		/// Used when the regular mode layout does not fit. If the start piece is shorter than the
		/// row, the second piece is length - startPiece + overlap. For example, length 1500, start
		/// 1000 and overlap 100 give 1000 and 600. Reverse puts the shorter piece first. Otherwise
		/// the whole row is one piece.
		/// </summary>
		void CreateTwoPieces(string profileType, string partPrefix, int partStartNumber, string assemblyPrefix, int assemblyStartNumber, string material, string name, string partClass, string userAttribute, string finish, Point startPoint, double overlap, double thickness, double startPiece, double rest, double length, bool reverse)
		{
			if (startPiece < length)
			{
				double endPiece = length - startPiece + overlap;

				if (reverse)
					Swap(ref startPiece, ref endPiece);

				CreatePart(profileType, startPoint, thickness, startPiece, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				startPoint.X += startPiece - overlap;
				CreatePart(profileType, startPoint, thickness, endPiece, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
				return;
			}

			CreatePart(profileType, startPoint, thickness, length, material, partClass, userAttribute, partPrefix, partStartNumber, assemblyPrefix, assemblyStartNumber, name, finish);
		}

		void Swap(ref double first, ref double second)
		{
			double temp = second;
			second = first;
			first = temp;
		}

		/// <summary>
		/// Closes the work plane opened in the constructor. It must run after the last part is
		/// inserted.
		/// </summary>
		bool End()
		{
			plane.End();
			return true;
		}

		/// <summary>
		/// For example, 90 degrees gives pi/2. Every trigonometric call in CreatePart goes through
		/// this.
		/// </summary>
		double GetRadianFromDegree(double degree) // Convert degree to radian
		{
			return ((Math.PI * degree) / (180.0));
		}

		/// <summary>
		/// Reads the space-separated values of text and adds them to what values already holds. A
		/// token "3*500", or one with x or X, adds the value 3 times. A token that cannot be read
		/// adds nothing. The return value is the total count in the list.
		/// </summary>
		int Parse(string text, ref List<double> values)
		{
			// The number culture comes from StringTable entry 38045, so the decimal format does
			// not depend on the machine's settings.
			CultureInfo culture = new CultureInfo(StringTable.GetString(38045));

			// Empty text returns 0 even if values already holds items.
			if (text.Length == 0) return 0;

			double value = 0;

			// Splitting on single spaces makes empty tokens from repeated spaces. These fail to
			// parse and add nothing.
			foreach (string token in text.Split(' '))
					{
						int multiplier;

						if (token.IndexOfAny(new char[] { '*', 'x', 'X' }) == -1)
						{
							try
							{
								// Parsed as float and then widened to double, so values keep float
								// precision.
								value = float.Parse(token, culture);
								multiplier = 1;
							}
							catch (Exception)
							{
								multiplier = 0;
							}
						}
						else
						{
							// Only the first two parts are read. In "2*3*4", the multiplier is 2
							// and the value is 3. A token such as "x" alone fails int.Parse and
							// adds nothing.
							string[] parts = token.Split(new char[] { '*', 'x', 'X' });
							try
							{
								multiplier = int.Parse(parts[0], culture);
								value = float.Parse(parts[1], culture);
							}
							catch (Exception)
							{
								multiplier = 0;
							}
						}
						for (int i = 0; i < multiplier; i++)
						{
                            values.Add(value);
                        }
					}
			
			// For example, "1000 2*500" added to an empty list gives 1000, 500, 500 and returns 3.
			return values.Count;
		}

		string GetString(double number)
		{
			// ToString uses the current culture, and every occurrence of the StringTable entry
			// 38041 text is then replaced with the entry 38047 text before it goes into the
			// profile string.
			return number.ToString().Replace(StringTable.GetString(38041), StringTable.GetString(38047));
		}
		#endregion
	}
}
