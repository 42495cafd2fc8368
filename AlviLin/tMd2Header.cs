/*
 * Defines the raw MD2 records that the loader decodes from byte buffers: the header, triangle
 * index records, texture coordinates and per-frame data. Each reader takes values at fixed offsets
 * with BitConverter, in the machine's byte order. The two record readers share a cursor k and move
 * it forward by their record size, so calling them in sequence walks one buffer. tMd2Frame and
 * tMd2Triangle hold the float positions the loader derives from each alias frame.
 */
using System;


namespace AlviLin
{
    public class tMd2Header
    {
        public int magic;			// The identifier of the file
        public int version;			// This should be equal to 8
        public int skinWidth;		// The texture's width
        public int skinHeight;		// the texture's height
        public int frameSize;		// The size of each frame in the data
        public int numSkins;			// The number of textures the model uses
        public int numVertices;		// The number of vertexes that the model has 
        public int numTexCoords;		// The number of texture UV's
        public int numTriangles;		// THe number of faces that the model has
        public int numGlCommands;	// The number of GL commands
        public int numFrames;		// The number of animation frames
        public int offsetSkins;		// The file offset where the textures names are
        public int offsetTexCoords;	// The file offset where the UV coordinates are
        public int offsetTriangles;	// The file offset where the vertex and texture indices are
        public int offsetFrames;		// The file offset where the animation frames are
        public int offsetGlCommands;	// The file offset where the GL commands are
        public int offsetEnd;		// The file offset of the end of the file

        public tMd2Header() 
        {
            magic = 0;
            version = 0;
            skinWidth = 0;
            skinHeight = 0;
            frameSize = 0;
            numSkins = 0;
            numVertices = 0;
            numTexCoords = 0;
            numTriangles = 0;
            numGlCommands = 0;
            numFrames = 0;
            offsetSkins = 0;
            offsetTexCoords = 0;
            offsetTriangles = 0;
            offsetFrames = 0;
            offsetGlCommands = 0;
            offsetEnd = 0;
        }

        /// <summary>
        /// Reads 17 consecutive 32-bit ints in field order, so the buffer needs at least 68 bytes.
        /// The values are stored without checks; the loader tests the version and the count ranges
        /// afterwards.
        /// </summary>
        public void setValue(byte[] m_Header)
        {
            int ptr = 0;
            this.magic = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.version = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.skinWidth = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.skinHeight = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.frameSize = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.numSkins = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.numVertices = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.numTexCoords = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.numTriangles = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.numGlCommands = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.numFrames = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.offsetSkins = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.offsetTexCoords = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.offsetTriangles = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.offsetFrames = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.offsetGlCommands = BitConverter.ToInt32(m_Header, ptr);
            ptr += 4;
            this.offsetEnd = BitConverter.ToInt32(m_Header, ptr);
        }

    }


    /// <summary>
    /// One packed frame vertex: three byte coordinates, each from 0 to 255, plus a light normal
    /// index. The loader multiplies each coordinate by the frame's scale and adds its translate.
    /// </summary>
    public class tMd2AliasTriangle
    {
        public byte[] vertex = new byte[3];
        public byte lightNormalIndex;

        public tMd2AliasTriangle() { }

    }


    /// <summary>
    /// A decoded position; the loader writes it with y and z swapped and the stored y negated.
    /// </summary>
    public class tMd2Triangle
    {
        public float[] vertex = new float[3];
        public float[] normal = new float[3];

        public tMd2Triangle() { }
    }


