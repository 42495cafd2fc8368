/*
 * Draws a GLUT dodecahedron, solid in draw and wireframe in drawWire, placed by Shape3d's position
 * and rotations and lit with its material.
 */
using CsGL.OpenGL;

namespace AlviLin
{
	/// <summary>
	/// Description résumée de Dodecahedron.
	/// </summary>
	public class Dodecahedron : Shape3d
	{
		/// <summary>
		/// Uniform scale factor applied to GLUT's fixed-size model; 1 keeps GLUT's own size.
		/// </summary>
		float size;

		public Dodecahedron(float s){
			size = s;		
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
			
			// Scaling comes after the rotations, so it acts in the shape's own frame and leaves
			// Position in world units; the pop at the end removes all three transforms.
			OpenGL.glScalef(size,size,size);

			GLUT.glutSolidDodecahedron();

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
			
			OpenGL.glScalef(size,size,size);

			GLUT.glutWireDodecahedron();

			OpenGL.glPopMatrix();
		}
	}
}
