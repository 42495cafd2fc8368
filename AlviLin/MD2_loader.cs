using System;
using System.Collections.Generic;

using System.IO;
using System.Windows.Forms;

namespace AlviLin
{
    public class MD2_loader
    {
        /// <summary>
        /// Upper limits for the header counts. ImportMD2 rejects files that exceed them before
        /// anything is allocated.
        /// </summary>
        public const int MD2_MAX_TRIANGLES		= 4096;
        public const int MD2_MAX_VERTICES		= 2048;
        public const int MD2_MAX_TEXCOORDS		= 2048;
        public const int MD2_MAX_FRAMES			= 512;
        public const int MD2_MAX_SKINS			= 32;
        /// <summary>
        /// 2048 * 4 + 128 = 8320 bytes, the largest frame size accepted and the size of each frame
        /// read buffer.
        /// </summary>
        public const int MD2_MAX_FRAMESIZE		= MD2_MAX_VERTICES * 4 + 128;
        public const float kAnimationSpeed = 5.0f;   // The number of frames per second for animation
        public tMd2Header m_Header;             // This stores the header information

        public String[] m_pSkins;               // This stores the texture file names that the model uses
        public tMd2TexCoord[] m_pTexCoords;         // This stores the texture coordinates for the skin.
        public tMd2Face[] m_pTriangles;             // This stores the face data.
        public tMd2Frame[] m_pFrames;               // This stores the animation frames

        private FileStream m_FilePointer = null;    // The file pointer



        /////////**** MD2_loader Class constructor ******///////////
        /////
        ///// This initializes all of the member variables
        /////
        /////////**** MD2_loader Class constructor ******///////////

        public MD2_loader()
        {
            m_Header = new tMd2Header();

            // Set the pointers to null
            m_pSkins = null;
            m_pTexCoords = null;
            m_pTriangles = null;
            m_pFrames = null;
        }




        /////////**** ImportMD2 ******///////////
        /////
        ///// This is called by the client and optionally let s you pass in a texture
        ///// 
        /////////**** ImportMD2 ******///////////

