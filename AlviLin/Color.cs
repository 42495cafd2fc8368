/*
 * Holds an RGBA colour as four floats in one array, which the shapes hand straight to OpenGL
 * material calls through getValue; add and minus build new colours component by component with no
 * clamping, and the three-value constructor sets alpha to 1.
 */
namespace AlviLin
{
	/// <summary>
	/// Description résumée de Color.
	/// </summary>
	public class Color
	{
		/// <summary>
		/// Red, green, blue and alpha in that order; the array is created once per instance and
		/// never replaced.
		/// </summary>
		private float [] t;

		public Color()
		{
			t = new float [4];
			for (int i = 0; i < 4; i++){
				t[i] = 0;
			}
		}

		public Color(Color c)
		{
			t = new float [4];
			for (int i = 0; i < 4; i++){
				t[i] = c.t[i];
			}
		}

		public Color(float r, float v, float b, float a)
		{
			t = new float [4];
			t[0] = r;
			t[1] = v;
			t[2] = b;
			t[3] = a;
		}

		public Color(float r, float v, float b)
		{
			t = new float [4];
			t[0] = r;
			t[1] = v;
			t[2] = b;
			t[3] = 1.0f;
		}

		/// <summary>
		/// Returns the live array rather than a copy, so a caller writing into it changes this
		/// colour.
		/// </summary>
		public float [] getValue(){

			return t;
		}

		public void setValue(float r, float v, float b, float a){
			t[0] = r;
			t[1] = v;
			t[2] = b;
			t[3] = a;
		}

		/// <summary>
		/// Copies the components of c into this colour, then returns a separate new copy, not this
		/// object.
		/// </summary>
		public Color setValue(Color c){
			setValue(c.t[0],c.t[1],c.t[2],c.t[3]);
			return new Color(this);
		}

		public Color add(Color c){
			return new Color(t[0]+c.t[0],t[1]+c.t[1],t[2]+c.t[2],t[3]+c.t[3]);
		}

		public Color minus(Color c){
			return new Color(t[0]-c.t[0],t[1]-c.t[1],t[2]-c.t[2],t[3]-c.t[3]);
		}

		public float R{
			get {return t[0];}
		}

		public float V{
			get {return t[1];}
		}
		public float B{
			get{ return t[2];}
		}
		public float A{
			get {return t[3];}
		}		
	}
}
