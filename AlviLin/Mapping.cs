/*
 * Holds one 2D texture coordinate as a two-float array that Cube passes to glTexCoord2fv; getValue
 * returns the live array, and setValue(Mapping) copies in, then returns a separate copy.
 */
namespace AlviLin
{
	/// <summary>
	/// Description résumée de Mapping.
	/// </summary>
	public class Mapping
	{
		private float [] t;

		public Mapping()
		{
			t = new float [2];
			t[0] = 0;
			t[1] = 0;
		}

		public Mapping(float x, float y)
		{
			t = new float[2];
			t[0] = x;
			t[1] = y;
		}

		public Mapping(Mapping m)
		{
			t = new float [2];
			t[0] = m.t[0];
			t[1] = m.t[1];
		}

		public float [] getValue(){
			return t;
		}

		public void setValue(float x, float y){
			t[0] = x;
			t[1] = y;
		}

		public Mapping setValue(Mapping m){
			setValue(m.t[0],m.t[1]);
			return new Mapping(this);
		}

		public float X{
			get {	return t[0];}
			set {	t[0] = value;}
		}

		public float Y{
			get {	return t[1];}
			set {	t[1] = value;}
		}

	}
}
