/*
 * Builds a box once, at construction, as a list of lit and textured triangles, and replays that
 * list with immediate-mode OpenGL on each draw. The constructor cuts each of the six faces into a
 * precision-by-precision grid, and createFace turns three corners into Vertice entries that share
 * one normal. draw and drawWire apply Shape3d's position, rotations and material, then emit the
 * same list.
 */
using System.Collections;
using CsGL.OpenGL;


namespace AlviLin
{
	/// <summary>
	/// Description résumée de Cube.
	/// </summary>
	public class Cube : Shape3d
	{
		/// <summary>
		/// Every three consecutive entries form one triangle; for precision n the constructor adds
		/// 36·n·n entries, e.g. 36 for n=1 and 144 for n=2.
		/// </summary>
		protected ArrayList vertices;

		private float width;
		private float height;
		private float depth;
		private int nb;

		/// <summary>
		/// Takes the edges from v1 to v2 and from v1 to v3, gets one normal from them with
		/// Vector3d.normal and stores it with all three corners, so shading is flat per triangle
		/// and swapping v2 and v3 feeds the edges the other way round.
		/// </summary>
		protected void createFace(Vector3d v1, Vector3d v2, Vector3d v3, Mapping m1,Mapping m2, Mapping m3){
			Vector3d d1; Vector3d d2;
			Vector3d normale;

			d1 = v1.vector(v2);
			d2 = v1.vector(v3);
			normale = d1.normal((d2));

			vertices.Add(new Vertice(v1,normale, m1));
			vertices.Add(new Vertice(v2,normale, m2));
			vertices.Add(new Vertice(v3,normale, m3));		
		}

		public override void draw(){
			// The push here and the pop at the end keep the translate and rotations from leaking
			// into shapes drawn later; the material settings are not undone by the pop.
			OpenGL.glPushMatrix();

			OpenGL.glTranslatef(Position.X,Position.Y,Position.Z);
			// With OpenGL's matrix order the vertices are turned about Z first, then Y, then X,
			// and only then moved to Position.
			OpenGL.glRotatef(AngleX,1.0f,0.0f,0.0f);
			OpenGL.glRotatef(AngleY,0.0f,1.0f,0.0f);
			OpenGL.glRotatef(AngleZ,0.0f,0.0f,1.0f);
			
					//brick color
			OpenGL.glMateriali(GL.GL_FRONT, GL.GL_SHININESS, Shine);
			GL.glMaterialfv(GL.GL_FRONT, GL.GL_AMBIENT, Ambient.getValue());
			GL.glMaterialfv(GL.GL_FRONT, GL.GL_DIFFUSE, Diffuse.getValue());
			GL.glMaterialfv(GL.GL_FRONT, GL.GL_SPECULAR, Specular.getValue());
						

			OpenGL.glBegin(GL.GL_TRIANGLES);
			
			// Normal and texture coordinate are set before each vertex because OpenGL attaches the
			// current values to the vertex call that follows.
			foreach (Vertice v in vertices) {
				GL.glNormal3fv(v.normale.getValue());
				GL.glTexCoord2fv(v.mapping.getValue());
				GL.glVertex3fv(v.vertex.getValue());
			}
			
			OpenGL.glEnd();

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
			
			// Same triangles as draw, each drawn as its three edges; the fill mode is put back after.
			OpenGL.glPolygonMode(GL.GL_FRONT_AND_BACK, GL.GL_LINE);
			OpenGL.glBegin(GL.GL_TRIANGLES);
			
			foreach (Vertice v in vertices) {
				GL.glNormal3fv(v.normale.getValue());
				GL.glTexCoord2fv(v.mapping.getValue());
				GL.glVertex3fv(v.vertex.getValue());
			}
			
			OpenGL.glEnd();
			OpenGL.glPolygonMode(GL.GL_FRONT_AND_BACK, GL.GL_FILL);

			OpenGL.glPopMatrix();
		}

