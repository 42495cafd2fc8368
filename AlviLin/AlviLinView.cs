using System;
using CsGL.OpenGL;
using System.Windows.Forms;
using System.Drawing;

namespace AlviLin
{
    /// <summary>
    /// OpenGL control with fixed scene setup, keyboard state, frame timing and full-screen blur
    /// overlays.
    /// </summary>
    public class AlviLinView : OpenGLControl
    {
        protected GDITextureFont font2D;//affiche du texte avec la fonte choisie

        public int FPSCount = 0; //compteur des FPS
        public int ElapsedTime = 0; // temps ecouler
        public long DemoStart = 0; // temps depart

        /// <summary>
        /// Indexed by KeyValue and true while the key is held.
        /// </summary>
        public bool[] keys = new bool[255]; //touche clavier (max 255 pour l'ASCII)

        // Temps du dernier cadre en millisecondes du compteur, une seconde avant la creation pour
        // que le premier cadre soit du.
        private int ThelastTime = Environment.TickCount - 1000;

        public AlviLinView(string font, int size)
        {
            KeyDown += new KeyEventHandler(glView_OnKeyDown);
            KeyUp += new KeyEventHandler(glView_OnKeyUp);

            DemoStart = Environment.TickCount; //timer demarrer

            System.Drawing.Font police = new System.Drawing.Font(font, size);
            this.font2D = new GDITextureFont(police);
        }

        protected override void InitGLContext()
        {
            OpenGL.glClearColor(0.2f, 0.2f, 0.2f, 0.50f);           // Grey Background
            OpenGL.glShadeModel(OpenGL.GL_SMOOTH);            // Enables Smooth Color Shading

            OpenGL.glClearDepth(1.0);                               // Depth Buffer Setup
            OpenGL.glDepthFunc(OpenGL.GL_LEQUAL);          // The Type Of Depth Test To Do
            OpenGL.glHint(OpenGL.GL_PERSPECTIVE_CORRECTION_HINT, OpenGL.GL_NICEST); // Realy Nice perspective calculations

            OpenGL.glEnable(OpenGL.GL_DEPTH_TEST);
            OpenGL.glEnable(OpenGL.GL_TEXTURE_2D);
            OpenGL.glEnable(OpenGL.GL_LIGHT0);
            OpenGL.glEnable(OpenGL.GL_LIGHTING);
            OpenGL.glCullFace(OpenGL.GL_BACK);
            OpenGL.glEnable(OpenGL.GL_CULL_FACE);
            OpenGL.glFogi(OpenGL.GL_FOG_MODE, (int)OpenGL.GL_EXP2);               // Fog Mode
            OpenGL.glHint(OpenGL.GL_FOG_HINT, OpenGL.GL_NICEST);     // Fog Hint Value
            // The fog colour equals the clear colour, so distant objects fade into the background.
            // EXP2 at density 0.06 keeps e^-(0.06·z)² of the colour, about 70% at depth 10.
            Color FogColor = new Color(0.2f, 0.2f, 0.2f, 1.0f);
            OpenGL.glFogfv(OpenGL.GL_FOG_COLOR, FogColor.getValue());          // Set Fog Color
            OpenGL.glFogf(OpenGL.GL_FOG_DENSITY, 0.06f);              // How Dense Will The Fog Be
            OpenGL.glEnable(OpenGL.GL_FOG);                          // Enables GL_FOG
            
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            Size size = this.Size;
            double AspectRatio = (double) size.Width / size.Height;

            // Setup the viewport
            OpenGL.glMatrixMode(OpenGL.GL_PROJECTION);
            OpenGL.glLoadIdentity();

            // Near plane 1 and far plane 100000; the modelview is reset after every resize.
            GLU.gluPerspective(45.0, AspectRatio, 1.0, 100000.0);

            OpenGL.glMatrixMode(OpenGL.GL_MODELVIEW);
            OpenGL.glLoadIdentity();
        }

        public OpenGLTexture2D LoadTexture(string strFileName)
        {// simple texture loader
            string path=System.Windows.Forms.Application.StartupPath;
            if(System.IO.File.Exists(path+"\\"+strFileName))
            {
                return new OpenGLTexture2D(path+"\\"+strFileName);
            }
            // Tries the startup folder, then its parent and grandparent, matching a bin\Debug or
            // bin\Release run.
            path=path.Substring(0,path.LastIndexOf(System.IO.Path.DirectorySeparatorChar));//on sort du dossier debug ou release
            if(System.IO.File.Exists(path+"\\"+strFileName))
            {
                return new OpenGLTexture2D(path+"\\"+strFileName);
            }
            path=path.Substring(0,path.LastIndexOf(System.IO.Path.DirectorySeparatorChar));//on sort du dossier bin
            if(System.IO.File.Exists(path+"\\"+strFileName))
            {
                return new OpenGLTexture2D(path+"\\"+strFileName);
            }
            throw new System.IO.FileNotFoundException(strFileName+" Could not be found,\r\nCheck if this texture exists in the main, debug or release folder",strFileName);
        }

        public int CalculateFPSCount(int interval)
        {
            // The 1000.0 factor treats interval as milliseconds, so 45 frames over 1500 ms gives
            // 30. The counter then restarts at zero.
            FPSCount = (int)Math.Round(FPSCount * 1000.0 / interval);
            int fps = FPSCount;
            FPSCount = 0;
            return fps;
        }

        public virtual void ProcessKeys()
        {

        }

        protected virtual void glView_OnKeyDown(object Sender, KeyEventArgs kea)
        {
            keys[kea.KeyValue] = true;
            if (kea.KeyCode == Keys.Escape)
            {
                Application.Exit();
            }
            
        }