        public Boolean ImportMD2(ref t3DModel pModel, ref String strFileName, ref String strTexture)
        {
            // Open the MD2 file in binary, if it exists
            m_FilePointer = File.Exists(strFileName) ? File.Open(strFileName, FileMode.Open, FileAccess.Read) : null;

            // Make sure we have a valid file pointer (we found the file)
            if (m_FilePointer == null)
            {
                // Display the error message and return false
                string tmp = "Unable to find the file: " + strFileName;
                MessageBox.Show(tmp,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                return false;
            }

            // Read the header data and store it in our m_Header member variable
            int myHeaderSize = 68;
            byte[] tabHeader = new byte[myHeaderSize];
            m_FilePointer.Read(tabHeader, 0, myHeaderSize);
            this.m_Header.setValue(tabHeader);

            // What is the version of the model?  It has better be 8!
            if (this.m_Header.version != 8)
            {
                // Display an error message for bad file format, then stop loading
                string tmp = "Invalid file format (Version not 8): " + strFileName;
                MessageBox.Show(tmp,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                CleanUp();
                return false;
            }

            // Make sure the counts and sizes in the header stay within the MD2 limits
            if (this.m_Header.numSkins < 0 || this.m_Header.numSkins > MD2_MAX_SKINS ||
                this.m_Header.numTexCoords < 0 || this.m_Header.numTexCoords > MD2_MAX_TEXCOORDS ||
                this.m_Header.numTriangles < 0 || this.m_Header.numTriangles > MD2_MAX_TRIANGLES ||
                this.m_Header.numVertices < 0 || this.m_Header.numVertices > MD2_MAX_VERTICES ||
                this.m_Header.numFrames < 0 || this.m_Header.numFrames > MD2_MAX_FRAMES ||
                this.m_Header.frameSize < 0 || this.m_Header.frameSize > MD2_MAX_FRAMESIZE)
            {
                // Display an error message for bad file format, then stop loading
                string tmp = "Invalid file format (Header values out of range): " + strFileName;
                MessageBox.Show(tmp,
                    "Error",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Warning);

                CleanUp();
                return false;
            }

            try
            {
                // Read in the model and animation data
                ReadMD2Data();

                // Convert the data to our data structures
                ConvertDataStructures(ref pModel);
            }
            catch
            {
                // A truncated or inconsistent file still has its stream closed
                CleanUp();
                throw;
            }

            // An empty strTexture means no material is added, and numOfMaterials stays 0.
            if (strTexture.Length > 0)
            {
                // Store the texture file name
                tMaterialInfo texture = new tMaterialInfo();
                // strTexture must fit the 255-char strFile buffer, or CopyTo throws.
                strTexture.CopyTo(0, texture.strFile, 0, strTexture.Length);

                // Set one material ID for the model
                texture.texureId = 0;

                // We do not have .mat files so we just want to stretch the one texture the entire size of the model
                texture.uTile = texture.vTile = 1;

                // Set the 'numOfMaterials' to 1 because we only have 1 texture for the whole model
                pModel.numOfMaterials = 1;

                // Store the texture to our list of texture information
                pModel.pMaterials.Add(texture);
            }

            // Clean up after everything
            CleanUp();

            // Return a success!
            return true;
        }


        /////////**** ReadMD2Data ******///////////
        /////
        ///// This reads in all the model data (skins, TexCoords, Faces, and Frames)
        ///// 
        /////////**** ReadMD2Data ******///////////

        private void ReadMD2Data()
        {
            // Allocate memory for each of our members that need memory
            this.m_pSkins		= new String[this.m_Header.numSkins];
            // Sized directly from the header counts checked in ImportMD2.
            this.m_pTexCoords	= new tMd2TexCoord[this.m_Header.numTexCoords];
            this.m_pTriangles	= new tMd2Face[this.m_Header.numTriangles];
            this.m_pFrames		= new tMd2Frame[this.m_Header.numFrames];

            // Next, read in the Skin names(the textures that the model has)

            // Move the file pointer to the location in the file that stores the offset
            // of where the skin names are hiding
            m_FilePointer.Seek(this.m_Header.offsetSkins, SeekOrigin.Begin);

            // Read in the skin names from the MD2 file
            byte[] tabString;
            if (this.m_pSkins.Length > 0)
            {
                tabString = new byte[this.m_pSkins.Length];
                m_FilePointer.Read(tabString, 0, this.m_pSkins.Length);
            }

            // Move the file pointer to the location in the file that stores the offset
            // of where the UV coordinates are.
            m_FilePointer.Seek(this.m_Header.offsetTexCoords, SeekOrigin.Begin);


            // Next, read in the skin's texture coordinates(UV")
            byte[]tabTexCoords = new byte[this.m_pTexCoords.Length * 4];
            // Each texture coordinate takes 4 bytes, matching tMd2TexCoord.setValeur.
            m_FilePointer.Read(tabTexCoords, 0, this.m_pTexCoords.Length * 4);
            int k = 0;
            for (int cpt = 0; cpt < this.m_Header.numTexCoords; cpt++)
            {
                this.m_pTexCoords[cpt] = new tMd2TexCoord();
                this.m_pTexCoords[cpt].setValeur(tabTexCoords, ref k);
            }

            // Move our file pointer to the location in the file that stores our UV Faces
            //All of the faces from every frame(polygons) are stored as indices into vertices 
            //and indices into texture coordinates.
            m_FilePointer.Seek(this.m_Header.offsetTriangles, SeekOrigin.Begin);

            // Next, read in the face data(Polygons)
            // This reads in the face information (UV indices)
            // Read in the texture UV indices for each face in the file
            byte[] tabFace = new byte[this.m_Header.numTriangles * 24];
            m_FilePointer.Read(tabFace, 0, this.m_Header.numTriangles * 24);
            k = 0;
            for (int cpti = 0; cpti < this.m_Header.numTriangles; cpti++)
            {
                this.m_pTriangles[cpti] = new tMd2Face();
                this.m_pTriangles[cpti].setValeur(tabFace, ref k);
            }

            // Move the file pointer to the location in the file that stores all the vertices
            // that make up each frame in the animation.
            m_FilePointer.Seek(this.m_Header.offsetFrames, SeekOrigin.Begin);

            // Loop through every frame in the animation to read in the vertices
            for (int cpt = 0; cpt < this.m_Header.numFrames; cpt++)
            {
                tMd2AliasFrame pFrame = new tMd2AliasFrame();
                this.m_pFrames[cpt] = new tMd2Frame();

                // Allocate memory for the vertices in this frame
                this.m_pFrames[cpt].pVertices = new tMd2Triangle[this.m_Header.numVertices];

                //Read in the current key-frame animation

                byte[]tabFrame = new byte[MD2_MAX_FRAMESIZE];
                m_FilePointer.Read(tabFrame, 0,this.m_Header.frameSize);
                pFrame.setValue(tabFrame);

                // Store the frame's name and store it in our tFrame structure (strName)
                pFrame.name.CopyTo(this.m_pFrames[cpt].strName, 0);

                // Store a reference to the frames vertex data
                tMd2Triangle[] pTmpVertices = this.m_pFrames[cpt].pVertices;

                // Go through every vertex and assign its vertex coordinates
                for (int cpti = 0; cpti < this.m_Header.numVertices; cpti++)
                {
                    pTmpVertices[cpti] = new tMd2Triangle();

                    //Stretch the model based on the scale factors for this frame.
                    //This value is found at the end of the frames header information.

                    pTmpVertices[cpti].vertex[0] = (pFrame.aliasVertices[cpti].vertex[0] * pFrame.scale[0]) + pFrame.translate[0];
                    // File Y and Z are swapped and the new Z is negated. For example, a byte of
                    // 100 with scale 0.5 and translate -10 gives 40. On the Y axis that lands as
                    // vertex[2] = -40.
                    pTmpVertices[cpti].vertex[2] = -1 * ((pFrame.aliasVertices[cpti].vertex[1] * pFrame.scale[1]) + pFrame.translate[1]);
                    pTmpVertices[cpti].vertex[1] = (pFrame.aliasVertices[cpti].vertex[2] * pFrame.scale[2]) + pFrame.translate[2];
                }
            }
        }


        /////////**** ParseAnimations ******///////////
        /////
        ///// This separates the animations in the model into understandable and digestable animations
        /////
        /////////**** ParseAnimations ******///////////

        private void ParseAnimations(ref t3DModel pModel)
        {
            // Frame names such as "run01" are grouped by their name without trailing digits. A new
            // animation starts whenever that stem changes, and the last frame always closes the
            // open one.
            tAnimationInfo animation = new tAnimationInfo();
            string strLastName = "";

            for (int i = 0; i < pModel.numOfObjects; i++)
            {
                string strCurrentName = new string(m_pFrames[i].strName);
                char charToRemove = '\0'; // terminating char of the name
                int index = strCurrentName.IndexOf(charToRemove);
                if (index >= 0)
                    strCurrentName = strCurrentName.Substring(0, index); // trim all chars

                // Remove the last numbers of the name to find out the animation name
                // If we don't do this, every frame will have a different name.
                // We need to do a little more work then that because some names
                // are single digit and some are double digit.

                char[] strTemp = new char[strCurrentName.Length+1];
                strCurrentName.CopyTo(0, strTemp, 0, strCurrentName.Length);
                int nFrameValue = 0;
                for (int j = 0; j < strCurrentName.Length; j++)
                {
                    char currentChar = strTemp[j];
                    // Only a digit in the last two positions counts. "run01" gives 1 and "run",
                    // "run7" gives 7 and "run". A name with no such digit keeps its full text and
                    // a frame value of 0.
                    if (Char.IsDigit(currentChar) && j >= (strCurrentName.Length - 2) )
                    {
                        string tmp = currentChar.ToString();

                        if (Char.IsDigit(strTemp[j + 1]))
                            tmp += strTemp[j + 1];


                        nFrameValue = Convert.ToInt32(tmp, 10);
                        strCurrentName = strCurrentName.Substring(0, j);
                        break;
                    }
                }

                // Now that the name has been rid of it's numbers (ie: run01 turns into run)
                // we compare this frame's name with the last frame's name.

                // If there was a change, let's save the animation name and it's start frame
                // Then save the end frame for the last animation.

                if (strCurrentName != strLastName || i == pModel.numOfObjects - 1)
                {
                    if (strLastName != "")
                    {
                        int strLastNameLen = strLastName.Length;
                        strLastName.CopyTo(0, animation.strName, 0, strLastNameLen);
                        // endFrame is one past the last frame of that animation: the frame that
                        // broke the run, or past the file's last frame when that one continues it.
                        animation.endFrame = strCurrentName == strLastName ? i + 1 : i;


                        pModel.pAnimations.Add(animation);

                        // Increase our current animation number.
                        // Go to next animation (NULL it out)
                        animation = null;
                        animation = new tAnimationInfo();
                        pModel.numOfAnimations++;
                    }


                    //Set the start frame of the new animation
                    animation.startFrame = (nFrameValue - 1) + i;
                }

                // A last frame that starts a new name is an animation of its own
                if (strCurrentName != strLastName && i == pModel.numOfObjects - 1)
                {
                    strCurrentName.CopyTo(0, animation.strName, 0, strCurrentName.Length);
                    animation.endFrame = i + 1;
                    pModel.pAnimations.Add(animation);
                    pModel.numOfAnimations++;
                }

                // Store the current frame's name into our strLastName to do our compare for the next frame
                strLastName = strCurrentName;
            }


        }


        /////////**** ConvertDataStructures ******///////////
        /////
        ///// This converts the vertices and texture coordinates for each frame.  In MD2 format,
        ///// each new frame of animation has it's own set of vertices.
        /////
        /////////**** ConvertDataStructures ******///////////

        private void ConvertDataStructures(ref t3DModel pModel)
        {
            int i = 0, j = 0;       // Create some variables to go through the loops

            // Replaces whatever model the caller passed in, which is why pModel is passed by ref.
            pModel = new t3DModel();

            pModel.numOfObjects = this.m_Header.numFrames;

            // Runs before any object is added, and reads only the frame names, so it depends on
            // m_pFrames and numOfObjects alone.
            ParseAnimations(ref pModel);

            for (; j < pModel.numOfObjects; j++) // Go through all the frames in our animated .md2 model
            {
                t3DObject pObject = new t3DObject();

                // Initialize the number of vertices and faces for this object
                pObject.numOfVerts = this.m_Header.numVertices;
                pObject.numTexVertex = this.m_Header.numTexCoords;
                pObject.numOfFaces = this.m_Header.numTriangles;

                // Allocate memory for the vertices and face data and anything else we need to keep track of
                pObject.pVerts = new Vector3d[pObject.numOfVerts];

                // Go through every vertex in this frame and convert the data we need into our .3ds structures.
                for (i = 0; i < pObject.numOfVerts; i++)
                {
                    pObject.pVerts[i] = new Vector3d();
                    pObject.pVerts[i].setValue(this.m_pFrames[j].pVertices[i].vertex[0], this.m_pFrames[j].pVertices[i].vertex[1],
                        this.m_pFrames[j].pVertices[i].vertex[2]);
                }

                // Frees this frame's vertices once they are copied into pVerts.
                this.m_pFrames[j].pVertices = null;
                if (j > 0)
                    pModel.pObject.Add(pObject);
                else
                {
                    pObject.pTexVerts = new Vector3d[pObject.numTexVertex];
                    pObject.pFaces = new tFace[pObject.numOfFaces];

                    for (i = 0; i < pObject.numTexVertex; i++)
                    {
                        pObject.pTexVerts[i] = new Vector3d();
                        // Pixel coordinates are normalised by the skin size and V is flipped. For
                        // example, u = 64, v = 64 on a 256x256 skin gives (0.25, 0.75). A zero
                        // skin size gives infinity or NaN rather than an exception.
                        pObject.pTexVerts[i].setValue((float)this.m_pTexCoords[i].u / this.m_Header.skinWidth,
                            1.0f - ((float)this.m_pTexCoords[i].v / this.m_Header.skinHeight), 0.0f);  // The 1.0 - v is to flip the texture over
                    }

                    for (i = 0; i < pObject.numOfFaces; i++)
                    {
                        pObject.pFaces[i] = new tFace();

                        pObject.pFaces[i].vertIndex[0] = this.m_pTriangles[i].vertexIndices[0];
                        pObject.pFaces[i].vertIndex[1] = this.m_pTriangles[i].vertexIndices[1];
                        pObject.pFaces[i].vertIndex[2] = this.m_pTriangles[i].vertexIndices[2];
                        pObject.pFaces[i].coordIndex[0] = this.m_pTriangles[i].textureIndices[0];
                        pObject.pFaces[i].coordIndex[1] = this.m_pTriangles[i].textureIndices[1];
                        pObject.pFaces[i].coordIndex[2] = this.m_pTriangles[i].textureIndices[2];
                    }

                    pModel.pObject.Add(pObject);
                }
            }
        }


        /////////**** CleanUp ******///////////
        /////
        ///// This cleans up all of the member variables and file pointer
        /////
        /////////**** CleanUp ******///////////

        private void CleanUp()
        {
            // Make sure our file pointer is valid and close the file
            if (this.m_FilePointer != null)
                m_FilePointer.Close();

            // Free all our dynamic memory
            if (this.m_pSkins != null)
                this.m_pSkins = null;

            if (this.m_pTexCoords != null)
                this.m_pTexCoords = null;

            if (this.m_pTriangles != null)
                this.m_pTriangles = null;

            if (this.m_pFrames != null)
                this.m_pFrames = null;
        }

    }

}
