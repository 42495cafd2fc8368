/*
 * Moves a player character through a Quake 3 BSP map and draws the map and the character's
 * animated MD2 model with OpenGL, either textured or in a two-pass outlined cel-shaded style. run
 * casts a short ray along the player's heading against every map face. When nothing blocks it, the
 * player steps forward; otherwise goUp or goUp2 probes vertically and may lift the player. The
 * animation methods blend each vertex between the current and next keyframe using
 * ReturnCurrentTime, which also moves the model to the next frame. The flags set in the
 * constructor choose cel shading, texture generation and climbing behaviour for the Draw methods.
 */
namespace AlviLin;

using System;
using CsGL.OpenGL;

//Class moteur 3D.
public class AlvaZo: AlviLinView
{
    /// <summary>
    /// Window size and colour depth, 800 by 600 at 32 bits by default, returned by the three
    /// getters below.
    /// </summary>
    public int width;
    public int height;
    public int bits;

    // Constructeur.
    public AlvaZo() : base("Georgia", 24)
    {
        DemoCount = 0;
        motionBlur = false;
        radialBlur = false;
        radialType = GL.GL_RGBA;
        rOpacity = 10;
        rLenght = 0.02f;
        celSMap = false;
        celSPerso = false;
        TexGMap = false;
        TexGPerso = false;
        spider = false;
        elapsedTime = 0;
        lastTime = 0;
        width = 800;
        height = 600;
        bits = 32;
    }

    public int GetWidth()
	    {
        return width;
    }

	public int GetHeight()
	{
        return height;
    }

	public int GetBits()
	{
        return bits;
    }

	public int DemoCount;

	public OpenGLTexture2D blur;

	public bool motionBlur;

	public bool radialBlur;

	public uint radialType;

	public int rOpacity;

	public float rLenght;

	public bool celSMap;

	public bool celSPerso;

	public bool TexGMap;

	public bool TexGPerso;

	/// <summary>
	/// Builds a segment from the player's position kSpeed units ahead along angleY in the XZ plane.
	/// It tests that segment against every map face with three or more vertices. A face counts as a
	/// hit only when the plane test succeeds and the computed point lies inside the face's polygon.
	/// </summary>
	public void run(ref CQuake3BSP map, ref Perso p, float kSpeed)
	{
        Vector3d startPos;
            Vector3d[] rayFollow = new Vector3d[2];

            startPos = new Vector3d(p.position);
            rayFollow[0] = startPos;
            // Heading uses sin for X and cos for Z, the same as Perso.run. With kSpeed 2 and
            // angleY 0 the end is (X, Y, Z + 2); with angleY pi/2 it is (X + 2, Y, Z). A negative
            // kSpeed casts the ray backwards.
            rayFollow[1] = new Vector3d(p.position.X + kSpeed * (float)System.Math.Sin(p.angleY), p.position.Y,
                              p.position.Z + kSpeed * (float)System.Math.Cos(p.angleY));


            Vector3d[] pPoly;
            Vector3d pInter = new Vector3d();
            float pDist = 0;
            int i = map.m_numOfFaces;
            bool test = false;

            // Faces are scanned from last to first with no early exit, so one hit anywhere leaves
            // test true for the rest of the loop.
            while (i-- > 0)
                if (map.m_pFaces[i].numOfVerts > 2) // ce qu'on peut vrmnt prendre en compte
                {
                    pPoly = new Vector3d[map.m_pFaces[i].numOfVerts];
                    for (int j = 0; j < map.m_pFaces[i].numOfVerts; j++) // on remplit le poly
                        pPoly[j] = map.m_pVerts[map.m_pFaces[i].startVertIndex + j].vPosition;

                    if (startPos.intersectedPlane(pPoly, rayFollow, ref pInter, ref pDist))
                    { // on trouve le point d'intersection
                        pInter = startPos.intersectionPoint(pInter, rayFollow, pDist);
                        // on regarde si le pt d'inter est dans le poly
                        if (startPos.insidePolygon(pInter, pPoly, map.m_pFaces[i].numOfVerts))
                        {
                            test = true;
                        }
                    }

                }
            // The player only moves forward when no face was hit; a blocked call never moves the
            // player horizontally.
            if (!test)
            {
                p.run(kSpeed);
            }

            else
            {
                // spider picks goUp, which climbs when nothing is above, over goUp2, which climbs
                // only when a face is below.
                if (spider)
                {
                    // Abs keeps the vertical probe length positive even when moving backwards.
                    // kSpeed -2 gives 4.2.
                    this.goUp(ref map, ref p, System.Math.Abs(kSpeed * 2.1f));
                }
                else
                {
                    this.goUp2(ref map, ref p, System.Math.Abs(kSpeed * 2.1f));
                }
            }

        }