        protected void glView_OnKeyUp(object Sender, KeyEventArgs kea)
        {
            keys[kea.KeyValue] = false;
        }

        /// <summary>
        /// Pops the projection matrix pushed by OrthoMode, so each OrthoMode needs exactly one
        /// matching call.
        /// </summary>
        public void PerspectiveMode()
        {
            OpenGL.glMatrixMode(OpenGL.GL_PROJECTION);
            OpenGL.glPopMatrix();
            OpenGL.glMatrixMode(OpenGL.GL_MODELVIEW);
        }
        
        public void OrthoMode(int left, int top, int right, int bottom)
        {
            // Pushes the projection matrix and loads an identity modelview, so the caller's
            // modelview is lost. With top 0 and bottom Height, y grows downward in pixels.
            OpenGL.glMatrixMode(OpenGL.GL_PROJECTION);
            OpenGL.glPushMatrix();
            OpenGL.glLoadIdentity();
            OpenGL.glOrtho(left, right, bottom, top, 0.0, 1.0);
            OpenGL.glMatrixMode(OpenGL.GL_MODELVIEW);
            OpenGL.glLoadIdentity();
        }

        //on rend le nombre de frame selon le temps pour fluidifier le rendu
        public bool AnimateNextFrame(int desiredFrameRate)
        {
            int CurrentTime = Environment.TickCount;
            
            // The millisecond difference is taken in int, so it stays exact and stays right when
            // the counter wraps to negative.
            float ElapsedTime = unchecked(CurrentTime - ThelastTime) * 0.001f; 
            
            // ElapsedTime is in seconds; at 60 fps a frame is due once more than about 0.0167 s
            // have passed since the last true.
            if(ElapsedTime > 1.0f / desiredFrameRate) 
            {
                ThelastTime = CurrentTime;
                return true;
            }
            return false;
        }

        public void RenderMotionBlur(ref OpenGLTexture2D tID)
        {
            // The previous frame is laid at alpha 0.9 over the new one, which keeps 0.1 of it.
            // GL_ENABLE_BIT restores enable flags only, so the blend function stays set after
            // return.
            OpenGL.glPushAttrib(OpenGL.GL_ENABLE_BIT);
            OpenGL.glPushMatrix();
            OpenGL.glDisable(OpenGL.GL_DEPTH_TEST);
            OpenGL.glDisable(OpenGL.GL_LIGHTING);
            OpenGL.glBlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE_MINUS_SRC_ALPHA);
            OpenGL.glEnable(OpenGL.GL_BLEND);

            tID.Bind();

            OpenGL.glColor4f(1.0f, 1.0f, 1.0f, 0.9f);
            OrthoMode(0, 0, this.Width, this.Height);
            OpenGL.glBegin(OpenGL.GL_QUADS);
                // With y downward, t=1 at the top edge keeps the texture upright.
                OpenGL.glTexCoord2f(0, 1);		OpenGL.glVertex2f(0,0);
                OpenGL.glTexCoord2f(0, 0);		OpenGL.glVertex2f(0,this.Height);
                OpenGL.glTexCoord2f(1, 0);		OpenGL.glVertex2f(this.Width, this.Height);
                OpenGL.glTexCoord2f(1, 1);		OpenGL.glVertex2f(this.Width,0);
            OpenGL.glEnd();
            PerspectiveMode();
	        OpenGL.glPopAttrib();
            OpenGL.glPopMatrix();
        }

      
        public void RenderRadialBlur(ref OpenGLTexture2D tID,int times, float inc)
        {
            float Spost = 0.0f;
            float Alphainc = 0.9f / times;
            float Alpha = 0.2f;

            OpenGL.glPushAttrib(OpenGL.GL_ENABLE_BIT);
            OpenGL.glEnable(OpenGL.GL_TEXTURE_2D);
            OpenGL.glDisable(OpenGL.GL_DEPTH_TEST);
            OpenGL.glDisable(OpenGL.GL_LIGHTING);
            OpenGL.glBlendFunc(OpenGL.GL_SRC_ALPHA, OpenGL.GL_ONE);
            OpenGL.glEnable(OpenGL.GL_BLEND);

            tID.Bind();
            OrthoMode(0, 0, this.Width, this.Height);

            // Alpha starts at 0.2 and falls by 0.2/times per pass, so times 4 gives 0.2, 0.15,
            // 0.1, 0.05.
            Alphainc = Alpha / times;

            OpenGL.glBegin(OpenGL.GL_QUADS);
            for (int num = 0; num < times; num++)
            {
                OpenGL.glColor4f(1.0f, 1.0f, 1.0f, Alpha);
                // Each pass shrinks the texture window by inc on every side, zooming towards the
                // centre. inc·times must stay under 0.5 or the window flips.
                OpenGL.glTexCoord2f(0 + Spost, 1 - Spost);		OpenGL.glVertex2f(0, 0);
                OpenGL.glTexCoord2f(0 + Spost, 0 + Spost);		OpenGL.glVertex2f(0, this.Height);
                OpenGL.glTexCoord2f(1 - Spost, 0 + Spost);		OpenGL.glVertex2f(this.Width, this.Height);
                OpenGL.glTexCoord2f(1 - Spost, 1 - Spost);		OpenGL.glVertex2f(this.Width, 0);

                Spost += inc;
                Alpha = Alpha - Alphainc;
            }

            OpenGL.glEnd();

            PerspectiveMode();
            OpenGL.glPopAttrib();
        }

    }
}
