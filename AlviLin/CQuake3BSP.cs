namespace AlviLin;

using System;
using System.IO;
using System.Windows.Forms;
using CsGL.OpenGL;

// Une face de la carte : type 1 = polygone simple, le seul que AlvaZo.Draw dessine.
public class tBSPFace
{
    public int textureID;       // indice dans m_textures
    public int type;            // 1 polygone, 2 patch, 3 maillage, 4 billboard
    public int startVertIndex;  // premier sommet dans m_pVerts
    public int numOfVerts;      // nombre de sommets de la face
    public Vector3d vNormal;    // normale de la face

    /// <summary>
    /// Un enregistrement de face fait 104 octets ; k avance de 104.
    /// </summary>
    public void setValeur(byte[] tab, ref int k)
    {
        this.textureID = BitConverter.ToInt32(tab, k);
        this.type = BitConverter.ToInt32(tab, k + 8);
        this.startVertIndex = BitConverter.ToInt32(tab, k + 12);
        this.numOfVerts = BitConverter.ToInt32(tab, k + 16);
        // la normale suit lightmapID, lMapCorner, lMapSize, lMapPos et lMapVecs
        this.vNormal = CQuake3BSP.convertion(tab, k + 84);
        k = k + 104;
    }
}

// Un sommet de la carte : position et coordonnee de texture.
public class tBSPVertex
{
    public Vector3d vPosition;
    public Mapping vTextureCoord;

    /// <summary>
    /// Un enregistrement de sommet fait 44 octets ; k avance de 44.
    /// </summary>
    public void setValeur(byte[] tab, ref int k)
    {
        this.vPosition = CQuake3BSP.convertion(tab, k);
        this.vTextureCoord = new Mapping(BitConverter.ToSingle(tab, k + 12), BitConverter.ToSingle(tab, k + 16));
        k = k + 44;
    }
}

// Carte chargee d'un fichier BSP de Quake 3 (IBSP version 46).
public class CQuake3BSP
{
    public const int kTextures = 1;     // lumps utilises
    public const int kVertices = 10;
    public const int kFaces = 13;
    public const int kMaxLumps = 17;

    public int m_numOfFaces;
    public tBSPFace[] m_pFaces;
    public tBSPVertex[] m_pVerts;
    public OpenGLTexture2D[] m_textures;   // null la ou l'image manque

    private FileStream m_FilePointer = null;
    private int[] m_lumps;                  // offset puis longueur de chaque lump

    /// <summary>
    /// Charge la carte ; les textures demandent le contexte GL de la vue.
    /// </summary>
    public bool LoadBSP(string strFileName)
    {
        m_FilePointer = File.Open(strFileName, FileMode.Open, FileAccess.Read);

        // entete : "IBSP", la version, puis 17 lumps (offset, longueur)
        byte[] header = new byte[8 + kMaxLumps * 8];
        m_FilePointer.Read(header, 0, header.Length);
        if (header[0] != 'I' || header[1] != 'B' || header[2] != 'S' || header[3] != 'P'
            || BitConverter.ToInt32(header, 4) != 46)
        {
            string tmp = "Invalid file format (not IBSP version 46): " + strFileName;
            MessageBox.Show(tmp,
                "Error",
                MessageBoxButtons.OK,
                MessageBoxIcon.Warning);

            m_FilePointer.Close();
            return false;
        }
        m_lumps = new int[kMaxLumps * 2];
        for (int i = 0; i < m_lumps.Length; i++)
            m_lumps[i] = BitConverter.ToInt32(header, 8 + i * 4);

        // sommets
        byte[] tab = ReadLump(kVertices);
        m_pVerts = new tBSPVertex[tab.Length / 44];
        int k = 0;
        for (int i = 0; i < m_pVerts.Length; i++)
        {
            m_pVerts[i] = new tBSPVertex();
            m_pVerts[i].setValeur(tab, ref k);
        }

        // faces
        tab = ReadLump(kFaces);
        m_numOfFaces = tab.Length / 104;
        m_pFaces = new tBSPFace[m_numOfFaces];
        k = 0;
        for (int i = 0; i < m_numOfFaces; i++)
        {
            m_pFaces[i] = new tBSPFace();
            m_pFaces[i].setValeur(tab, ref k);
        }

        // textures : un nom de 64 octets par enregistrement de 72, l'image est cherchee a cote de la carte
        tab = ReadLump(kTextures);
        m_textures = new OpenGLTexture2D[tab.Length / 72];
        string dossier = Path.GetDirectoryName(Path.GetFullPath(strFileName));
        for (int i = 0; i < m_textures.Length; i++)
        {
            string nom = System.Text.Encoding.ASCII.GetString(tab, i * 72, 64).TrimEnd('\0');
            foreach (string ext in new string[] { ".jpg", ".bmp" })
            {
                string fichier = Path.Combine(dossier, nom + ext);
                if (m_textures[i] == null && File.Exists(fichier))
                    m_textures[i] = new OpenGLTexture2D(fichier);
            }
        }

        m_FilePointer.Close();
        return true;
    }

    private byte[] ReadLump(int lump)
    {
        byte[] tab = new byte[m_lumps[lump * 2 + 1]];
        m_FilePointer.Seek(m_lumps[lump * 2], SeekOrigin.Begin);
        m_FilePointer.Read(tab, 0, tab.Length);
        return tab;
    }

    /// <summary>
    /// Lit 3 reels ; le Z du fichier est en haut : Y du fichier devient -Z, Z devient Y,
    /// comme les sommets du modele MD2.
    /// </summary>
    internal static Vector3d convertion(byte[] tab, int k)
    {
        return new Vector3d(BitConverter.ToSingle(tab, k), BitConverter.ToSingle(tab, k + 8),
            -BitConverter.ToSingle(tab, k + 4));
    }
}