	/// <summary>
	/// Casts a segment straight down from the player, kSpeed units long, through the same face test
	/// as run. It lifts the player by kSpeed only when a face is hit, meaning there is floor within
	/// reach below.
	/// </summary>
	public void goUp2(ref CQuake3BSP map, ref Perso p, float kSpeed)
	{
        Vector3d startPos;
            Vector3d[] rayFollow = new Vector3d[2];

            startPos = new Vector3d(p.position.X, p.position.Y, p.position.Z);
            rayFollow[0] = startPos;
            rayFollow[1] = new Vector3d(p.position.X, p.position.Y - kSpeed,
                              p.position.Z);


            Vector3d[] pPoly;
            Vector3d pInter = new Vector3d();
            float pDist = 0;
            int i = map.m_numOfFaces;
            bool test = false;

            while (i-- > 0)
                if (map.m_pFaces[i].numOfVerts > 2) // ce qu'on peut vrmnt prendre en compte
                {
                    pPoly = new Vector3d[map.m_pFaces[i].numOfVerts];
                    for (int j = 0; j < map.m_pFaces[i].numOfVerts; j++) // on remplit le poly
                        pPoly[j] = map.m_pVerts[map.m_pFaces[i].startVertIndex + j].vPosition;

                    if (startPos.intersectedPlane(pPoly, rayFollow, ref pInter, ref pDist))
                    { // on trouve le point d'intersection
                        pInter = startPos.intersectionPoint(pInter, rayFollow, pDist);
                        // on regarde si le pt d'inter est dans le poly
                        if (startPos.insidePolygon(pInter, pPoly, map.m_pFaces[i].numOfVerts))
                        {
                            test = true;
                        }
                    }

                }
            if (test)
            {
                p.goUp(kSpeed); // ca nous sauve d'une mort certaine
            }

        }

	/// <summary>
	/// Casts a segment straight up from the player, kSpeed units long, through the same face test
	/// as run. It lifts the player by kSpeed only when no face is hit, so a ceiling within kSpeed
	/// stops the climb.
	/// </summary>
	public void goUp(ref CQuake3BSP map, ref Perso p, float kSpeed)
	{
        Vector3d startPos;
            Vector3d[] rayFollow = new Vector3d[2];

            startPos = new Vector3d(p.position.X, p.position.Y, p.position.Z);
            rayFollow[0] = startPos;
            rayFollow[1] = new Vector3d(p.position.X, p.position.Y + kSpeed,
                              p.position.Z);


            Vector3d[] pPoly;
            Vector3d pInter = new Vector3d();
            float pDist = 0;
            int i = map.m_numOfFaces;
            bool test = false;

            while (i-- > 0)
                if (map.m_pFaces[i].numOfVerts > 2) // ce qu'on peut vrmnt prendre en compte
                {
                    pPoly = new Vector3d[map.m_pFaces[i].numOfVerts];
                    for (int j = 0; j < map.m_pFaces[i].numOfVerts; j++) // on remplit le poly
                        pPoly[j] = map.m_pVerts[map.m_pFaces[i].startVertIndex + j].vPosition;

                    if (startPos.intersectedPlane(pPoly, rayFollow, ref pInter, ref pDist))
                    { // on trouve le point d'intersection
                        pInter = startPos.intersectionPoint(pInter, rayFollow, pDist);
                        // on regarde si le pt d'inter est dans le poly
                        if (startPos.insidePolygon(pInter, pPoly, map.m_pFaces[i].numOfVerts))
                        {
                            test = true;
                        }
                    }

                }
            if (!test)
            {
                p.goUp(kSpeed); // ca nous sauve d'une mort certaine
            }

        }

