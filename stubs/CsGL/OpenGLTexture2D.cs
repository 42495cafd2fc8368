// Remplacant de la bibliotheque CsGL : texture OpenGL chargee d'une image par System.Drawing,
// puis confiee a libGL.so.1 de Mesa.
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace CsGL.OpenGL
{
	public class OpenGLTexture2D
	{
		uint[] texture = new uint[1];

		public OpenGLTexture2D(string file)
		{
			// File.OpenRead laisse MONO_IOMAP resoudre les chemins a barres obliques inverses.
			using (Stream stream = File.OpenRead(file))
			using (Bitmap image = new Bitmap(stream))
			{
				// OpenGL garde les lignes de bas en haut.
				image.RotateFlip(RotateFlipType.RotateNoneFlipY);
				BitmapData data = image.LockBits(new Rectangle(0, 0, image.Width, image.Height),
					ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
				GL.glGenTextures(1, texture);
				Bind();
				GL.glTexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MIN_FILTER, (int)GL.GL_LINEAR);
				GL.glTexParameteri(GL.GL_TEXTURE_2D, GL.GL_TEXTURE_MAG_FILTER, (int)GL.GL_LINEAR);
				GL.glTexImage2D(GL.GL_TEXTURE_2D, 0, (int)GL.GL_RGBA, image.Width, image.Height, 0,
					GL.GL_BGRA, GL.GL_UNSIGNED_BYTE, data.Scan0);
				image.UnlockBits(data);
			}
		}

		public void Bind()
		{
			GL.glBindTexture(GL.GL_TEXTURE_2D, texture[0]);
		}
	}

	// Fonte de texte OpenGL : le projet ne fait que la construire.
	public class GDITextureFont
	{
		public GDITextureFont(System.Drawing.Font font)
		{
		}
	}
}
