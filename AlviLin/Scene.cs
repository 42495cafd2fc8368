namespace AlviLin
{
    /// <summary>
    /// One named run of frames. endFrame is the index of the first frame after the run, not its
    /// last frame.
    /// </summary>
    public class tAnimationInfo
    {
        public int startFrame; // The starting frame of the animation
        public int endFrame;   // The ending frame of the animation
        public char[] strName = null;// This stores the name of the animation (Jump, Pain, etc..)

        public tAnimationInfo()
        {
            // Fixed 255-char buffer filled with '\0'. Names are copied in without clearing it, so
            // a name ends at the first '\0', and a name longer than 255 chars throws on copy.
            strName = new char[255];
            startFrame = 0;
            endFrame = 0;
        }
    };


    /// <summary>
    /// One model holds one t3DObject per animation frame, in file order. currentAnim and
    /// currentFrame are never set by the loader.
    /// </summary>
    public class t3DModel
    {
        public int numOfObjects;// The number of objects in the model
        public int numOfMaterials; // The number of materials for the model
        public int numOfAnimations;// The number of animations in this model
        public int currentAnim;	  // The current index into pAnimations list
        public int currentFrame;	  // The current frame of the current animation

        public tAnimationInfo_Collection pAnimations = new tAnimationInfo_Collection();	  // The list of animations
        public tMaterialInfo_Collection pMaterials = new tMaterialInfo_Collection();	// The list of texture maps
        public t3DObject_Collection pObject = new t3DObject_Collection();				// The object list for our model

        public t3DModel() {	}
    };

    /// <summary>
    /// Only the object for frame 0 gets pTexVerts and pFaces. The later frame objects carry
    /// vertices only, and they share frame 0's faces and UVs by index.
    /// </summary>
    public class t3DObject
    {
        public int numOfVerts;			// The number of verts in the model
        public int numOfFaces;			// The number of faces in the model
        public int numTexVertex;		// The number of texture coordinates
        public int materialID;          // The texture ID to use, which is the index into our texture array
        public bool bHasTexture;         // This is TRUE if there is a texture map for this object
        public Vector3d[] pVerts;            // The object's vertices
        public Vector3d[] pNormals;          // The object's normals
        public Vector3d[] pTexVerts;         // The texture's UV coordinates
        public tFace[] pFaces;			// The faces information of the object
        public char[] strName = new char[255];	// The name of the object

        public t3DObject() { }
    };


    public class tFace
    {
        /// <summary>
        /// Zero-based indices into pVerts. The values come from signed 16-bit file fields.
        /// </summary>
        public int[] vertIndex = new int[3];			// indicies for the verts that make up this triangle
        /// <summary>
        /// Zero-based indices into pTexVerts of the frame 0 object.
        /// </summary>
        public int[] coordIndex = new int[3];				// indicies for the tex coords to texture this face

        public tFace() { }
    };
}