	/// <summary>
	/// Empty override of the base view's draw hook; drawing goes through the Draw methods instead.
	/// </summary>
	public override void glDraw(){}



	/// <summary>
	/// Draws one interpolated frame of the model as immediate-mode textured triangles and returns
	/// 1. It returns 0 without drawing when the model has no frames.
	/// </summary>
	public int AnimateMD2Model(ref t3DModel pModel, ref OpenGLTexture2D texture_MD2)
	{
        if (pModel.pObject.Count <= 0)
            return 0;

        tAnimationInfo pAnim = pModel.pAnimations[pModel.currentAnim];

        int nextFrame;

        // The next frame is only advanced when DemoCount is a multiple of 3. With DemoCount left
        // at its constructor value of 0, it advances on every call.
        if (DemoCount % 3 == 0)
            nextFrame = (pModel.currentFrame + 1) % pAnim.endFrame;
        else
            nextFrame = pModel.currentFrame;


        // Wraps to the animation's start. With startFrame 40, endFrame 46 and currentFrame 45, (45
        // + 1) % 46 is 0, so nextFrame becomes 40.
        if (nextFrame == 0)
            nextFrame = pAnim.startFrame;

        t3DObject pFrame = pModel.pObject[pModel.currentFrame];
        t3DObject pNextFrame = pModel.pObject[nextFrame];
        // Face indices and texture coordinates always come from frame 0; only vertex positions are
        // read from the two keyframes. Every frame must therefore index its pVerts the same way.
        t3DObject pHeadFrame = pModel.pObject[0];

        // This may already set currentFrame to nextFrame, but pFrame and pNextFrame were fetched
        // before. With t clamped to 1, the triangles drawn then sit exactly on the next frame.
        float t = ReturnCurrentTime(ref pModel, nextFrame);

        texture_MD2.Bind();
        GL.glBegin(GL.GL_TRIANGLES);

        for (int j = 0; j < pFrame.numOfFaces; j++)
        {
            for (int whichVertex = 0; whichVertex < 3; whichVertex++)
            {
                int vertIndex = pHeadFrame.pFaces[j].vertIndex[whichVertex];
                int coordIndex = pHeadFrame.pFaces[j].coordIndex[whichVertex];

                GL.glTexCoord2f(pHeadFrame.pTexVerts[coordIndex].X, pHeadFrame.pTexVerts[coordIndex].Y);

                Vector3d vPoint1 = pFrame.pVerts[vertIndex];

                Vector3d v1 = pNextFrame.pVerts[vertIndex];



                // Linear blend per coordinate. With t 0.25 and X going from 0 to 8, the vertex is
                // drawn at X 2.
                GL.glVertex3f(vPoint1.X + t * (v1.X - vPoint1.X),
                    vPoint1.Y + t * (v1.Y - vPoint1.Y),
                    vPoint1.Z + t * (v1.Z - vPoint1.Z));

            }
        }

        GL.glEnd();
        return 1;

    }