		/// <summary>
		/// w, h and d are half-sizes: the faces span -w..w, -h..h and -d..d, so Cube(1,1,1,n) is
		/// two units wide; precision is the grid count along each face edge.
		/// </summary>
		public Cube(float w, float h, float d, int precision)
		{
			vertices = new ArrayList();
			width = w;
			height = h;
			depth = d;
			nb = precision;

			Vector3d v1 = new Vector3d();
			Vector3d v2 = new Vector3d();
			Vector3d v3 = new Vector3d();
			Vector3d v4 = new Vector3d();
			Vector3d v5 = new Vector3d();
			Vector3d v6 = new Vector3d();

			Mapping m1 = new Mapping();
			Mapping m2 = new Mapping();
			Mapping m3 = new Mapping();

			// Values below 1 are raised to 1, which also keeps the step divisions below from
			// dividing by zero.
			if (nb < 1) nb = 1;
			
			// Grid step per face: for w=1 and nb=2, dx=1, giving x positions -1, 0 and 1.
			float dx = w*2.0f/nb;
			float dy = h*2.0f/nb;
			float dz = d*2.0f/nb;

			//Calcul de la face devant
			for (int i=0; i < nb; i++){
				for (int j=0; j < nb; j++){
					
					v1.setValue(-w+i*dx,-h+j*dy,depth);
					v2.setValue(-w+(i+1)*dx,-h+j*dy,depth);
					v3.setValue(-w+(i+1)*dx,-h+(j+1)*dy,depth);
					
					// Texture coordinates are the cell corners divided by nb, so each face maps
					// the whole 0..1 texture once; for nb=2, cell i=1 runs from 0.5 to 1.
					m1.setValue((float)i/nb,(float)j/nb);
					m2.setValue((float)(i+1)/nb,(float)j/nb);
					m3.setValue((float)(i+1)/nb,(float)(j+1)/nb);
					
					createFace(v1,v2,v3,m1,m2,m3);

					v1.setValue(-w+(i+1)*dx,-h+(j+1)*dy,depth);
					v2.setValue(-w+i*dx,-h+(j+1)*dy,depth);
					v3.setValue(-w+i*dx,-h+j*dy,depth);
					
					m1.setValue((float)(i+1)/nb,(float)(j+1)/nb);
					m2.setValue((float)i/nb,(float)(j+1)/nb);
					m3.setValue((float)i/nb,(float)j/nb);
					
					createFace(v1,v2,v3,m1,m2,m3);
					
					//Derriere
					v1.setValue(-w+i*dx,-h+j*dy,-depth);
					v2.setValue(-w+(i+1)*dx,-h+j*dy,-depth);
					v3.setValue(-w+(i+1)*dx,-h+(j+1)*dy,-depth);

					m1.setValue((float)i/nb,1.0f-(float)j/nb);
					m2.setValue((float)(i+1)/nb,1.0f-(float)j/nb);
					m3.setValue((float)(i+1)/nb,1.0f-(float)(j+1)/nb);

					createFace(v1,v3,v2,m1,m3,m2);
					
					v1.setValue(-w+(i+1)*dx,-h+(j+1)*dy,-depth);
					v2.setValue(-w+i*dx,-h+(j+1)*dy,-depth);
					v3.setValue(-w+i*dx,-h+j*dy,-depth);
					
					m1.setValue((float)(i+1)/nb,1.0f-(float)(j+1)/nb);
					m2.setValue((float)i/nb,1.0f-(float)(j+1)/nb);
					m3.setValue((float)i/nb,1.0f-(float)j/nb);
					
					createFace(v1,v3,v2,m1,m3,m2);

					//Droite
					v1.setValue(w,-h+j*dy,-depth+(i+1)*dz);
					v2.setValue(w,-h+j*dy,-depth+i*dz);
					v3.setValue(w,-h+(j+1)*dy,-depth+i*dz);

					m1.setValue((float)(i+1)/nb,1-(float)j/nb);
					m2.setValue((float)i/nb,1-(float)j/nb);
					m3.setValue((float)i/nb,1-(float)(j+1)/nb);
					
					createFace(v1,v2,v3,m1,m2,m3);
					
					v1.setValue(w,-h+(j+1)*dy,-depth+i*dz);
					v2.setValue(w,-h+(j+1)*dy,-depth+(i+1)*dz);
					v3.setValue(w,-h+j*dy,-depth+(i+1)*dz);
					
					m1.setValue((float)i/nb,1-(float)(j+1)/nb);
					m2.setValue((float)(i+1)/nb,1-(float)(j+1)/nb);
					m3.setValue((float)(i+1)/nb,1-(float)(j)/nb);

					createFace(v1,v2,v3,m1,m2,m3);

					//gauche
					v1.setValue(-w,-h+j*dy,-depth+(i+1)*dz);
					v2.setValue(-w,-h+j*dy,-depth+i*dz);
					v3.setValue(-w,-h+(j+1)*dy,-depth+i*dz);
					
					m1.setValue((float)(i+1)/nb,(float)j/nb);
					m2.setValue((float)i/nb,(float)j/nb);
					m3.setValue((float)i/nb,(float)(j+1)/nb);

					createFace(v1,v3,v2,m1,m3,m2);

					v1.setValue(-w,-h+(j+1)*dy,-depth+i*dz);
					v2.setValue(-w,-h+(j+1)*dy,-depth+(i+1)*dz);
					v3.setValue(-w,-h+j*dy,-depth+(i+1)*dz);
					
					m1.setValue((float)i/nb,(float)(j+1)/nb);
					m2.setValue((float)(i+1)/nb,(float)(j+1)/nb);
					m3.setValue((float)(i+1)/nb,(float)(j)/nb);

					createFace(v1,v3,v2,m1,m3,m2);

					//Face dessus
					v1.setValue(-w+(i)*dx,h,-depth+(j+1)*dz);
					v2.setValue(-w+(i+1)*dx,h,-depth+(j+1)*dz);
					v3.setValue(-w+(i+1)*dx,h,-depth+j*dz);

					m1.setValue((float)(i)/nb,1-(float)(j+1)/nb);
					m2.setValue((float)(i+1)/nb,1-(float)(j+1)/nb);
					m3.setValue((float)(i+1)/nb,1-(float)(j)/nb);
					
					createFace(v1,v2,v3,m1,m2,m3);

					v1.setValue(-w+(i)*dx,h,-depth+(j+1)*dz);
					v2.setValue(-w+(i+1)*dx,h,-depth+j*dz);
					v3.setValue(-w+(i)*dx,h,-depth+j*dz);
										
					m1.setValue((float)(i)/nb,1-(float)(j+1)/nb);
					m2.setValue((float)(i+1)/nb,1-(float)(j)/nb);
					m3.setValue((float)(i)/nb,1-(float)(j)/nb);

					createFace(v1,v2,v3,m1,m2,m3);

					//Face dessous
					v1.setValue(-w+(i)*dx,-h,-depth+(j+1)*dz);
					v2.setValue(-w+(i+1)*dx,-h,-depth+(j+1)*dz);
					v3.setValue(-w+(i+1)*dx,-h,-depth+j*dz);
					
					m1.setValue((float)(i)/nb,(float)(j+1)/nb);
					m2.setValue((float)(i+1)/nb,(float)(j+1)/nb);
					m3.setValue((float)(i+1)/nb,(float)(j)/nb);

					createFace(v1,v3,v2,m1,m3,m2);

					v1.setValue(-w+(i)*dx,-h,-depth+(j+1)*dz);
					v2.setValue(-w+(i+1)*dx,-h,-depth+j*dz);
					v3.setValue(-w+(i)*dx,-h,-depth+j*dz);

					m1.setValue((float)(i)/nb,(float)(j+1)/nb);
					m2.setValue((float)(i+1)/nb,(float)(j)/nb);
					m3.setValue((float)(i)/nb,(float)(j)/nb);

					createFace(v1,v3,v2,m1,m3,m2);
				}
			}



		}

	}

}
