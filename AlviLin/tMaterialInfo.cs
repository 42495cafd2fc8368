namespace AlviLin
{
    /// <summary>
    /// Texture entry. The loader fills only strFile, texureId and the tiling, and leaves the
    /// offsets and color at zero.
    /// </summary>
    public class tMaterialInfo
    {
        public char[] strName = new char[255]; // Texture name
        /// <summary>
        /// Fixed 255 chars. A longer texture path throws when copied in.
        /// </summary>
        public char[] strFile = new char[255]; // Texture file name

        public byte[] color = new byte[3];				// Color of object, used when there is no texture mapping
        public int texureId;						// the texture ID
        public float uTile;						// u tiling of texture
        public float vTile;						// v tiling of texture
        public float uOffset;					// u offset of texture
        public float vOffset;					// v offset of texture

        public tMaterialInfo() { }
    }

}