	/// <summary>
	/// Same frame choice and blending as AnimateMD2Model, drawn in two passes: a white filled pass,
	/// then a black 2-pixel wireframe pass over the same triangles. Returns 0 without drawing when
	/// the model has no frames.
	/// </summary>
	public int AnimateMD2ModelCelShading(ref t3DModel pModel, ref OpenGLTexture2D texture_MD2)
	{

        if (pModel.pObject.Count <= 0)
            return 0;

        tAnimationInfo pAnim = pModel.pAnimations[pModel.currentAnim];

        int nextFrame;
       
        if (DemoCount % 3 == 0)
            nextFrame = (pModel.currentFrame + 1) % pAnim.endFrame;
        else
            nextFrame = pModel.currentFrame;

        if (nextFrame == 0)
            nextFrame = pAnim.startFrame;

        t3DObject pFrame = pModel.pObject[pModel.currentFrame];
        t3DObject pNextFrame = pModel.pObject[nextFrame];
        t3DObject pHeadFrame = pModel.pObject[0];
        float t = ReturnCurrentTime(ref pModel, nextFrame);


        // Saves every attribute so the lighting, depth, cull, polygon mode, line width and colour
        // changes below do not leak into later drawing.
        GL.glPushAttrib(GL.GL_ALL_ATTRIB_BITS);
        GL.glDisable(GL.GL_LIGHTING);
        GL.glDepthFunc(GL.GL_LESS);

        GL.glDisable(GL.GL_BLEND);
        GL.glEnable(GL.GL_CULL_FACE);
        // With front faces culled and back faces filled, only back-facing triangles are drawn in
        // this pass.
        GL.glCullFace(GL.GL_FRONT);
        GL.glPolygonMode(GL.GL_BACK, GL.GL_FILL);
        GL.glColor3f(1, 1, 1);
        texture_MD2.Bind();


        GL.glBegin(GL.GL_TRIANGLES);
        for (int j = 0; j < pFrame.numOfFaces; j++)
        {
            for (int whichVertex = 0; whichVertex < 3; whichVertex++)
            {
                int vertIndex = pHeadFrame.pFaces[j].vertIndex[whichVertex];
                // Seeding with the face index makes all three vertices of a face, and the same
                // face on every frame, get one identical coordinate between 0.2 and 0.4. Each face
                // therefore samples a single spot of the texture.
                System.Random r = new System.Random(j);

                GL.glTexCoord2d(0.2 + 0.2 * r.NextDouble(), 0.2 + 0.2 * r.NextDouble());

                Vector3d vPoint1 = pFrame.pVerts[vertIndex];


                Vector3d v1 = pNextFrame.pVerts[vertIndex];


                GL.glVertex3f(vPoint1.X + t * (v1.X - vPoint1.X),
                    vPoint1.Y + t * (v1.Y - vPoint1.Y),
                    vPoint1.Z + t * (v1.Z - vPoint1.Z));

            }
        }

        GL.glEnd();
        // Second pass draws the same back faces as lines, and with colour set to black they form
        // the outline.
        GL.glPolygonMode(GL.GL_BACK, GL.GL_LINE);

        GL.glLineWidth(2.0f);

        GL.glCullFace(GL.GL_FRONT);

        // LEQUAL lets lines at exactly the depth written by the filled pass still pass the depth
        // test.
        GL.glDepthFunc(GL.GL_LEQUAL);
        GL.glColor3f(0, 0, 0);
        GL.glBegin(GL.GL_TRIANGLES);
        for (int j = 0; j < pFrame.numOfFaces; j++)
        {
            for (int whichVertex = 0; whichVertex < 3; whichVertex++)
            {
                int vertIndex = pHeadFrame.pFaces[j].vertIndex[whichVertex];


                Vector3d vPoint1 = pFrame.pVerts[vertIndex];

                
                Vector3d v1 = pNextFrame.pVerts[vertIndex];


                GL.glVertex3f(vPoint1.X + t * (v1.X - vPoint1.X),
                    vPoint1.Y + t * (v1.Y - vPoint1.Y),
                    vPoint1.Z + t * (v1.Z - vPoint1.Z));

            }
        }

        GL.glEnd();
        GL.glPopAttrib();
        return 1;

    }

