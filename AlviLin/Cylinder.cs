/*
 * Draws a lit, textured tapered cylinder through one GLU quadric that the constructor creates and
 * the finalizer frees. draw and drawWire both place it by Shape3d's position and rotations and
 * apply its material first; drawWire switches the quadric to lines for one call.
 */
using CsGL.OpenGL;


namespace AlviLin
{
	/// <summary>
	/// Description résumée de Cylinder.
	/// </summary>

	public class Cylinder : Shape3d
	{

		/// <summary>
		/// Native quadric handle set to generate texture coordinates and smooth normals; it lives
		/// as long as this object.
		/// </summary>
		GLUquadric ptr;

		float radiusBase;
		float radiusTop;
		float height;

		int slices;
		int stacks;

		public Cylinder(float rB, float rT, float h, int sl, int st){
			radiusBase = rB;
			radiusTop = rT;
			height = h;
			slices = sl;
			stacks = st;
			ptr = GLU.gluNewQuadric();
			GLU.gluQuadricTexture(ptr, 1);
			GLU.gluQuadricNormals(ptr, GLU.GLU_SMOOTH);
		}

		// La quadrique native est liberee avec la forme.
		~Cylinder(){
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
			

			// GLU builds the tube along local +z from 0 to height, radiusBase at z=0 and radiusTop
			// at z=height; slices split it around the axis, stacks along it, and there are no end
			// caps.
			GLU.gluCylinder(ptr, radiusBase, radiusTop, height, slices, stacks);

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
						
			// The quadric is shared with draw, so its fill style is put back after the lines.
			GLU.gluQuadricDrawStyle(ptr, GLU.GLU_LINE);
			GLU.gluCylinder(ptr, radiusBase, radiusTop, height, slices, stacks);
			GLU.gluQuadricDrawStyle(ptr, GLU.GLU_FILL);

			OpenGL.glPopMatrix();
		}
	}
}
