using System.IO;
using AlviLin;
using Xunit;

namespace AlviLin.Tests
{
    public class MapTests
    {
        static readonly float[] up = { 0, 0, 1 }, back = { 0, 1, 0 };

        // Un sol de -100 a 100 en x et y (fichier), un mur en y = -50 (Z = 50 en Y en haut) de x -100 a 200,
        // et un maillage loin de tout.
        static CQuake3BSP Room(out string dir)
        {
            dir = TestFiles.Folder();
            TestFiles.Picture(Path.Combine(dir, "sol.bmp"), System.Drawing.Color.Orange);
            string file = new TestFiles.Bsp().Texture("sol").Texture("absente")
                .Face(0, 1, up, new[] { -100f, -100, 0 }, new[] { -100f, 100, 0 }, new[] { 100f, 100, 0 }, new[] { 100f, -100, 0 })
                .Face(1, 1, back, new[] { 200f, -50, 100 }, new[] { -100f, -50, 100 }, new[] { -100f, -50, 0 }, new[] { 200f, -50, 0 })
                .Face(0, 3, up, new[] { 1000f, 0, 0 }, new[] { 1010f, 0, 0 }, new[] { 1000f, 10, 0 })
                .Save(Path.Combine(dir, "salle.bsp"));
            CQuake3BSP map = new CQuake3BSP();
            Assert.True(map.LoadBSP(file));
            return map;
        }

        static Perso At(float x, float y, float z, float angleY)
        {
            Perso p = new Perso();
            p.setValue(new Vector3d(x, y, z), 0, angleY);
            return p;
        }

        [Fact]
        public void LoaderTurnsFacesAndVerticesYUpWithTheirTypesAndTextureSlots()
        {
            string dir;
            CQuake3BSP map = Room(out dir);
            Assert.Equal(3, map.m_numOfFaces);
            Assert.Equal(11, map.m_pVerts.Length);
            Assert.Equal(new[] { 1, 1, 3 }, new[] { map.m_pFaces[0].type, map.m_pFaces[1].type, map.m_pFaces[2].type });
            Assert.Equal(4, map.m_pFaces[1].startVertIndex);
            Assert.Equal(4, map.m_pFaces[1].numOfVerts);
            Assert.Equal(1, map.m_pFaces[1].textureID);
            // fichier (200, -50, 100) : Y en haut (200, 100, 50)
            Assert.True(map.m_pVerts[4].vPosition.equal(new Vector3d(200, 100, 50)));
            Assert.Equal(new[] { 2f, -0.5f }, map.m_pVerts[4].vTextureCoord.getValue());
            Assert.True(map.m_pFaces[0].vNormal.equal(new Vector3d(0, 1, 0)));
            Assert.True(map.m_pFaces[1].vNormal.equal(new Vector3d(0, 0, -1)));
            Assert.Equal(2, map.m_textures.Length);
            Assert.NotNull(map.m_textures[0]);
            Assert.Null(map.m_textures[1]);
        }

        [Fact]
        public void RunMovesInTheOpenAndWallsHoldBackAndLift()
        {
            string dir;
            CQuake3BSP map = Room(out dir);
            AlvaZo engine = new AlvaZo();

            Perso p = At(0, 10, 0, 0.5f);
            engine.run(ref map, ref p, 10);
            Assert.Equal(10 * System.Math.Sin(0.5), p.position.X, 4);
            Assert.Equal(10 * System.Math.Cos(0.5), p.position.Z, 4);
            Assert.Equal(10f, p.position.Y);

            // le mur arrete le pas ; le sol sous le perso le souleve de la sonde (2.1 fois la vitesse)
            p = At(0, 10, 45, 0);
            engine.run(ref map, ref p, 10);
            Assert.True(p.position.equal(new Vector3d(0, 31, 45)));

            // sans sol dessous, rien ne souleve ; avec spider, le perso grimpe tant que rien n'est au-dessus
            p = At(150, 10, 45, 0);
            engine.run(ref map, ref p, 10);
            Assert.True(p.position.equal(new Vector3d(150, 10, 45)));
            engine.spider = true;
            engine.run(ref map, ref p, 10);
            Assert.True(p.position.equal(new Vector3d(150, 31, 45)));
        }

        // Moteur qui dessine la salle vue du sud, en simple ou en cel shading, puis le perso, son triangle de dos.
        class RoomView : AlvaZo
        {
            public CQuake3BSP map;
            public Perso perso;
            public Camera camera = new Camera();
            public byte[] centre, mapFrame, frame;

            protected override void InitGLContext()
            {
                base.InitGLContext();
                // le brouillard de la vue est fait pour des formes de quelques unites ; la camera est a 100
                CsGL.OpenGL.GL.glFogf(CsGL.OpenGL.GL.GL_FOG_DENSITY, 0.001f);
                string dir;
                map = Room(out dir);
                perso = At(0, 0, -50, (float)System.Math.PI);
                InitMd2(ref perso.g_3DModel, TestFiles.Md2(Path.Combine(dir, "box.md2"), 8, "stand01", "stand02", "run01", "run02"), "");
                perso.texture_MD2 = new CsGL.OpenGL.OpenGLTexture2D(Path.Combine(dir, "sol.bmp"));
                camera.setValue(perso.position, 0, 0);
            }

