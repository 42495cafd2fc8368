// Remplacant de la bibliotheque CsGL : les fonctions glu* que le projet appelle
// sont passees a libGLU.so.1 de Mesa.
using System;
using System.Runtime.InteropServices;

namespace CsGL.OpenGL
{
	// Quadrique GLU : garde le pointeur que rend gluNewQuadric.
	public class GLUquadric
	{
		internal IntPtr handle;

		internal GLUquadric(IntPtr h)
		{
			handle = h;
		}
	}

	public class GLU
	{
		const string LIB = "libGLU.so.1";

		public const uint GLU_SMOOTH = 100000;
		public const uint GLU_LINE = 100011;
		public const uint GLU_FILL = 100012;

		[DllImport(LIB, EntryPoint = "gluNewQuadric")] static extern IntPtr NewQuadric();
		[DllImport(LIB, EntryPoint = "gluDeleteQuadric")] static extern void DeleteQuadric(IntPtr q);
		[DllImport(LIB, EntryPoint = "gluQuadricTexture")] static extern void QuadricTexture(IntPtr q, byte texture);
		[DllImport(LIB, EntryPoint = "gluQuadricNormals")] static extern void QuadricNormals(IntPtr q, uint normal);
		[DllImport(LIB, EntryPoint = "gluQuadricDrawStyle")] static extern void QuadricDrawStyle(IntPtr q, uint draw);
		[DllImport(LIB, EntryPoint = "gluCylinder")] static extern void Cylinder(IntPtr q, double bas, double top, double height, int slices, int stacks);
		[DllImport(LIB, EntryPoint = "gluDisk")] static extern void Disk(IntPtr q, double inner, double outer, int slices, int loops);
		[DllImport(LIB, EntryPoint = "gluPartialDisk")] static extern void PartialDisk(IntPtr q, double inner, double outer, int slices, int loops, double start, double sweep);
		[DllImport(LIB, EntryPoint = "gluSphere")] static extern void Sphere(IntPtr q, double radius, int slices, int stacks);

		[DllImport(LIB)] public static extern void gluPerspective(double fovy, double aspect, double zNear, double zFar);
		[DllImport(LIB)] public static extern void gluLookAt(double eyeX, double eyeY, double eyeZ, double centerX, double centerY, double centerZ, double upX, double upY, double upZ);

		public static GLUquadric gluNewQuadric()
		{
			return new GLUquadric(NewQuadric());
		}

		public static void gluDeleteQuadric(GLUquadric q) { DeleteQuadric(q.handle); }
		public static void gluQuadricTexture(GLUquadric q, byte texture) { QuadricTexture(q.handle, texture); }
		public static void gluQuadricNormals(GLUquadric q, uint normal) { QuadricNormals(q.handle, normal); }
		public static void gluQuadricDrawStyle(GLUquadric q, uint draw) { QuadricDrawStyle(q.handle, draw); }
		public static void gluCylinder(GLUquadric q, double bas, double top, double height, int slices, int stacks) { Cylinder(q.handle, bas, top, height, slices, stacks); }
		public static void gluDisk(GLUquadric q, double inner, double outer, int slices, int loops) { Disk(q.handle, inner, outer, slices, loops); }
		public static void gluPartialDisk(GLUquadric q, double inner, double outer, int slices, int loops, double start, double sweep) { PartialDisk(q.handle, inner, outer, slices, loops, start, sweep); }
		public static void gluSphere(GLUquadric q, double radius, int slices, int stacks) { Sphere(q.handle, radius, slices, stacks); }
	}
}
