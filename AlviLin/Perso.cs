/*
 * Player state: position, heading angleY in radians, and the MD2 model and texture drawn by
 * AlvaZo.Draw. run steps along the heading in XZ, and goUp raises Y.
 */
namespace AlviLin;

using System;
using CsGL.OpenGL;

public class Perso
{
    public Vector3d position;
    public float angleX;
    public float angleY;

    public t3DModel g_3DModel = new t3DModel();
    public OpenGLTexture2D texture_MD2;

    public int oldAnim;


    //deplacements
    public Perso()
    {
        angleX = angleY = 0.0f;
    }

    public void setValue(Vector3d pos, float xx, float yy)
    {
        position = pos;
        angleY = yy;
        angleX = xx;
    }

    public void run(float a)
    {
        position.X += a * (float)System.Math.Sin(angleY);
        position.Z += a * (float)System.Math.Cos(angleY);


    }

    public void turn(float a)
    {
        angleY += a;
    }

    /// <summary>
    /// Only raises Y; collision checks are done by AlvaZo before this is called.
    /// </summary>
    public void goUp(float a)
    {
        position.Y += a;
    }



}
