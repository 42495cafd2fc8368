/*
 * Draws a flat ring or ring sector through one GLU quadric, created in either constructor and
 * freed by the finalizer. The six-argument constructor sets partial, which makes draw and drawWire
 * call gluPartialDisk with the two angles instead of gluDisk; both methods first apply Shape3d's
 * position, rotations and material.
 */
using CsGL.OpenGL;

namespace AlviLin
{
	/// <summary>
	/// Description résumée de Disk.
	/// </summary>
	public class Disk : Shape3d
	{

		GLUquadric ptr;

		/// <summary>
		/// Whatever their names, these go to GLU as the inner and outer radius of a ring in the
		/// local z=0 plane; an inner radius of 0 gives a full disk.
		/// </summary>
		double radiusBase;
		double radiusTop;

		int slices;
		/// <summary>
		/// Passed to GLU as the number of concentric rings between the two radii.
		/// </summary>
		int stacks;

		bool partial;
		
		/// <summary>
		/// Start angle and sweep in degrees, used only when partial is true; e.g. 0 and 90 draw a
		/// quarter of the ring.
		/// </summary>
		double angle1;
		double angle2;

		public Disk(double rB, double rT, int sl, int st){
			radiusBase = rB;
			radiusTop = rT;
			slices = sl;
			stacks = st;
			
			partial = false;
			angle1 = 0;
			angle2 = 0;

			ptr = GLU.gluNewQuadric();
			GLU.gluQuadricTexture(ptr, 1);
			GLU.gluQuadricNormals(ptr, GLU.GLU_SMOOTH);
		}

		public Disk(double rB, double rT, int sl, int st, double a1, double a2){
			radiusBase = rB;
			radiusTop = rT;
			slices = sl;
			stacks = st;

			partial = true;
			angle1 = a1;
			angle2 = a2;

			ptr = GLU.gluNewQuadric();
			GLU.gluQuadricTexture(ptr, 1);
			GLU.gluQuadricNormals(ptr, GLU.GLU_SMOOTH);
		}

		// La quadrique native est liberee avec la forme.
		~Disk(){
			GLU.gluDeleteQuadric(ptr);
		}

		public override void draw(){

			OpenGL.glPushMatrix();
			
			OpenGL.glTranslatef(Position.X,Position.Y,Position.Z);
			OpenGL.glRotatef(AngleX,1.0f,0.0f,0.0f);
			OpenGL.glRotatef(AngleY,0.0f,1.0f,0.0f);
			OpenGL.glRotatef(AngleZ,0.0f,0.0f,1.0f);
			
			//brick color
			OpenGL.glMateriali(GL.GL_FRONT, GL.GL_SHININESS, Shine);
			GL.glMaterialfv(GL.GL_FRONT, GL.GL_AMBIENT, Ambient.getValue());
			GL.glMaterialfv(GL.GL_FRONT, GL.GL_DIFFUSE, Diffuse.getValue());
			GL.glMaterialfv(GL.GL_FRONT, GL.GL_SPECULAR, Specular.getValue());

			
			if (partial) GLU.gluPartialDisk(ptr ,radiusBase, radiusTop, slices, stacks, angle1 ,angle2);
			else GLU.gluDisk(ptr, radiusBase, radiusTop, slices, stacks);

			OpenGL.glPopMatrix();
		}	

		public override void drawWire(){

			OpenGL.glPushMatrix();
			
			OpenGL.glTranslatef(Position.X,Position.Y,Position.Z);
			OpenGL.glRotatef(AngleX,1.0f,0.0f,0.0f);
			OpenGL.glRotatef(AngleY,0.0f,1.0f,0.0f);
			OpenGL.glRotatef(AngleZ,0.0f,0.0f,1.0f);
			
			//brick color
			OpenGL.glMateriali(GL.GL_FRONT, GL.GL_SHININESS, Shine);
			GL.glMaterialfv(GL.GL_FRONT, GL.GL_AMBIENT, Ambient.getValue());
			GL.glMaterialfv(GL.GL_FRONT, GL.GL_DIFFUSE, Diffuse.getValue());
			GL.glMaterialfv(GL.GL_FRONT, GL.GL_SPECULAR, Specular.getValue());

		

			// Same GLU call as draw in line style; the quadric's fill style is put back after.
			GLU.gluQuadricDrawStyle(ptr, GLU.GLU_LINE);
			if (partial) GLU.gluPartialDisk(ptr ,radiusBase, radiusTop, slices, stacks, angle1 ,angle2);
			else GLU.gluDisk(ptr, radiusBase, radiusTop, slices, stacks);
			GLU.gluQuadricDrawStyle(ptr, GLU.GLU_FILL);

			OpenGL.glPopMatrix();
		}	

	}
}
