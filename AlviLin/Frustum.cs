using System;
using CsGL.OpenGL;

namespace AlviLin
{
	/// <summary>
	/// Enum describing the plane side for frustum culling.
	/// </summary>
	internal enum FrustumSide
	{
		/// <summary>
		/// Values index the six frustum planes.
		/// </summary>
		RIGHT	= 0,
		LEFT	= 1,
		BOTTOM	= 2,		
		TOP		= 3,		
		BACK	= 4,		
		FRONT	= 5,
	}

	/// <summary>
	/// Enum describing the index of the normal plane data: 
	/// i.e. plane_normal = A, B, C
	/// and plane_offset = D
	/// </summary>
	internal enum PlaneData
	{
		/// <summary>
		/// A, B, C hold the plane normal and D the offset.
		/// </summary>
		A = 0,		
		B = 1,		
		C = 2,		
		D = 3	
	} 
}
