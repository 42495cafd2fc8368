/*
 * Third-person camera that keeps a position and a heading. run moves along the heading in the XZ
 * plane, and look sets a gluLookAt view from behind and above, turned by angleY plus offsetY.
 */
namespace AlviLin;

using System;

using CsGL.OpenGL;
public class Camera
{
    public Vector3d position;
    public float angleX;
    public float angleY;
    public float offsetY;

    //deplacements
    public Camera()
    {
        angleX = angleY = offsetY = 0.0f;
    }

    public void setValue(Vector3d pos, float xx, float yy)
    {
        position = pos;
        angleY = yy;
        angleX = xx;
    }

    /// <summary>
    /// offsetY only turns the view; movement follows angleY alone.
    /// </summary>
    public void run(float a)
    {
        position.X += a * (float)System.Math.Sin(angleY);
        position.Z += a * (float)System.Math.Cos(angleY);
    }

    public void turn(float a)
    {
        angleY += a;
    }

    public void look()
    {
        // Eye sits 100 units behind and 45 up, target 10 ahead and 40 up. At the origin with
        // heading 0, the eye is (0, 45, -100) and the target is (0, 40, 10).
        GLU.gluLookAt(position.X - 100 * System.Math.Sin(angleY + offsetY),
            position.Y + 45,
            position.Z - 100 * System.Math.Cos(angleY + offsetY),
            position.X + 10 * System.Math.Sin(angleY + offsetY),
            position.Y + 40,
            position.Z + 10 * System.Math.Cos(angleY + offsetY),
            0.0f, 1.0f, 0.0f);
        //IL FAUT QU'IL Y AIT UNE DIFFERENCE
        // IL FAUT PAS QUE ( POSITION=POINT REGARDE ) !!!
    }

}