	/// <summary>
	/// Returns the blend factor between current and next frame at a fixed 5 frames per second, so
	/// each step spans 200 ms. Once 200 ms or more have passed since lastTime, it sets currentFrame
	/// to nextFrame and restarts the period. At 250 ms the raw value 1.25 is clamped to 1 and the
	/// frame is committed. On the first call lastTime is 0, so the elapsed time is large and the
	/// frame advances at once.
	/// </summary>
	public float ReturnCurrentTime(ref t3DModel pModel, int nextFrame)
	{
        long Fps = 5;
        long time = DateTime.UtcNow.Ticks / TimeSpan.TicksPerMillisecond;
        elapsedTime = time - lastTime;
        long interpolation = 1000 / Fps;
        // Fraction of the 200 ms period gone, clamped to 1 below: 100 ms gives 0.5.
        float t = (float)elapsedTime / interpolation;
        if (elapsedTime >= (1.0f / Fps) * 1000)
        {
            pModel.currentFrame = nextFrame;
            lastTime = time;
        }

        if (t > 1)
            t = 1;
        return t;
    }

	/// <summary>
	/// Loads the MD2 file and texture name through MD2_loader into the given model, then numbers
	/// each material's texture id by its index 0, 1, 2 and so on.
	/// </summary>
	public void InitMd2(ref t3DModel g_3DModel, string fichier, string texture)
	{
        MD2_loader modeles = new MD2_loader();

        modeles.ImportMD2(ref g_3DModel, ref fichier, ref texture);



        for (int i = 0; i < g_3DModel.numOfMaterials; i++)
        {
            g_3DModel.pMaterials[i].texureId = i;
        }
    }

	/// <summary>
	/// Draws the player's model at its position. The culling and texture-generation enables changed
	/// here are restored by the attribute pop at the end.
	/// </summary>
	public void Draw(ref Perso p)
	{


        GL.glPushAttrib(GL.GL_ENABLE_BIT);
        GL.glEnable(GL.GL_CULL_FACE);
        GL.glCullFace(GL.GL_FRONT);

        if(this.TexGPerso)
        {
            GL.glEnable(GL.GL_TEXTURE_GEN_S);
            GL.glEnable(GL.GL_TEXTURE_GEN_T);

        }
        GL.glPushMatrix();
        // Lifts the model 23 units above the stored position.
        GL.glTranslatef(p.position.X, p.position.Y + 23.0f, p.position.Z);
        // Converts the heading from radians to degrees and turns it a further -90 degrees. angleY
        // pi/2 gives a rotation of 0.
        GL.glRotatef(p.angleY * 180 / (float)Math.PI - 90, 0, 1, 0);
        if (celSPerso)
            AnimateMD2ModelCelShading(ref p.g_3DModel, ref p.texture_MD2);
        else
            AnimateMD2Model(ref p.g_3DModel, ref p.texture_MD2);
        GL.glPopMatrix();

        GL.glPopAttrib();
    }

	/// <summary>
	/// Draws every face of type 1 as a triangle fan of its vertices, from the last face to the
	/// first. Faces of any other type are skipped.
	/// </summary>
	public void Draw(ref CQuake3BSP map, ref Vector3d vPos)
	{


        GL.glPushAttrib(GL.GL_ENABLE_BIT);
        GL.glEnable(GL.GL_CULL_FACE);
        GL.glCullFace(GL.GL_FRONT);

        if(this.TexGMap)
        {
            GL.glEnable(GL.GL_TEXTURE_GEN_S);
            GL.glEnable(GL.GL_TEXTURE_GEN_T);

        }

        int j = map.m_numOfFaces;
        while (j-- > 0)
        {
            if (map.m_pFaces[j].type == 1)
            {
                // A face whose texture slot is null is drawn with whatever texture was bound last.
                if (map.m_textures[map.m_pFaces[j].textureID] != null)
                {
                    map.m_textures[map.m_pFaces[j].textureID].Bind();
                }
                GL.glBegin(GL.GL_TRIANGLE_FAN);

                  // One normal per face, shared by all its vertices.
                  GL.glNormal3fv(map.m_pFaces[j].vNormal.getValue());
                for (int whichVertex = map.m_pFaces[j].startVertIndex;
                     whichVertex < map.m_pFaces[j].numOfVerts + map.m_pFaces[j].startVertIndex;
                     whichVertex++)
                {
                    GL.glTexCoord2fv(map.m_pVerts[whichVertex].vTextureCoord.getValue());
                    GL.glVertex3fv(map.m_pVerts[whichVertex].vPosition.getValue());
                }

                GL.glEnd();
            }
        }

        GL.glPopAttrib();
    }

