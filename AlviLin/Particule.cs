/*
 * A fading textured quad whose alpha is its remaining life. Each draw lowers life by speed, and
 * once life drops below 0 the particle respawns at the origin.
 */
namespace AlviLin;

using System;
using CsGL.OpenGL;


internal class Particule
{
    public Vector3d position;
    public double life;
    public double speed;
    System.Random rand;

    public Particule(Vector3d pos)
    {
        // The fixed seed 100 gives every new particle the same starting life, between 0 and 0.99,
        // and the same speed, between 0.05 and 0.1.
        rand = new System.Random(100);
        life = rand.Next(100) / 100.0;
        speed = 0.05f * rand.NextDouble() + 0.05f;
        position = pos;
    }

    /// <summary>
    /// Draws a 4 by 4 quad centred on the current matrix origin; position is not applied here. c
    /// seeds the respawned life.
    /// </summary>
    public void draw(int c)
    {
        GL.glColor4d(1, 1, 1, life);
        GL.glBegin(GL.GL_QUADS);
        GL.glTexCoord2f(0, 0);
        GL.glVertex3f(-2, -2, 0);
        GL.glTexCoord2f(1, 0);
        GL.glVertex3f(-2, 2, 0);

        GL.glTexCoord2f(1, 1);
        GL.glVertex3f(2, 2, 0);
        GL.glTexCoord2f(0, 1);
        GL.glVertex3f(2, -2, 0);

        GL.glEnd();
        life -= speed;
        if (life < 0)
        {

            rand = new System.Random(c);
            position = new Vector3d();
            life = rand.Next(100) / 100.0;
            speed = 0.005;
        }
    }

}
