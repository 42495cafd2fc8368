/*
 * Base for the drawable shapes: it keeps the material and placement that each subclass's draw and
 * drawWire send to OpenGL, with defaults of shine 40, grey ambient and diffuse, white specular,
 * origin position and no rotation. animate and optimize do nothing unless overridden.
 */
namespace AlviLin
{
	/// <summary>
	/// Description résumée de Shape3d.
	/// </summary>

	public abstract class Shape3d
	{
		protected int shine;

		protected Color ambient;
		protected Color diffuse;
		protected Color specular;

		/// <summary>
		/// Degrees, as subclasses pass them to glRotatef.
		/// </summary>
		protected float angleX;
		protected float angleY;
		protected float angleZ;

		protected Vector3d position;

		public Shape3d()
		{
			shine = 40;

			ambient = new Color(0.3f,0.3f,0.3f,1.0f);
			diffuse = new Color(0.6f,0.6f,0.6f,1.0f);
			specular = new Color(1.0f,1.0f,1.0f,1.0f);

			position = new Vector3d();

			angleX = angleY = angleZ = 0;
		}

		/// <summary>
		/// The getter hands out the stored object itself, so changing its fields moves the shape;
		/// the colour properties behave the same way.
		/// </summary>
		public Vector3d Position{
			get {return position;}
			set{position = value;}
		}
		public float AngleX{
			get{return angleX;}
			set{angleX = value;}
		}
		public float AngleY{
			get{return angleY;}
			set{angleY = value;}
		}
		public float AngleZ{
			get{return angleZ;}
			set{angleZ = value;}
		}
		public int Shine{
			get{return shine;}
			set{shine = value;}
		}
		public Color Ambient{
			get{return ambient;}
			set{ambient = value;}
		}
		public Color Diffuse{
			get{return diffuse;}
			set{diffuse = value;}
		}
		public Color Specular{
			get{return specular;}
			set{specular = value;}
		}
		

		//Fonction de dessin en couleur
		public abstract void draw();
		//Fonction de dessin en fil de fer
		public abstract void drawWire();

		//Fonction d'animation
		public virtual void animate(double t){
		}
		//Fonction d'optimisation
		public virtual void optimize(){
		}
	}
}
