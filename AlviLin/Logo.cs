/*
 * Draws a composite 3D logo of a cylinder, two spheres and two rings, plus two flame particle
 * systems. Each draw call renders the shapes once lit with the logo texture, again with the allu
 * texture blended additively using generated texture coordinates, then the flames with the part
 * texture. The three textures must be assigned before the first draw.
 */
using System;
using CsGL.OpenGL;

namespace AlviLin
{
    public class Logo :Perso
    {
        /// <summary>
        /// Index 0 is the cylinder, 1 and 2 the spheres, 3 and 4 the rings; draw relies on this
        /// order to leave the spheres untextured in the first pass.
        /// </summary>
        private Shape3d[] shapes;
        public OpenGLTexture2D allu, logo, part;
        /// <summary>
        /// One particle system, drawn twice per frame at +8 and -8 on X.
        /// </summary>
        Systeme flammes;


        public Logo():base()
        {
            flammes = new Systeme();
            shapes = new Shape3d[5];
            shapes[0] = new Cylinder(2.0f, 2.0f, 10.0f, 16,16);
            shapes[1] = new Sphere(2.5f, 16, 16);
            shapes[2] = new Sphere(2.5f, 16, 16);
            shapes[3] = new Donut(3.0, 6.0, 8, 8);
            shapes[4] = new Donut(3.0, 6.0, 8, 8);
            shapes[1].Position = new Vector3d(5.0f, 0.0f, 0.0f);
            shapes[2].Position = new Vector3d(-5.0f, 0.0f, 0.0f);
            shapes[3].Position = new Vector3d(10.0f, 0.0f, 0.0f);
            shapes[4].Position = new Vector3d(-10.0f, 0.0f, 0.0f);
            shapes[0].AngleY = -90f;
            shapes[0].AngleX = -90f;
            shapes[0].Position = new Vector3d(5.0f, 0, 0);
            shapes[3].AngleY = -90.0f;
            shapes[4].AngleY = -90.0f;
        }

        public void draw(float yy)
        {
            OpenGL.glPushMatrix();
            // Saving enable bits lets glPopAttrib undo the lighting, blending, texgen, culling and
            // texture changes below; the depth mask is outside this group, so it is restored by
            // hand.
            OpenGL.glPushAttrib(OpenGL.GL_ENABLE_BIT);
            OpenGL.glCullFace(OpenGL.GL_BACK);
            OpenGL.glEnable(OpenGL.GL_LIGHTING);
            logo.Bind();
            OpenGL.glPushMatrix();
            OpenGL.glTranslatef(position.X, position.Y, position.Z);
            // angleY is in radians and glRotatef takes degrees, so pi/2 becomes 90.
            OpenGL.glRotatef(180.0f*angleY/((float)Math.PI), 0.0f, 1.0f, 0.0f);
            shapes[0].draw();
            OpenGL.glDisable(OpenGL.GL_TEXTURE_2D);
            shapes[1].draw();
            shapes[2].draw();
            OpenGL.glEnable(OpenGL.GL_TEXTURE_2D);
            shapes[3].draw();
            shapes[4].draw();
            OpenGL.glPopMatrix();
            OpenGL.glEnable(OpenGL.GL_BLEND);
            OpenGL.glEnable(OpenGL.GL_TEXTURE_GEN_S);
            OpenGL.glEnable(OpenGL.GL_TEXTURE_GEN_T);
            OpenGL.glBlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE);
            allu.Bind();
            OpenGL.glPushMatrix();
            OpenGL.glTranslatef(position.X, position.Y, position.Z);
            OpenGL.glRotatef(180.0f * angleY / ((float)Math.PI), 0.0f, 1.0f, 0.0f);
            shapes[0].draw();
            shapes[1].draw();
            shapes[2].draw();
            shapes[3].draw();
            shapes[4].draw();
            OpenGL.glPopMatrix();
            // Not pushed, so this transform serves both flame draws and is undone only by the
            // outer glPopMatrix.
            OpenGL.glTranslatef(position.X, position.Y, position.Z);
            OpenGL.glRotatef(180.0f * angleY / ((float)Math.PI), 0.0f, 1.0f, 0.0f);
            OpenGL.glDisable(OpenGL.GL_TEXTURE_GEN_S);
            OpenGL.glDisable(OpenGL.GL_TEXTURE_GEN_T);
            OpenGL.glDisable(OpenGL.GL_LIGHTING);
            OpenGL.glDisable(OpenGL.GL_CULL_FACE);
            OpenGL.glDepthMask((byte)OpenGL.GL_FALSE);
            part.Bind();
            OpenGL.glPushMatrix();
            OpenGL.glTranslatef(8.0f, 0.0f, 0.0f);
            flammes.draw(yy - angleY);
            OpenGL.glPopMatrix();
            // After a half turn about Y, the next +8 translation lands at -8 in the object frame,
            // mirroring the first flame.
            OpenGL.glRotatef(180.0f, 0, 1.0f, 0.0f);
            OpenGL.glTranslatef(8.0f, 0.0f, 0.0f);
            flammes.draw(yy - angleY);
            
            OpenGL.glDepthMask((byte)OpenGL.GL_TRUE);
            OpenGL.glPopAttrib();
            // The rings turn one degree per call in opposite directions, so spin speed follows the
            // frame rate.
            shapes[3].AngleZ -= 1.0f;
            shapes[4].AngleZ += 1.0f;

            OpenGL.glPopMatrix();
        }
    }
}