            public override void glDraw()
            {
                CsGL.OpenGL.GL.glClear(CsGL.OpenGL.GL.GL_COLOR_BUFFER_BIT | CsGL.OpenGL.GL.GL_DEPTH_BUFFER_BIT);
                CsGL.OpenGL.GL.glLoadIdentity();
                camera.look();
                if (celSMap) DrawCelShading(ref map); else Draw(ref map, ref camera.position);
                centre = ShapesView.Centre(this);
                mapFrame = ShapesView.Frame(this);
                Draw(ref perso);
                frame = ShapesView.Frame(this);
            }
        }

        // Vrai si un pixel du tampon, pris parmi ceux qui different de under s'il est donne, a la couleur
        // (r, g, b) a 5 pres.
        static bool Shows(byte[] frame, byte[] under, int r, int g, int b)
        {
            for (int i = 0; i < frame.Length; i += 4)
                if ((under == null || frame[i] != under[i] || frame[i + 1] != under[i + 1] || frame[i + 2] != under[i + 2])
                    && System.Math.Abs(frame[i] - r) <= 5 && System.Math.Abs(frame[i + 1] - g) <= 5 && System.Math.Abs(frame[i + 2] - b) <= 5)
                    return true;
            return false;
        }

        [Fact]
        public void AlvaZoDrawsTheMapPlainAndCelShadedAndAnimatesTheModel()
        {
            RoomView view = new RoomView();
            using (System.Windows.Forms.Form form = ShapesView.Shown(view))
            {
                byte[] plain = view.centre;
                Assert.NotEqual(new byte[] { 51, 51, 51, 255 }, plain);
                // l'horloge du modele est menee par lastTime : dans l'avenir, aucun cadre n'est du
                long now = System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerMillisecond;
                view.lastTime = now + 3600000;
                view.celSMap = view.celSPerso = true;
                view.Refresh();
                Assert.NotEqual(new byte[] { 51, 51, 51, 255 }, view.centre);
                Assert.NotEqual(plain, view.centre);
                // cel shading : contours noirs et remplissage a la couleur de la texture, sans eclairage
                // (orange 255, 165, 0), pour la carte puis pour le perso
                Assert.True(Shows(view.mapFrame, null, 0, 0, 0), "contour de la carte");
                Assert.True(Shows(view.mapFrame, null, 255, 165, 0), "remplissage de la carte");
                Assert.True(Shows(view.frame, view.mapFrame, 0, 0, 0), "contour du perso");
                Assert.True(Shows(view.frame, view.mapFrame, 255, 165, 0), "remplissage du perso");

                // stand : cadres 0 et 1 ; un cadre passe toutes les 200 ms, puis retour au debut
                Assert.Equal(1, view.perso.g_3DModel.currentFrame);
                view.Refresh();
                Assert.Equal(1, view.perso.g_3DModel.currentFrame);
                view.lastTime = now - 1000;
                view.Refresh();
                Assert.Equal(0, view.perso.g_3DModel.currentFrame);

                // run, la derniere animation : cadres 2 et 3, le dernier compris
                view.perso.g_3DModel.currentAnim = 1;
                view.perso.g_3DModel.currentFrame = 2;
                view.lastTime = now - 1000;
                view.Refresh();
                Assert.Equal(3, view.perso.g_3DModel.currentFrame);
                view.lastTime = now - 1000;
                view.Refresh();
                Assert.Equal(2, view.perso.g_3DModel.currentFrame);

                // 100 ms apres le dernier cadre, le perso est a mi-chemin du suivant
                long before = System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerMillisecond;
                view.lastTime = before - 100;
                float t = view.ReturnCurrentTime(ref view.perso.g_3DModel, 3);
                long after = System.DateTime.UtcNow.Ticks / System.TimeSpan.TicksPerMillisecond;
                Assert.InRange(t, 0.5f, System.Math.Min(1f, (after - before + 100) / 200f));

                // le cel shading ne dessine, comme Draw, que les polygones : des patchs ne donnent rien
                foreach (tBSPFace f in view.map.m_pFaces) f.type = 2;
                view.Refresh();
                Assert.False(Shows(view.mapFrame, null, 0, 0, 0), "contour d'un patch");
            }
        }

        [Fact]
        public void AFileThatIsNotIbspIsRefusedWithAMessageBox()
        {
            string file = new TestFiles.Bsp().Save(Path.Combine(TestFiles.Folder(), "autre.bsp"), "RBSP");
            bool loaded;
            Assert.True(TestFiles.ClosesMessageBox(() => new CQuake3BSP().LoadBSP(file), out loaded));
            Assert.False(loaded);
        }
    }
}
