/*
 * Groups a position, a normal and a texture mapping for one vertex; the three-argument constructor
 * copies the two vectors, while setValue stores the given objects themselves and returns this for
 * chaining.
 */
namespace AlviLin
{
    public class Vertice
    {
        public Vector3d vertex;
        public Vector3d normale;
        public Mapping mapping;
        
        public Vertice()
        {
            vertex = new Vector3d();
            normale = new Vector3d();
            mapping = new Mapping();
        }

        public Vertice(Vector3d p, Vector3d n, Mapping m)
        {
            vertex = new Vector3d(p);
            normale = new Vector3d(n);
            mapping = new Mapping(m);
        }

        public Vertice setValue(Vector3d p, Vector3d n, Mapping m)
        {
            vertex = p;
            normale = n;
            mapping = m;

            return this;
        }
    }
}
