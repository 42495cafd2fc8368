/*
 * Draws a GLUT torus, solid in draw and wireframe in drawWire, after placing it by Shape3d's
 * position and rotations and applying its material.
 */
using CsGL.OpenGL;

namespace AlviLin
{
	/// <summary>
	/// Description résumée de Donut.
	/// </summary>
	public class Donut : Shape3d
	{
		/// <summary>
		/// Handed to GLUT in this order, which reads innerRadius as the tube's own radius and
		/// outerRadius as the distance from the centre to the middle of the tube, so iR=0.2 and
		/// oR=1 give a ring about 2.4 units across.
		/// </summary>
		double innerRadius;
		double outerRadius;

		/// <summary>
		/// nsides subdivides each cross-section of the tube, rings the way around the centre.
		/// </summary>
		int nsides;
		int rings;

		public Donut(double iR, double oR, int ns, int r)
		{
			innerRadius = iR;
			outerRadius = oR;
			nsides = ns;
			rings = r;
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
			
			GLUT.glutSolidTorus(innerRadius,outerRadius,nsides,rings);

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
			
			GLUT.glutWireTorus(innerRadius,outerRadius,nsides,rings);

			OpenGL.glPopMatrix();
		}
	}
}
