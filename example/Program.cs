using System;
using System.IO;
using System.Windows.Forms;
using CsGL.OpenGL;

namespace AlviLin.Example
{
    // Le moteur en marche : une salle, un perso anime, le logo et ses flammes.
    public class Demo : AlvaZo
    {
        CQuake3BSP map = new CQuake3BSP();
        Perso perso = new Perso();
        Camera camera = new Camera();
        Logo logo = new Logo();
        const float speed = 4.8f;   // unites par image ; la sonde (2.1 fois) passe la marche de 8
        const float turn = 0.05f;   // radians par image

        protected override void InitGLContext()
        {
            base.InitGLContext();
            // le brouillard de la vue est fait pour des formes de quelques unites ; la camera est a 100
            OpenGL.glFogf(OpenGL.GL_FOG_DENSITY, 0.002f);

            map.LoadBSP(Path.Combine(Application.StartupPath, "salle.bsp"));
            InitMd2(ref perso.g_3DModel, Path.Combine(Application.StartupPath, "perso.md2"), "skin.bmp");
            perso.texture_MD2 = LoadTexture("skin.bmp");
            perso.setValue(new Vector3d(0, 1, 0), 0, 0);   // sur le sol de la salle (y = 0), les rayons de run au-dessus
            camera.setValue(perso.position, 0, perso.angleY);

            logo.setValue(new Vector3d(-100, 60, 150), 0, 0);
            logo.logo = LoadTexture("logo.bmp");
            logo.allu = LoadTexture("allu.bmp");
            logo.part = LoadTexture("part.bmp");
            blur = LoadTexture("blur.bmp");
        }

        public override void glDraw()
        {
            OpenGL.glClear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);
            OpenGL.glLoadIdentity();
            camera.look();

            if (celSMap)
                DrawCelShading(ref map);
            else
                Draw(ref map, ref camera.position);
            Draw(ref perso);
            logo.draw(camera.angleY);

            // le flou de mouvement pose l'image precedente sur celle-ci, le flou radial des copies agrandies de celle-ci
            if (motionBlur)
                RenderMotionBlur(ref blur);
            if (motionBlur || radialBlur)
            {
                blur.Bind();
                OpenGL.glCopyTexImage2D(OpenGL.GL_TEXTURE_2D, 0, radialType, 0, 0, Width, Height, 0);
            }
            if (radialBlur)
                RenderRadialBlur(ref blur, rOpacity, rLenght);

            FPSCount++;
            DemoCount++;
        }

        // Une touche de bascule compte une fois par appui.
        bool Pressed(Keys k)
        {
            bool down = keys[(int)k];
            keys[(int)k] = false;
            return down;
        }

        public override void ProcessKeys()
        {
            bool moving = keys[(int)Keys.Up] || keys[(int)Keys.Down];
            if (keys[(int)Keys.Up])
                run(ref map, ref perso, speed);
            if (keys[(int)Keys.Down])
                run(ref map, ref perso, -speed);
            if (keys[(int)Keys.Left])
            {
                perso.turn(turn);
                camera.turn(turn);
            }
            if (keys[(int)Keys.Right])
            {
                perso.turn(-turn);
                camera.turn(-turn);
            }

            // en marche la deuxieme animation, sinon la premiere ; une nouvelle repart a son debut
            int anim = moving ? 1 : 0;
            perso.g_3DModel.currentAnim = anim;
            if (anim != perso.oldAnim)
            {
                perso.g_3DModel.currentFrame = perso.g_3DModel.pAnimations[anim].startFrame;
                perso.oldAnim = anim;
            }

            if (Pressed(Keys.C))
                celSPerso = celSMap = !celSMap;
            if (Pressed(Keys.T))
                TexGPerso = TexGMap = !TexGMap;
            if (Pressed(Keys.S))
                spider = !spider;
            if (Pressed(Keys.M))
                motionBlur = !motionBlur;
            if (Pressed(Keys.R))
                radialBlur = !radialBlur;
        }

        [STAThread]
        static void Main()
        {
            Demo demo = new Demo { Dock = DockStyle.Fill };
            Form form = new Form { Text = "AlviLin", ClientSize = new System.Drawing.Size(demo.GetWidth(), demo.GetHeight()) };
            form.Controls.Add(demo);

            Timer frame = new Timer { Interval = 1 };
            frame.Tick += (s, e) =>
            {
                if (demo.AnimateNextFrame(60))
                {
                    demo.ProcessKeys();
                    demo.Invalidate();
                }
            };
            Timer second = new Timer { Interval = 1000 };
            second.Tick += (s, e) => form.Text = "AlviLin - " + demo.CalculateFPSCount(1000) + " FPS";
            frame.Start();
            second.Start();

            Application.Run(form);
        }
    }
}
