// Remplacant de la bibliotheque CsGL (liaison OpenGL pour Windows, introuvable ici) :
// les fonctions gl* que le projet appelle sont passees a libGL.so.1 de Mesa.
using System;
using System.Runtime.InteropServices;

namespace CsGL.OpenGL
{
	public class GL
	{
		const string LIB = "libGL.so.1";

		public const uint GL_FALSE = 0;
		public const uint GL_TRUE = 1;
		public const uint GL_ONE = 1;
		public const uint GL_LINES = 0x0001;
		public const uint GL_TRIANGLES = 0x0004;
		public const uint GL_TRIANGLE_FAN = 0x0006;
		public const uint GL_QUADS = 0x0007;
		public const uint GL_DEPTH_BUFFER_BIT = 0x0100;
		public const uint GL_LESS = 0x0201;
		public const uint GL_LEQUAL = 0x0203;
		public const uint GL_SRC_ALPHA = 0x0302;
		public const uint GL_ONE_MINUS_SRC_ALPHA = 0x0303;
		public const uint GL_FRONT = 0x0404;
		public const uint GL_BACK = 0x0405;
		public const uint GL_FRONT_AND_BACK = 0x0408;
		public const uint GL_EXP2 = 0x0801;
		public const uint GL_CULL_FACE = 0x0B44;
		public const uint GL_LIGHTING = 0x0B50;
		public const uint GL_FOG = 0x0B60;
		public const uint GL_FOG_DENSITY = 0x0B62;
		public const uint GL_FOG_MODE = 0x0B65;
		public const uint GL_FOG_COLOR = 0x0B66;
		public const uint GL_DEPTH_TEST = 0x0B71;
		public const uint GL_BLEND = 0x0BE2;
		public const uint GL_PERSPECTIVE_CORRECTION_HINT = 0x0C50;
		public const uint GL_FOG_HINT = 0x0C54;
		public const uint GL_TEXTURE_GEN_S = 0x0C60;
		public const uint GL_TEXTURE_GEN_T = 0x0C61;
		public const uint GL_TEXTURE_2D = 0x0DE1;
		public const uint GL_NICEST = 0x1102;
		public const uint GL_AMBIENT = 0x1200;
		public const uint GL_DIFFUSE = 0x1201;
		public const uint GL_SPECULAR = 0x1202;
		public const uint GL_UNSIGNED_BYTE = 0x1401;
		public const uint GL_SHININESS = 0x1601;
		public const uint GL_MODELVIEW = 0x1700;
		public const uint GL_PROJECTION = 0x1701;
		public const uint GL_RGBA = 0x1908;
		public const uint GL_LINE = 0x1B01;
		public const uint GL_FILL = 0x1B02;
		public const uint GL_SMOOTH = 0x1D01;
		public const uint GL_LINEAR = 0x2601;
		public const uint GL_TEXTURE_MAG_FILTER = 0x2800;
		public const uint GL_TEXTURE_MIN_FILTER = 0x2801;
		public const uint GL_ENABLE_BIT = 0x00002000;
		public const uint GL_COLOR_BUFFER_BIT = 0x00004000;
		public const uint GL_LIGHT0 = 0x4000;
		public const uint GL_BGRA = 0x80E1;
		public const uint GL_ALL_ATTRIB_BITS = 0x000FFFFF;

		[DllImport(LIB)] public static extern void glBegin(uint mode);
		[DllImport(LIB)] public static extern void glEnd();
		[DllImport(LIB)] public static extern void glBlendFunc(uint sfactor, uint dfactor);
		[DllImport(LIB)] public static extern void glClear(uint mask);
		[DllImport(LIB)] public static extern void glClearColor(float red, float green, float blue, float alpha);
		[DllImport(LIB)] public static extern void glClearDepth(double depth);
		[DllImport(LIB)] public static extern void glColor3f(float red, float green, float blue);
		[DllImport(LIB)] public static extern void glColor4d(double red, double green, double blue, double alpha);
		[DllImport(LIB)] public static extern void glColor4f(float red, float green, float blue, float alpha);
		[DllImport(LIB)] public static extern void glCullFace(uint mode);
		[DllImport(LIB)] public static extern void glDepthFunc(uint func);
		[DllImport(LIB)] public static extern void glDepthMask(byte flag);
		[DllImport(LIB)] public static extern void glDisable(uint cap);
		[DllImport(LIB)] public static extern void glEnable(uint cap);
		[DllImport(LIB)] public static extern void glFogf(uint pname, float param);
		[DllImport(LIB)] public static extern void glFogi(uint pname, int param);
		[DllImport(LIB)] public static extern void glFogfv(uint pname, float[] parameters);
		[DllImport(LIB)] public static extern void glHint(uint target, uint mode);
		[DllImport(LIB)] public static extern void glLineWidth(float width);
		[DllImport(LIB)] public static extern void glLoadIdentity();
		[DllImport(LIB)] public static extern void glMaterialfv(uint face, uint pname, float[] parameters);
		[DllImport(LIB)] public static extern void glMateriali(uint face, uint pname, int param);
		[DllImport(LIB)] public static extern void glMatrixMode(uint mode);
		[DllImport(LIB)] public static extern void glNormal3fv(float[] v);
		[DllImport(LIB)] public static extern void glOrtho(double left, double right, double bottom, double top, double zNear, double zFar);
		[DllImport(LIB)] public static extern void glPolygonMode(uint face, uint mode);
		[DllImport(LIB)] public static extern void glPopAttrib();
		[DllImport(LIB)] public static extern void glPopMatrix();
		[DllImport(LIB)] public static extern void glPushAttrib(uint mask);
		[DllImport(LIB)] public static extern void glPushMatrix();
		[DllImport(LIB)] public static extern void glRotatef(float angle, float x, float y, float z);
		[DllImport(LIB)] public static extern void glScalef(float x, float y, float z);
		[DllImport(LIB)] public static extern void glShadeModel(uint mode);
		[DllImport(LIB)] public static extern void glTexCoord2d(double s, double t);
		[DllImport(LIB)] public static extern void glTexCoord2f(float s, float t);
		[DllImport(LIB)] public static extern void glTexCoord2fv(float[] v);
		[DllImport(LIB)] public static extern void glTranslatef(float x, float y, float z);
		[DllImport(LIB)] public static extern void glVertex2f(float x, float y);
		[DllImport(LIB)] public static extern void glVertex3f(float x, float y, float z);
		[DllImport(LIB)] public static extern void glVertex3fv(float[] v);
		[DllImport(LIB)] public static extern void glViewport(int x, int y, int width, int height);
		[DllImport(LIB)] public static extern void glBindTexture(uint target, uint texture);
		[DllImport(LIB)] public static extern void glGenTextures(int n, uint[] textures);
		[DllImport(LIB)] public static extern void glTexParameteri(uint target, uint pname, int param);
		[DllImport(LIB)] public static extern void glTexImage2D(uint target, int level, int internalformat, int width, int height, int border, uint format, uint type, IntPtr pixels);
		[DllImport(LIB)] public static extern void glCopyTexImage2D(uint target, int level, uint internalformat, int x, int y, int width, int height, int border);
	}

	// Meme table que GL : le projet ecrit indifferemment OpenGL.glX et GL.glX.
	public class OpenGL : GL
	{
	}
}
