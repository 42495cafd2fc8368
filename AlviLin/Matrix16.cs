/*
 * Reads Data in column-major order; rotateVector applies only its upper-left 3x3 part, ignoring
 * translation, and writes the result into D.
 */
namespace AlviLin
{
	/// <summary>
	/// Description résumée de Matrix16.
	/// </summary>

	public class Matrix16
	{
		public Vector3d rotateVector(Vector3d V, Vector3d D){

			
			D.X = Data[0] * V.X + Data[4] * (V.Y) + Data[8] * V.Z;
			D.Y = Data[1] * V.X + Data[5] * (V.Y) + Data[9] * V.Z;
			D.Z = Data[2] * V.X + Data[6] * (V.Y) + Data[10] * V.Z;

			return D;
		}

		public float[] Data=new float[16];
		
		public Matrix16(){

		}
		
	}

}