    public class tMd2Face
    {
        /// <summary>
        /// Decodes one 12-byte triangle at k: three 16-bit vertex indices at k, k+2 and k+4, then
        /// three texture indices at k+6, k+8 and k+10. For example, k = 24 reads the texture
        /// indices at 30, 32 and 34, and k returns as 36.
        /// </summary>
        public void setValeur(byte[] tab, ref int k)
        {
            int ptr = k;
            this.vertexIndices[0] = BitConverter.ToInt16(tab, ptr);
            this.vertexIndices[1] = BitConverter.ToInt16(tab, ptr + 2);
            this.vertexIndices[2] = BitConverter.ToInt16(tab, ptr + 4);

            ptr += 6;

            this.textureIndices[0] = BitConverter.ToInt16(tab, ptr);
            this.textureIndices[1] = BitConverter.ToInt16(tab, ptr + 2);
            this.textureIndices[2] = BitConverter.ToInt16(tab, ptr + 4);

            // The caller's cursor is advanced here, not ptr, so the next call starts on the next
            // record.
            k = k + 12;
        }
        public short[] vertexIndices = new short[3];
        public short[] textureIndices = new short[3];

        public tMd2Face() { }
    }

    /// <summary>
    /// Texel coordinates; the loader divides u by skinWidth and v by skinHeight, then flips v.
    /// </summary>
    public class tMd2TexCoord
    {
        public short u;
        public short v;

        public tMd2TexCoord()
        {
            u = 0;
            v = 0;
        }

        /// <summary>
        /// Reads two signed 16-bit values and moves k past the 4-byte record.
        /// </summary>
        public void setValeur(byte[] tab, ref int k)
        {
            this.u = BitConverter.ToInt16(tab, k);
            this.v = BitConverter.ToInt16(tab, k + 2);
            k = k + 4;
        }
    }

    public class tMd2AliasFrame
    {
        public float[] scale;
        public float[] translate;
        public char[] name;
        public tMd2AliasTriangle[] aliasVertices;

        public tMd2AliasFrame()
        {
            scale = new float[3];
            translate = new float[3];
            name = new char[16];
            aliasVertices = new tMd2AliasTriangle[1];
        }

        /// <summary>
        /// Layout: 12 bytes of scale, 12 bytes of translate and 16 name bytes, so the vertices
        /// start at offset 40.
        /// </summary>
        public void setValue(byte[] tab)
        {
            int k = 0;

            this.scale[0] = convertion(tab, k);
            this.scale[1] = convertion(tab, k + 4);
            this.scale[2] = convertion(tab, k + 8);

            k += 12;


            this.translate[0] = convertion(tab, k);
            this.translate[1] = convertion(tab, k + 4);
            this.translate[2] = convertion(tab, k + 8);

            k += 12;

            // Each byte becomes one char with no decoding, zeros included; the loader cuts the
            // name at the first zero.
            for (int cpt = 0; cpt < 16; cpt++)
            {
                this.name[cpt] = (char)tab[k + cpt];
            }
            k += 16;

            int len = tab.Length;
            this.aliasVertices = new tMd2AliasTriangle[len];
            int p = 0;
            // Walks to the end of the whole buffer rather than to frameSize. With the loader's
            // 8320-byte buffer this gives (8320 - 40) / 4 = 2070 entries, and the loader reads
            // only the first numVertices of them.
            for (int cpt = 0; (cpt + k) < len; cpt += 4)
            {
                this.aliasVertices[p] = new tMd2AliasTriangle();

                this.aliasVertices[p].vertex[0] = tab[k + cpt];
                this.aliasVertices[p].vertex[1] = tab[k + cpt + 1];
                this.aliasVertices[p].vertex[2] = tab[k + cpt + 2];
                this.aliasVertices[p].lightNormalIndex = tab[k + cpt + 3];
                p++;
            }
        }

        private float convertion(byte[] bytes, int index)
        {
            return BitConverter.ToSingle(bytes, index);
        }
    }

    /// <summary>
    /// One scaled frame: its name and a position per model vertex. The loader sets pVertices to
    /// null once it has copied them into a t3DObject.
    /// </summary>
    public class tMd2Frame
    {
        public char[] strName = new char[16];
        public tMd2Triangle[] pVertices;

        public tMd2Frame() { }
    }





}
