/*
 * Holds 40 particles. Each draw places every particle by its X only, turns it by the heading,
 * draws it, then shifts it 0.05 along X.
 */
namespace AlviLin;


using CsGL.OpenGL;

// class definition

internal class Systeme
{
    private Particule[] part;

    private int count = 0;

    public Systeme()
    {
        part = new Particule[40];

        for (int i = 0; i < part.Length; i++)
        {
            part[i] = new Particule(new Vector3d());
        }
    }

    public void draw(float yy)
    {
        int i;
        for (i = 0; i < part.Length; i++)
        {
            GL.glPushMatrix();

            GL.glTranslatef(part[i].position.X, 0, 0);
            // yy is in radians and is turned into degrees for glRotatef.
            GL.glRotatef(yy * 180 / (float)System.Math.PI, 0, 1, 0);
            // count rises once per particle per call, so each respawn gets a different seed.
            part[i].draw(count++);

            GL.glPopMatrix();

            // Movement
            part[i].position.X += 0.05f;
        }
    }

}
