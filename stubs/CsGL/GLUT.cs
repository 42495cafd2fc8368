// Remplacant de la bibliotheque CsGL : les formes glut* que le projet appelle
// sont passees a freeglut (libglut.so.3.12), qui les dessine dans le contexte courant.
using System.Runtime.InteropServices;

namespace CsGL.OpenGL
{
	public class GLUT
	{
		const string LIB = "libglut.so.3.12";

		[DllImport(LIB)] static extern void glutInit(ref int argc, string[] argv);

		// freeglut refuse ses formes avant glutInit ; aucune fenetre glut n'est ouverte.
		static GLUT()
		{
			int argc = 1;
			glutInit(ref argc, new string[] { "AlviLin", null });
		}

		[DllImport(LIB, EntryPoint = "glutSolidTeapot")] static extern void SolidTeapot(double size);
		[DllImport(LIB, EntryPoint = "glutWireTeapot")] static extern void WireTeapot(double size);
		[DllImport(LIB, EntryPoint = "glutSolidTetrahedron")] static extern void SolidTetrahedron();
		[DllImport(LIB, EntryPoint = "glutWireTetrahedron")] static extern void WireTetrahedron();
		[DllImport(LIB, EntryPoint = "glutSolidOctahedron")] static extern void SolidOctahedron();
		[DllImport(LIB, EntryPoint = "glutWireOctahedron")] static extern void WireOctahedron();
		[DllImport(LIB, EntryPoint = "glutSolidDodecahedron")] static extern void SolidDodecahedron();
		[DllImport(LIB, EntryPoint = "glutWireDodecahedron")] static extern void WireDodecahedron();
		[DllImport(LIB, EntryPoint = "glutSolidIcosahedron")] static extern void SolidIcosahedron();
		[DllImport(LIB, EntryPoint = "glutWireIcosahedron")] static extern void WireIcosahedron();
		[DllImport(LIB, EntryPoint = "glutSolidTorus")] static extern void SolidTorus(double innerRadius, double outerRadius, int sides, int rings);
		[DllImport(LIB, EntryPoint = "glutWireTorus")] static extern void WireTorus(double innerRadius, double outerRadius, int sides, int rings);
		[DllImport(LIB, EntryPoint = "glutWireSphere")] static extern void WireSphere(double radius, int slices, int stacks);

		public static void glutSolidTeapot(double size) { SolidTeapot(size); }
		public static void glutWireTeapot(double size) { WireTeapot(size); }
		public static void glutSolidTetrahedron() { SolidTetrahedron(); }
		public static void glutWireTetrahedron() { WireTetrahedron(); }
		public static void glutSolidOctahedron() { SolidOctahedron(); }
		public static void glutWireOctahedron() { WireOctahedron(); }
		public static void glutSolidDodecahedron() { SolidDodecahedron(); }
		public static void glutWireDodecahedron() { WireDodecahedron(); }
		public static void glutSolidIcosahedron() { SolidIcosahedron(); }
		public static void glutWireIcosahedron() { WireIcosahedron(); }
		public static void glutSolidTorus(double innerRadius, double outerRadius, int sides, int rings) { SolidTorus(innerRadius, outerRadius, sides, rings); }
		public static void glutWireTorus(double innerRadius, double outerRadius, int sides, int rings) { WireTorus(innerRadius, outerRadius, sides, rings); }
		public static void glutWireSphere(double radius, int slices, int stacks) { WireSphere(radius, slices, stacks); }
	}
}
