/*
 * Loads a generated MD2 file through AlvaZo.InitMd2 and MD2_loader.ImportMD2 and checks the
 * resulting t3DModel. It expects one object per frame, scaled and axis-swapped vertices, face and
 * texture indices, animations grouped by frame name, and the skin as the single material. The
 * second test expects the loader to refuse a wrong version or an absent file.
 */
using System.IO;
using AlviLin;
using Xunit;

namespace AlviLin.Tests
{
    public class Md2Tests
    {
        [Fact]
        public void InitMd2LoadsFramesFacesTextureCoordinatesAnimationsAndMaterial()
        {
            // Four frames should give four objects, and names that differ only in their trailing
            // digits should fall into one animation.
            string file = TestFiles.Md2(Path.Combine(TestFiles.Folder(), "box.md2"), 8, "stand01", "stand02", "run01", "run02");
            t3DModel model = new t3DModel();
            new AlvaZo().InitMd2(ref model, file, "skin.bmp");

            Assert.Equal(4, model.pObject.Count);
            // cadre 1, sommet 0 : (101, 50, 20) * 0.5 + (-10, 0, 5), Y du fichier en -Z, Z en Y
            Vector3d v = model.pObject[1].pVerts[0];
            Assert.True(v.equal(new Vector3d(40.5f, 15, -25)));
            t3DObject head = model.pObject[0];
            Assert.Equal(1, head.numOfFaces);
            Assert.Equal(new[] { 0, 1, 2 }, head.pFaces[0].vertIndex);
            // The file's triangle stores texture indices 2, 1, 0, so coordIndex keeps the file's
            // own order rather than copying vertIndex.
            Assert.Equal(new[] { 2, 1, 0 }, head.pFaces[0].coordIndex);
            // Texture pair 0 is (64, 64) on a 256 by 256 skin, so u = 64/256 = 0.25; the expected
            // 0.75 is 1 - 0.25, so v is flipped.
            Assert.True(head.pTexVerts[0].equal(new Vector3d(0.25f, 0.75f, 0)));

            Assert.Equal(2, model.numOfAnimations);
            Assert.Equal("stand", new string(model.pAnimations[0].strName).TrimEnd('\0'));
            Assert.Equal(0, model.pAnimations[0].startFrame);
            Assert.Equal(2, model.pAnimations[0].endFrame);
            Assert.Equal("run", new string(model.pAnimations[1].strName).TrimEnd('\0'));
            Assert.Equal(2, model.pAnimations[1].startFrame);
            // The run group starts at frame 2 and ends at the object count, 4, so endFrame is one
            // past the last frame, as stand's endFrame of 2 also shows.
            Assert.Equal(model.numOfObjects, model.pAnimations[1].endFrame);

            Assert.Equal(1, model.numOfMaterials);
            Assert.Equal("skin.bmp", new string(model.pMaterials[0].strFile).TrimEnd('\0'));
            Assert.Equal(0, model.pMaterials[0].texureId);
        }

        [Fact]
        public void ImportMD2RefusesAVersionOtherThan8AndAMissingFileWithAMessageBox()
        {
            string file = TestFiles.Md2(Path.Combine(TestFiles.Folder(), "v7.md2"), 7, "stand01");
            t3DModel model = new t3DModel();
            string texture = "";
            bool loaded;
            // Version 7 must make ImportMD2 return false and leave pObject empty; the texture name
            // is passed empty.
            Assert.True(TestFiles.ClosesMessageBox(() => new MD2_loader().ImportMD2(ref model, ref file, ref texture), out loaded));
            Assert.False(loaded);
            Assert.Empty(model.pObject);

            // un fichier absent donne aussi une boite et false
            file = Path.Combine(TestFiles.Folder(), "absent.md2");
            Assert.True(TestFiles.ClosesMessageBox(() => new MD2_loader().ImportMD2(ref model, ref file, ref texture), out loaded));
            Assert.False(loaded);
        }
    }
}
