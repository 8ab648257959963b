// Stand-in for the host CAD program's API (namespaces Tekla.Structures.*). The host can't be had
// here, so this holds only the members that the plug-in calls, plus what the example and the tests
// need to read the inserted parts back. It is not the host's own code.
using System;
using System.Collections.Generic;
using System.Globalization;
using Tekla.Structures.Geometry3d;

namespace Tekla.Structures.Geometry3d
{
	public class Point
	{
		public double X, Y, Z;

		public Point(double x, double y, double z)
		{
			X = x;
			Y = y;
			Z = z;
		}
	}

	public class Vector : Point
	{
		public Vector(double x, double y, double z) : base(x, y, z) { }

		public Vector Cross(Vector other)
		{
			return new Vector(Y * other.Z - Z * other.Y, Z * other.X - X * other.Z, X * other.Y - Y * other.X);
		}
	}

	public class Line { }
}

namespace Tekla.Structures.Model
{
	/// <summary>
	/// A coordinate system given by an origin and X and Y axes in global coordinates. Z is X cross Y.
	/// The default is the global system.
	/// </summary>
	public class TransformationPlane
	{
		readonly Point origin;
		readonly Vector[] axes;

		public TransformationPlane() : this(new Point(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0)) { }

		public TransformationPlane(Point origin, Vector xAxis, Vector yAxis)
		{
			this.origin = origin;
			axes = new[] { Unit(xAxis), Unit(yAxis), Unit(xAxis.Cross(yAxis)) };
		}

		static Vector Unit(Vector v)
		{
			double length = Math.Sqrt(v.X * v.X + v.Y * v.Y + v.Z * v.Z);
			return new Vector(v.X / length, v.Y / length, v.Z / length);
		}

		/// <summary>Turns a direction given in this plane into global coordinates.</summary>
		public Vector AxisToGlobal(Point v)
		{
			return new Vector(v.X * axes[0].X + v.Y * axes[1].X + v.Z * axes[2].X,
				v.X * axes[0].Y + v.Y * axes[1].Y + v.Z * axes[2].Y,
				v.X * axes[0].Z + v.Y * axes[1].Z + v.Z * axes[2].Z);
		}

		public Point ToGlobal(Point p)
		{
			Vector v = AxisToGlobal(p);
			return new Point(origin.X + v.X, origin.Y + v.Y, origin.Z + v.Z);
		}

		public Point ToLocal(Point p)
		{
			double[] local = new double[3];
			for (int i = 0; i < 3; i++)
				local[i] = (p.X - origin.X) * axes[i].X + (p.Y - origin.Y) * axes[i].Y + (p.Z - origin.Z) * axes[i].Z;
			return new Point(local[0], local[1], local[2]);
		}
	}

	public class WorkPlaneHandler
	{
		internal static TransformationPlane current = new TransformationPlane();

		public TransformationPlane GetCurrentTransformationPlane()
		{
			return current;
		}

		public bool SetCurrentTransformationPlane(TransformationPlane plane)
		{
			current = plane;
			return true;
		}
	}

	/// <summary>
	/// Every instance stands for the one open model: the inserted parts and the current work plane
	/// are shared.
	/// </summary>
	public class Model
	{
		static readonly List<Part> parts = new List<Part>();

		/// <summary>The parts inserted so far, in the order of insertion.</summary>
		public List<Part> Parts
		{
			get { return parts; }
		}

		public WorkPlaneHandler GetWorkPlaneHandler()
		{
			return new WorkPlaneHandler();
		}
	}

	public class PartNumber
	{
		public string Prefix;
		public int StartNumber;
	}

	public class Material
	{
		public string MaterialString;
	}

	public class Profile
	{
		public string ProfileString;
	}

	public class Position
	{
		public enum DepthEnum { FRONT, BEHIND }
		public enum PlaneEnum { LEFT, RIGHT }
		public enum RotationEnum { FRONT, BELOW, BACK }

		public DepthEnum Depth;
		public PlaneEnum Plane;
		public RotationEnum Rotation;
	}

	public abstract class Part
	{
		public Position Position = new Position();
		public Material Material = new Material();
		public Profile Profile = new Profile();
		public string Class, Name, Finish;
		public PartNumber PartNumber = new PartNumber();
		public PartNumber AssemblyNumber = new PartNumber();
		public readonly Dictionary<string, string> UserProperties = new Dictionary<string, string>();

		public bool SetUserProperty(string name, string value)
		{
			UserProperties[name] = value;
			return true;
		}
	}

	public class ContourPoint : Point
	{
		public ContourPoint(Point point, object chamfer) : base(point.X, point.Y, point.Z) { }
	}

	public class Contour
	{
		public List<ContourPoint> ContourPoints = new List<ContourPoint>();
	}

	public class PolyBeam : Part
	{
		public Contour Contour = new Contour();

		public bool AddContourPoint(ContourPoint point)
		{
			Contour.ContourPoints.Add(point);
			return true;
		}

		/// <summary>Keeps the beam in the model, its contour points turned from the current plane into global coordinates.</summary>
		public bool Insert()
		{
			Model model = new Model();
			TransformationPlane plane = model.GetWorkPlaneHandler().GetCurrentTransformationPlane();
			foreach (ContourPoint point in Contour.ContourPoints)
			{
				Point global = plane.ToGlobal(point);
				point.X = global.X;
				point.Y = global.Y;
				point.Z = global.Z;
			}
			model.Parts.Add(this);
			return true;
		}
	}
}

namespace Tekla.Structures.Model.UI
{
	/// <summary>Stands in for the user's pick: writes the prompt and reads one point, "x y z", from standard input.</summary>
	public class Picker
	{
		public Point PickPoint(string prompt)
		{
			Console.WriteLine(prompt);
			string[] values = Console.ReadLine().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			return new Point(double.Parse(values[0], CultureInfo.InvariantCulture), double.Parse(values[1], CultureInfo.InvariantCulture), double.Parse(values[2], CultureInfo.InvariantCulture));
		}
	}
}

namespace Tekla.Structures.Plugins
{
	public abstract class PluginBase
	{
		public abstract List<InputDefinition> DefineInput();

		public abstract bool Run(List<InputDefinition> Input);
	}

	public class InputDefinition
	{
		readonly object input;

		public InputDefinition(Point point)
		{
			input = point;
		}

		public object GetInput()
		{
			return input;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class PluginAttribute : Attribute
	{
		public readonly string Name;

		public PluginAttribute(string name)
		{
			Name = name;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class StructuresFieldAttribute : Attribute
	{
		public readonly string AttributeName;

		public StructuresFieldAttribute(string attributeName)
		{
			AttributeName = attributeName;
		}
	}
}

// Placeholders, so that the plug-in's using directives resolve; nothing in them is used.
namespace Tekla.Structures.Dialog { public class DialogPlaceholder { } }
namespace Tekla.Structures.Dialog.UIControls { public class UIControlsPlaceholder { } }
namespace Tekla.Structures.Model.Operations { public class OperationsPlaceholder { } }
namespace Tekla.Structures.Catalogs { public class CatalogsPlaceholder { } }
