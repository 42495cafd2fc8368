/*
 * Draws a GLUT icosahedron, solid in draw and wireframe in drawWire, using Shape3d's position,
 * rotations and material the same way as the other solids.
 */
using CsGL.OpenGL;

namespace AlviLin
{
	/// <summary>
	/// Description résumée de Icosahedron.
	/// </summary>
	
	public class Icosahedron : Shape3d
	{
		/// <summary>
		/// Uniform scale factor on GLUT's fixed-size model; a value of 2 doubles every edge.
		/// </summary>
		float size;

		public Icosahedron(float s){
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
			
			// Applied after the rotations, so the scale acts in the shape's own frame and Position
			// stays in world units; the pop below removes it with the other transforms.
			OpenGL.glScalef(size,size,size);

			GLUT.glutSolidIcosahedron();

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

			GLUT.glutWireIcosahedron();

			OpenGL.glPopMatrix();
		}



	}
}
