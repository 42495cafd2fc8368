/*
 * Builds the small binary and picture files the tests load, each in a fresh temporary folder, and
 * runs calls while closing open forms. Md2 writes a whole MD2 file in one call. Bsp instead
 * collects textures, faces and vertices in memory and lays them out only when Save is called, so
 * every face must be added before Save.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace AlviLin.Tests
{
    // Ecrit les petits fichiers que les tests chargent, et ferme les boites de message.
    static class TestFiles
    {
        public static string Folder()
        {
            // A new GUID on each call gives every test its own folder; nothing here deletes it.
            string dir = Path.Combine(Path.GetTempPath(), "alvilin-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// Writes an 8 by 8 bitmap of a single colour in BMP format, replacing any file already at
        /// path.
        /// </summary>
        public static void Picture(string path, System.Drawing.Color c)
        {
            using (Bitmap b = new Bitmap(8, 8))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
                b.Save(path, System.Drawing.Imaging.ImageFormat.Bmp);
            }
        }

        static void Put(BinaryWriter w, string s, int size)
        {
            // Writes a fixed-width ASCII field whose unused bytes stay zero, so "stand01" in 16
            // bytes gets nine zeros; a string longer than size makes GetBytes throw.
            byte[] b = new byte[size];
            Encoding.ASCII.GetBytes(s, 0, s.Length, b, 0);
            w.Write(b);
        }

        // Un MD2 de 3 sommets, 1 triangle et un cadre par nom ; le sommet 0 du cadre i vaut (100 + i, 50, 20).
        public static string Md2(string path, int version, params string[] frames)
        {
            using (BinaryWriter w = new BinaryWriter(File.Create(path)))
            {
                // Each frame holds 6 floats of scale and translate (24 bytes), a 16-byte name,
                // then 3 vertices of 4 bytes each, which gives 52 bytes.
                int frameSize = 40 + 3 * 4;
                // The header is 17 ints, or 68 bytes. Skins and texture pairs both start at 68
                // because there are no skins. The 3 texture pairs (12 bytes) end at 80, the one
                // 12-byte triangle ends at 92, and the frames fill the rest, so the last two
                // offsets both point at the end.
                int[] header = { 0x32504449, version, 256, 256, frameSize, 0, 3, 3, 1, 0, frames.Length,
                    68, 68, 80, 92, 92 + frameSize * frames.Length, 92 + frameSize * frames.Length };
                foreach (int i in header) w.Write(i);
                // These are the texture pairs (64, 64), (128, 0) and (0, 256).
                foreach (short s in new short[] { 64, 64, 128, 0, 0, 256 }) w.Write(s);
                // This is one triangle, with vertex indices 0, 1, 2 followed by texture indices 2,
                // 1, 0.
                foreach (short s in new short[] { 0, 1, 2, 2, 1, 0 }) w.Write(s);
                for (int f = 0; f < frames.Length; f++)
                {
                    foreach (float x in new float[] { 0.5f, 0.5f, 0.5f, -10, 0, 5 }) w.Write(x);
                    Put(w, frames[f], 16);
                    // Vertex 0 of frame f is (100 + f, 50, 20), vertex 1 is the origin and vertex
                    // 2 is (10, 10, 10); each vertex ends with a zero byte.
                    w.Write(new byte[] { (byte)(100 + f), 50, 20, 0, 0, 0, 0, 0, 10, 10, 10, 0 });
                }
            }
            return path;
        }

        // Une carte BSP : faces de points (x, y, z) du fichier, Z en haut ; la coordonnee de texture vaut (x, y) / 100.
        public class Bsp
        {
            List<string> textures = new List<string>();
            MemoryStream verts = new MemoryStream(), faces = new MemoryStream();
            /// <summary>
            /// Counts the vertices written so far; each face records this count as its first vertex
            /// index.
            /// </summary>
            int count;

            public Bsp Texture(string name) { textures.Add(name); return this; }

            public Bsp Face(int texture, int type, float[] normal, params float[][] points)
            {
                BinaryWriter f = new BinaryWriter(faces), v = new BinaryWriter(verts);
                // A face record is the texture index, -1, type, first vertex and vertex count,
                // then seven zero ints, nine zero floats, the normal and two zero ints.
                foreach (int i in new int[] { texture, -1, type, count, points.Length, 0, 0, 0, 0, 0, 0, 0 }) f.Write(i);
                for (int i = 0; i < 9; i++) f.Write(0f);
                foreach (float x in normal) f.Write(x);
                f.Write(0); f.Write(0);
                foreach (float[] p in points)
                {
                    // Each vertex takes 44 bytes: the position, the texture coordinate (x, y) /
                    // 100, two zero floats, the face normal, and -1 as its last four bytes.
                    foreach (float x in new float[] { p[0], p[1], p[2], p[0] / 100, p[1] / 100, 0, 0, normal[0], normal[1], normal[2] }) v.Write(x);
                    v.Write(-1);
                }
                count += points.Length;
                return this;
            }

            /// <summary>
            /// The magic can be changed to write a file with another tag; the version written is
            /// always 46.
            /// </summary>
            public string Save(string path, string magic = "IBSP")
            {
                MemoryStream tex = new MemoryStream();
                BinaryWriter t = new BinaryWriter(tex);
                foreach (string n in textures) { Put(t, n, 64); t.Write(0); t.Write(0); }
                byte[][] lumps = new byte[17][];
                // All 17 lumps are written, and every one is empty except textures (1), vertices
                // (10) and faces (13).
                for (int i = 0; i < 17; i++) lumps[i] = new byte[0];
                lumps[1] = tex.ToArray(); lumps[10] = verts.ToArray(); lumps[13] = faces.ToArray();
                using (BinaryWriter w = new BinaryWriter(File.Create(path)))
                {
                    Put(w, magic, 4);
                    w.Write(46);
                    // Data starts after the 4-byte magic, the version and 17 offset/length pairs,
                    // so 8 + 136 = 152. Lumps then follow in order, so an empty lump's offset
                    // equals that of the next one.
                    int offset = 8 + 17 * 8;
                    foreach (byte[] l in lumps) { w.Write(offset); w.Write(l.Length); offset += l.Length; }
                    foreach (byte[] l in lumps) w.Write(l);
                }
                return path;
            }
        }

        // Lance l'appel ; une boite de message qu'il ouvre est fermee, et rend true si une s'est ouverte.
        public static bool ClosesMessageBox(Func<bool> call, out bool result)
        {
            bool seen = false;
            // A Windows Forms timer ticks only while the calling thread pumps messages, as a modal
            // window does during the call.
            Timer timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // ToList copies the forms first, because closing one changes OpenForms; any open
                // form, not only a dialog, sets seen and is closed.
                foreach (Form f in Application.OpenForms.OfType<Form>().ToList())
                {
                    seen = true;
                    f.Close();
                }
            };
            timer.Start();
            // The timer is stopped even if the call throws, and the exception then passes on to
            // the caller.
            try { result = call(); }
            finally { timer.Stop(); timer.Dispose(); }
            return seen;
        }
    }
}
