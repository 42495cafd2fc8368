/*
 * Draws a GLUT tetrahedron at the shape's position and angles with its front-face material, solid
 * or as a wireframe, enlarged uniformly by the given size.
 */
using CsGL.OpenGL;

namespace AlviLin
{
    public class Tetrahedron : Shape3d
    {
        private float size;

        public Tetrahedron(float s)
        {
            this.size = s;
        }

        public override void draw()
        {
            OpenGL.glPushMatrix();
            OpenGL.glTranslatef(this.Position.X, this.Position.Y, this.Position.Z);
            OpenGL.glRotatef(this.AngleX, 1f, 0f, 0f);
            OpenGL.glRotatef(this.AngleY, 0f, 1f, 0f);
            OpenGL.glRotatef(this.AngleZ, 0f, 0f, 1f);
            OpenGL.glMateriali(GL.GL_FRONT, GL.GL_SHININESS, this.Shine);
            GL.glMaterialfv(GL.GL_FRONT, GL.GL_AMBIENT, Ambient.getValue());
            GL.glMaterialfv(GL.GL_FRONT, GL.GL_DIFFUSE, Diffuse.getValue());
            GL.glMaterialfv(GL.GL_FRONT, GL.GL_SPECULAR, Specular.getValue());
            // Scaling comes after translation and rotation, so it acts in the shape's own frame:
            // the tetrahedron grows around its own origin and Position is not multiplied by size.
            OpenGL.glScalef(this.size, this.size, this.size);
            GLUT.glutSolidTetrahedron();
            OpenGL.glPopMatrix();
        }
        public override void drawWire()
        {
            OpenGL.glPushMatrix();
            OpenGL.glTranslatef(this.Position.X, this.Position.Y, this.Position.Z);
            OpenGL.glRotatef(this.AngleX, 1f, 0f, 0f);
            OpenGL.glRotatef(this.AngleY, 0f, 1f, 0f);
            OpenGL.glRotatef(this.AngleZ, 0f, 0f, 1f);
            OpenGL.glMateriali(GL.GL_FRONT, GL.GL_SHININESS, this.Shine);
            GL.glMaterialfv(GL.GL_FRONT, GL.GL_AMBIENT, Ambient.getValue());
            GL.glMaterialfv(GL.GL_FRONT, GL.GL_DIFFUSE, Diffuse.getValue());
            GL.glMaterialfv(GL.GL_FRONT, GL.GL_SPECULAR, Specular.getValue());
            // The wire form uses the same order, so both forms match in size and placement.
            OpenGL.glScalef(size, size, size);
            GLUT.glutWireTetrahedron();
            OpenGL.glPopMatrix();
        }
    }
}
