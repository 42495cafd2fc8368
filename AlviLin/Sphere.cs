/*
 * Draws a smoothly shaded sphere at the shape's position and angles, either solid through a GLU
 * quadric made once in the constructor or as a wireframe through GLUT. Both draw methods
 * translate, then rotate about X, then Y, then Z, and load the front-face shininess, ambient,
 * diffuse and specular before drawing. All of this sits between a matrix push and pop, so the
 * caller's modelview matrix is left as it was.
 */
using CsGL.OpenGL;

namespace AlviLin
{
    public class Sphere : Shape3d
    {
        private GLUquadric ptr;
        private float radius;
        private int slices;
        private int stacks;

        public Sphere(float r, int sl, int st)
        {
            this.radius = r;
            this.slices = sl;
            this.stacks = st;
            // The quadric lives as long as the object and is reused by every solid draw; texture
            // coordinates are generated for it, so a bound texture wraps the sphere.
            this.ptr = GLU.gluNewQuadric();
            GLU.gluQuadricTexture(this.ptr, 1);
            GLU.gluQuadricNormals(this.ptr, GLU.GLU_SMOOTH);
            GLU.gluQuadricDrawStyle(this.ptr, GLU.GLU_FILL);
        }

        // La quadrique native est liberee avec la forme.
        ~Sphere()
        {
            GLU.gluDeleteQuadric(this.ptr);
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
            // slices sets the divisions around the axis and stacks the divisions along it.
            GLU.gluSphere(ptr, radius, slices, stacks);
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
            // The wire form does not go through the quadric, so the texture, normal and fill
            // settings made in the constructor do not apply here.
            GLUT.glutWireSphere(radius, slices, stacks);
            OpenGL.glPopMatrix();
        }
    }
}
