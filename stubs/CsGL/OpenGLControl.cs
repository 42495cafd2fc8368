// Remplacant de la bibliotheque CsGL : controle Windows Forms qui dessine avec OpenGL.
// Le contexte est cree par GLX (libX11 et libGL de Mesa) sur la fenetre X du controle.
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace CsGL.OpenGL
{
	public class OpenGLControl : UserControl
	{
		[DllImport("libX11.so.6")] static extern IntPtr XOpenDisplay(IntPtr name);
		[DllImport("libX11.so.6")] static extern int XDefaultScreen(IntPtr display);
		[DllImport("libGL.so.1")] static extern IntPtr glXChooseVisual(IntPtr display, int screen, int[] attribs);
		[DllImport("libGL.so.1")] static extern IntPtr glXCreateContext(IntPtr display, IntPtr visual, IntPtr share, bool direct);
		[DllImport("libGL.so.1")] static extern bool glXMakeCurrent(IntPtr display, IntPtr drawable, IntPtr context);
		[DllImport("libGL.so.1")] static extern void glXDestroyContext(IntPtr display, IntPtr context);
		[DllImport("libGL.so.1")] static extern void glXSwapBuffers(IntPtr display, IntPtr drawable);

		const int GLX_RGBA = 4, GLX_DOUBLEBUFFER = 5, GLX_DEPTH_SIZE = 12;

		static IntPtr display;
		IntPtr context;

		public OpenGLControl()
		{
			SetStyle(ControlStyles.Opaque | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
		}

		// Appele une fois, le contexte cree et courant.
		protected virtual void InitGLContext()
		{
		}

		// Appele a chaque dessin, le contexte courant ; les tampons sont echanges ensuite.
		public virtual void glDraw()
		{
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			if (display == IntPtr.Zero)
				display = XOpenDisplay(IntPtr.Zero);
			IntPtr visual = glXChooseVisual(display, XDefaultScreen(display),
				new int[] { GLX_RGBA, GLX_DOUBLEBUFFER, GLX_DEPTH_SIZE, 16, 0 });
			context = glXCreateContext(display, visual, IntPtr.Zero, true);
			glXMakeCurrent(display, Handle, context);
			InitGLContext();
			OnSizeChanged(EventArgs.Empty);
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			if (context != IntPtr.Zero)
			{
				glXMakeCurrent(display, IntPtr.Zero, IntPtr.Zero);
				glXDestroyContext(display, context);
				context = IntPtr.Zero;
			}
			base.OnHandleDestroyed(e);
		}

		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			if (context != IntPtr.Zero)
			{
				glXMakeCurrent(display, Handle, context);
				GL.glViewport(0, 0, Width, Height);
			}
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			if (context == IntPtr.Zero)
				return;
			glXMakeCurrent(display, Handle, context);
			glDraw();
			glXSwapBuffers(display, Handle);
		}

		protected override bool IsInputKey(Keys keyData)
		{
			switch (keyData & Keys.KeyCode)
			{
				case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right:
					return true;
			}
			return base.IsInputKey(keyData);
		}
	}
}