	/// <summary>
	/// Same two-pass outline as the model version, over the type 1 faces that Draw draws.
	/// </summary>
	public void DrawCelShading(ref CQuake3BSP map)
	{
        int j = map.m_numOfFaces;
        GL.glPushAttrib(GL.GL_ALL_ATTRIB_BITS);
        GL.glDisable(GL.GL_LIGHTING);

        if(this.TexGMap)
        {
            GL.glEnable(GL.GL_TEXTURE_GEN_S);
            GL.glEnable(GL.GL_TEXTURE_GEN_T);

        }


        GL.glDepthFunc(GL.GL_LESS);

        GL.glDisable(GL.GL_BLEND);
        GL.glEnable(GL.GL_CULL_FACE);
        GL.glCullFace(GL.GL_FRONT);
        GL.glPolygonMode(GL.GL_BACK, GL.GL_FILL);
        GL.glColor3f(1, 1, 1);


        while (j-- > 0)
        {
            if (map.m_pFaces[j].type != 1)
                continue;
            if (map.m_textures[map.m_pFaces[j].textureID] != null)
            {
                map.m_textures[map.m_pFaces[j].textureID].Bind();
            }

            GL.glBegin(GL.GL_TRIANGLE_FAN);
            for (int whichVertex = map.m_pFaces[j].startVertIndex;
                whichVertex < map.m_pFaces[j].numOfVerts + map.m_pFaces[j].startVertIndex;
                whichVertex++)
            {
                // Every vertex gets coordinate (0, 0), so each face takes one texel of its bound
                // texture. When TexGMap is on, the generated coordinates are used instead.
                GL.glTexCoord2f(0.0f, 0.0f);
                GL.glVertex3fv(map.m_pVerts[whichVertex].vPosition.getValue());
            }


            GL.glEnd();
        }



        GL.glPolygonMode(GL.GL_BACK, GL.GL_LINE);

        GL.glLineWidth(2.0f);

        GL.glCullFace(GL.GL_FRONT);

        GL.glDepthFunc(GL.GL_LEQUAL);
        GL.glColor3f(0, 0, 0);
        j = map.m_numOfFaces;
        while (j-- > 0)
        {
            if (map.m_pFaces[j].type != 1)
                continue;
            GL.glBegin(GL.GL_TRIANGLE_FAN);
            for (int whichVertex = map.m_pFaces[j].startVertIndex;
                 whichVertex < map.m_pFaces[j].numOfVerts + map.m_pFaces[j].startVertIndex;
                 whichVertex++)
            {
                GL.glVertex3fv(map.m_pVerts[whichVertex].vPosition.getValue());
            }
            GL.glEnd();
        }

        GL.glPopAttrib();
    }

	/// <summary>
	/// Chooses goUp over goUp2 when run is blocked.
	/// </summary>
	public bool spider;
	/// <summary>
	/// One timer pair for the whole instance, shared by every model animated through
	/// ReturnCurrentTime.
	/// </summary>
	public long elapsedTime;
	public long lastTime;

	public bool Spider()
	{
        return spider;
    }

	/// <summary>
	/// Empty override; input is not handled here.
	/// </summary>
	public override void ProcessKeys(){}

} // end class
