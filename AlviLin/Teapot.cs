/*
 * Draws a GLUT teapot of the given size at the shape's position, rotated about X, then Y, then Z,
 * with its front-face material, either solid or as a wireframe. Each draw pushes and pops the
 * modelview matrix, so the caller's transform is unchanged.
 */
using CsGL.OpenGL;

namespace AlviLin
{
    public class Teapot : Shape3d
    {
        private float size;

        public Teapot(float s)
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
            // Face culling is turned off only around the solid teapot; pushing every attribute bit
            // and popping right after brings culling back for whatever is drawn next.
            OpenGL.glPushAttrib(OpenGL.GL_ALL_ATTRIB_BITS);
            OpenGL.glDisable(OpenGL.GL_CULL_FACE);
            GLUT.glutSolidTeapot(size);
            OpenGL.glPopAttrib();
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
            // The wire teapot is drawn with culling left as the caller set it.
            GLUT.glutWireTeapot(size);
            OpenGL.glPopMatrix();
        }
    }
}
