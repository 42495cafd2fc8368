/*
 * Shows the engine's views in a real window and checks both what they draw, read back from the GL
 * buffer, and their timing and key state. ShapesView draws whatever shape a test sets, optionally
 * runs motion or radial blur over it, and stores the centre pixel and the whole frame at the end
 * of each glDraw; a test sets fields, calls Refresh, then reads those arrays. Test parallelization
 * is turned off for the assembly, so these windows and GL calls run one test at a time.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using AlviLin;
using CsGL.OpenGL;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlviLin.Tests
{
    // Une vue qui dessine les formes et lit le pixel central avant l'echange des tampons.
    public class ShapesView : AlviLinView
    {
        /// <summary>
        /// Imported straight from libGL.so.1 and called on the current context; with GL_RGBA and
        /// GL_UNSIGNED_BYTE each pixel fills four bytes.
        /// </summary>
        [DllImport("libGL.so.1")] static extern void glReadPixels(int x, int y, int w, int h, uint format, uint type, byte[] data);

        // Le pixel central du tampon de dessin.
        public static byte[] Centre(Control c)
        {
            byte[] pixel = new byte[4];
            // GL counts rows from the bottom, so for a 200 by 150 view this reads pixel (100, 75).
            glReadPixels(c.Width / 2, c.Height / 2, 1, 1, OpenGL.GL_RGBA, OpenGL.GL_UNSIGNED_BYTE, pixel);
            return pixel;
        }

        // Le tampon de dessin entier, quatre octets par pixel.
        public static byte[] Frame(Control c)
        {
            // Rows come bottom first; a 200 by 150 view needs 120000 bytes.
            byte[] pixels = new byte[c.Width * c.Height * 4];
            glReadPixels(0, 0, c.Width, c.Height, OpenGL.GL_RGBA, OpenGL.GL_UNSIGNED_BYTE, pixels);
            return pixels;
        }

        public bool initialised;
        public Shape3d shape;
        public OpenGLTexture2D blur;
        public bool radial, wire;
        public byte[] centre, frame;

        public ShapesView() : base("Georgia", 12) { }

        protected override void InitGLContext()
        {
            base.InitGLContext();
            // Set only after the base setup, so a test can tell that showing the window created
            // the context.
            initialised = true;
        }

        public override void glDraw()
        {
            OpenGL.glClear(OpenGL.GL_COLOR_BUFFER_BIT | OpenGL.GL_DEPTH_BUFFER_BIT);
            OpenGL.glLoadIdentity();
            OpenGL.glBindTexture(OpenGL.GL_TEXTURE_2D, 0);
            // The eye is 8 units out on Z looking at the origin with Y up, so a shape at the
            // origin covers the centre pixel.
            GLU.gluLookAt(0, 0, 8, 0, 0, 0, 0, 1, 0);
            if (wire) shape?.drawWire(); else shape?.draw();
            if (blur != null)
            {
                // comme l'exemple : l'image precedente est posee sur celle-ci, puis l'image est copiee dans la
                // texture et ses copies agrandies posees sur elle, quelles que soient la derniere matiere et
                // la derniere normale
                OpenGL.glNormal3fv(new float[] { 0, 0, -1 });
                OpenGL.glMaterialfv(OpenGL.GL_FRONT, OpenGL.GL_AMBIENT, new float[] { 0, 0, 0, 1 });
                if (!radial) RenderMotionBlur(ref blur);
                blur.Bind();
                OpenGL.glCopyTexImage2D(OpenGL.GL_TEXTURE_2D, 0, OpenGL.GL_RGBA, 0, 0, Width, Height, 0);
                if (radial) RenderRadialBlur(ref blur, 10, 0.02f);
            }
            // Read last, so both arrays include the blur passes.
            centre = Centre(this);
            frame = Frame(this);
        }

        public void Press(Keys k, bool down)
        {
            // Calls the protected handlers directly, so key state can be tested without showing
            // the view.
            if (down) OnKeyDown(new KeyEventArgs(k)); else OnKeyUp(new KeyEventArgs(k));
        }

        // Montre la vue dans une fenetre, dessine une fois et rend la fenetre.
        public static Form Shown(Control view)
        {
            Form form = new Form { ClientSize = new System.Drawing.Size(200, 150) };
            view.Dock = DockStyle.Fill;
            form.Controls.Add(view);
            form.Show();
            // Lets the new window handle its pending messages first; Refresh then paints
            // synchronously, so glDraw has run and filled centre and frame before this returns.
            Application.DoEvents();
            view.Refresh();
            return form;
        }
    }

    public class ViewTests
    {
        // Le nombre de pixels qui ne sont pas du fond gris.
        static int Drawn(byte[] frame)
        {
            // The clear grey 0.2 gives 51 in each channel; only pixels that differ in R, G or B
            // are counted.
            int n = 0;
            for (int i = 0; i < frame.Length; i += 4)
                if (frame[i] != 51 || frame[i + 1] != 51 || frame[i + 2] != 51) n++;
            return n;
        }

        [Fact]
        public void ShownViewGetsItsContextAndDrawsTheShapesLitAndFogged()
        {
            ShapesView view = new ShapesView();
            using (Form form = ShapesView.Shown(view))
            {
                Assert.True(view.initialised);
                // fond gris 0.2 sans forme
                Assert.InRange(view.centre[0], 50, 52);
                foreach (Shape3d s in new Shape3d[] { new Cube(1, 1, 1, 2), new Sphere(1, 16, 16), new Teapot(1),
                    new Tetrahedron(1), new Octahedron(1), new Dodecahedron(0.5f), new Icosahedron(1),
                    new Donut(0.3, 1, 8, 16) { AngleX = 90 }, new Cylinder(1, 1, 2, 8, 2) { AngleX = 90, Position = new Vector3d(0, 1, 0) }, new Disk(0, 1, 8, 2) })
                {
                    view.shape = s;
                    view.Refresh();
                    // Only red or green is checked against the grey 51.
                    Assert.True(view.centre[0] != 51 || view.centre[1] != 51, s.GetType().Name);
                }

                // en fil de fer, le cylindre et le disque ne sont que des traits
                foreach (Shape3d s in new Shape3d[] { new Cylinder(1, 1, 2, 8, 2) { AngleX = 90, Position = new Vector3d(0, 1, 0) }, new Disk(0, 1, 8, 2) })
                {
                    view.shape = s;
                    view.Refresh();
                    // Solid and wire frames of the same shape are compared; wire must cover under
                    // half the pixels, and the flag is reset so the next shape draws solid.
                    int solid = Drawn(view.frame);
                    view.wire = true;
                    view.Refresh();
                    view.wire = false;
                    Assert.True(Drawn(view.frame) < solid / 2, s.GetType().Name + " " + solid + " " + Drawn(view.frame));
                }
            }
        }

        [Fact]
        public void MotionBlurKeepsAStillSceneAndTrailsTheLastFramesRadialBlurAddsTheCopiedFrame()
        {
            ShapesView view = new ShapesView { shape = new Cube(1, 1, 1, 1) };
            string picture = System.IO.Path.Combine(TestFiles.Folder(), "blur.bmp");
            TestFiles.Picture(picture, System.Drawing.Color.Black);
            using (Form form = ShapesView.Shown(view))
            {
                // The cube's centre red without any blur, the reference for the checks below.
                byte plain = view.centre[0];
                view.blur = new OpenGLTexture2D(picture);
                // chaque image garde 0.9 de la precedente : une scene fixe ne monte pas
                for (int i = 0; i < 80; i++)
                    view.Refresh();
                Assert.InRange(view.centre[0], plain - 6, plain + 6);
                // sans la forme, l'image est encore surtout la precedente
                view.shape = null;
                view.Refresh();
                // With the shape gone the centre may fall by at most a quarter of its excess over
                // the background: for plain 151 the range is 126 to 157.
                Assert.InRange(view.centre[0], plain - (plain - 51) / 4, plain + 6);
                view.shape = new Cube(1, 1, 1, 1);
                view.radial = true;
                view.Refresh();
                // Radial blur adds enlarged copies of the frame, so the centre must rise by more
                // than 20.
                Assert.True(view.centre[0] > plain + 20, "radial " + plain + " " + view.centre[0]);
            }
        }

        [Fact]
        public void KeysAreHeldBetweenKeyDownAndKeyUp()
        {
            ShapesView view = new ShapesView();
            view.Press(Keys.Up, true);
            Assert.True(view.keys[(int)Keys.Up]);
            view.Press(Keys.Up, false);
            Assert.False(view.keys[(int)Keys.Up]);
        }

        [Fact]
        public void FpsCountIsScaledToOneSecondAndRestarts()
        {
            ShapesView view = new ShapesView();
            view.FPSCount = 45;
            // 45 frames counted over 1500 ms scale to 45 * 1000 / 1500 = 30 per second, and the
            // counter restarts at zero.
            Assert.Equal(30, view.CalculateFPSCount(1500));
            Assert.Equal(0, view.FPSCount);
        }

        [Fact]
        public void AnimateNextFrameIsDueOncePerFramePeriod()
        {
            // l'horloge est menee par le champ de la vue : le dernier cadre dans l'avenir, puis une seconde avant
            ShapesView view = new ShapesView();
            // The frame clock is a private int field, so it is read and set through reflection.
            FieldInfo last = typeof(AlviLinView).GetField("ThelastTime", BindingFlags.NonPublic | BindingFlags.Instance);
            // A new view has a frame due at once.
            Assert.True(view.AnimateNextFrame(60));
            int now = (int)last.GetValue(view);
            // A last frame an hour ahead leaves nothing due; one second back is more than the 1000
            // / 60 ms period, so a frame is due.
            last.SetValue(view, now + 3600000);
            Assert.False(view.AnimateNextFrame(60));
            last.SetValue(view, now - 1000);
            Assert.True(view.AnimateNextFrame(60));
            // A due frame moves the clock to the value read or later.
            Assert.True((int)last.GetValue(view) - now >= 0);
        }

        [Fact]
        public void LoadTextureOfAMissingFileThrows()
        {
            ShapesView view = new ShapesView();
            // A missing image surfaces as FileNotFoundException from LoadTexture.
            Assert.Throws<System.IO.FileNotFoundException>(() => view.LoadTexture("absente.bmp"));
        }
    }
}
