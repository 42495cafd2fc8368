/*
 * Runs xUnit checks on the geometry helpers. A Cube subclass exposes the generated vertex list, so
 * the test can check the triangle count, the shared unit normals and that each vertex lies on the
 * face its normal points to. The closest-point test covers a projection that falls inside a
 * segment and clamping at both ends. The sphere-polygon test covers hits through the inside and
 * near an edge, and misses above the plane and beyond the edge.
 */
using System.Collections;
using AlviLin;
using Xunit;

namespace AlviLin.Tests
{
    public class GeometryTests
    {
        /// <summary>
        /// Derives from Cube only to read its protected vertices list. The constructor fixes 1, 2,
        /// 3, which the test treats as half extents along x, y and z.
        /// </summary>
        class CubeList : Cube
        {
            public CubeList(int precision) : base(1, 2, 3, precision) { }
            public ArrayList List { get { return vertices; } }
        }

        [Fact]
        public void CubeTrianglesLieOnTheirFaceWithOutwardUnitNormals()
        {
            float[] half = { 1, 2, 3 };
            CubeList cube = new CubeList(2);
            // The list holds three entries per triangle and 12 triangles per precision squared, so
            // precision 2 gives 2*2*12*3 = 144.
            Assert.Equal(2 * 2 * 12 * 3, cube.List.Count);
            for (int i = 0; i < cube.List.Count; i += 3)
            {
                Vertice a = (Vertice)cube.List[i], b = (Vertice)cube.List[i + 1], c = (Vertice)cube.List[i + 2];
                Assert.True(a.normale.equal(b.normale) && a.normale.equal(c.normale));
                // The first nonzero normal component names the face axis. For example, a normal
                // (0, -1, 0) gives axis 1, so every vertex must satisfy y * -1 = 2, that is y =
                // -2.
                int axis = a.normale.X != 0 ? 0 : a.normale.Y != 0 ? 1 : 2;
                Assert.Equal(1f, System.Math.Abs(a.normale.getValue()[axis]));
                // chaque sommet est sur la face vers laquelle pointe la normale
                foreach (Vertice v in new[] { a, b, c })
                    Assert.Equal(half[axis], v.vertex.getValue()[axis] * a.normale.getValue()[axis], 4);
            }
            // Precision 0 is expected to give 36 entries, the same 12 triangles that precision 1
            // gives by the formula above.
            Assert.Equal(36, new CubeList(0).List.Count);
        }

        [Fact]
        public void ClosestPointOnSegmentInsideAndClampedAtBothEnds()
        {
            Vector3d a = new Vector3d(0, 0, 0), b = new Vector3d(10, 0, 0), v = new Vector3d();
            Assert.True(v.closestPointOnLine(a, b, new Vector3d(3, 5, 0)).equal(new Vector3d(3, 0, 0)));
            // Assert.Same requires the clamped result to be the endpoint instance itself, not an
            // equal copy.
            Assert.Same(a, v.closestPointOnLine(a, b, new Vector3d(-4, 1, 0)));
            Assert.Same(b, v.closestPointOnLine(a, b, new Vector3d(14, 1, 0)));
        }

        [Fact]
        public void SphereHitsPolygonThroughItsInsideAndItsEdgeButNotApart()
        {
            Vector3d[] triangle = { new Vector3d(0, 0, 0), new Vector3d(10, 0, 0), new Vector3d(0, 10, 0) };
            Vector3d v = new Vector3d();
            // The last argument, 1, separates the edge cases. At y = -0.5 the centre is about 0.54
            // from the edge y = 0 and hits. At y = -1.5 it is about 1.51 away and misses. At z = 3
            // the centre lies 3 above the plane and misses.
            Assert.True(v.spherePolygonCollision(triangle, new Vector3d(2, 2, 0.2f), 3, 1));
            Assert.True(v.spherePolygonCollision(triangle, new Vector3d(2, -0.5f, 0.2f), 3, 1));
            Assert.False(v.spherePolygonCollision(triangle, new Vector3d(2, 2, 3), 3, 1));
            Assert.False(v.spherePolygonCollision(triangle, new Vector3d(2, -1.5f, 0.2f), 3, 1));
        }
    }
}
