/*
 * Holds a three-component float vector in a private array and provides the arithmetic and geometry
 * built on it: cross and dot products, normalization, distances, a cubic Bezier point, and plane,
 * polygon and sphere collision tests. Most operations return new vectors, while normalize,
 * setValue and the X, Y and Z setters change this one in place. The collision methods chain
 * together: a plane normal is built from the first three polygon vertices, planeDistance gives the
 * plane constant D, and the signed distance N·P + D decides which side a point or sphere is on.
 * insidePolygon or the edge test then checks the polygon itself. Many of these methods use only
 * their arguments and ignore this.
 */
using System;

namespace AlviLin
{
    public class Vector3d
    {
        /// <summary>
        /// Indices 0, 1 and 2 hold X, Y and Z; every constructor makes the array length 3.
        /// </summary>
        private float[] t;//~vector de 3 reels

       
        /**
         * 
         * Constructeur de l'objet Vector3d par défaut!
         * 
         */
        public Vector3d()
        {
            t = new float[3];

            for(int i=0; i<3; i++)
            {
                t[i] = 0; // initialisation de toutes les valeurs à 0
            }
        }

        /// <summary>
        /// Copies the three values, so later changes to vec do not reach the new vector.
        /// </summary>
        public Vector3d(Vector3d vec)
        {
            t = new float[3];

            for(int i=0; i<3; i++)
            {
                t[i] = vec.t[i];// copie des valeurs du vecteur passé en paramètre
            }
        }
        public Vector3d(float xx, float yy, float zz)
        {
            t = new float[3];
            //On rempli avec les valeurs passés en paramètre
            t[0]= xx;
            t[1]= yy;
            t[2]= zz;
        }

        /// <summary>
        /// Returns the Euclidean length; for example (3,4,0) gives 5.
        /// </summary>
        protected float magnitude()
        { //Calcul de la magnitude du vecteur (sa norme)
            return (float) System.Math.Sqrt ((t[0]*t[0] + t[1]*t[1] + t[2]*t[2]));
        }

        /**
         * Getters / Setters et outils de recupération de données
         **/
        public float[] getValue()
        {
            // Returns the backing array itself, not a copy, so writing into it changes this
            // vector.
            return t;
        }

        //surchargement pour passer les valeurs en parametres
        public void setValue(float xx, float yy, float zz)
        {
            t[0] = xx;
            t[1] = yy;
            t[2] = zz;
        }
        public Vector3d setValue(Vector3d vec)
        {
            t[0] = vec.t[0];
            t[1] = vec.t[1];
            t[2] = vec.t[2];
            // Copies vec into this vector but returns a separate copy rather than this, so changes
            // to the result do not reach this vector.
            return new Vector3d(this);
        }

        public Vector3d crossProduct(Vector3d vec)
        {//produit vectoriel (Croix) de 2 vecteurs 
            // Components follow the right-hand rule; for example (1,0,0) x (0,1,0) gives (0*0-0*1,
            // 0*0-1*0, 1*1-0*0) = (0,0,1).
            return new Vector3d(t[1] * vec.t[2] - t[2] * vec.t[1],t[2] * vec.t[0] - t[0] * vec.t[2],t[0] * vec.t[1] - t[1] * vec.t[0]);
        }

        public float dotProduct(Vector3d V2)
        {//produit scalaire (Point) de 2 vecteurs
            return (X * V2.X + Y * V2.Y + Z * V2.Z);
        }

        public void normalize()
        {//normalisation du vecteur (pour avoir un vecteur de norme 1)
            float vecMagnitude = this.magnitude();

            // A zero vector is left as it is instead of being divided by zero.
            if( vecMagnitude != 0 )
            {
                X /= vecMagnitude;
                Y /= vecMagnitude;
                Z /= vecMagnitude;
            }
        }

        public Vector3d normal(Vector3d vec)
        { // donne le vecteur normal entre 2 vecteurs
            Vector3d cross = crossProduct(vec);
            float magnitude = cross.magnitude();
            // When the two vectors are parallel, or one is zero, the cross product is zero;
            // dividing by 1 then returns that zero vector instead of NaN components.
            if(magnitude == 0.0f)
            {
                magnitude = 1.0f;
            }
            
            cross.t[0] /= magnitude;
            cross.t[1] /= magnitude;
            cross.t[2] /= magnitude;
            
            return cross;
        }

        public float distance(Vector3d v)
        {
            return (float) System.Math.Sqrt((v.X - X) *(v.X - X) + (v.Y - Y) * (v.Y - Y) + (v.Z - Z) * (v.Z - Z));
        }

        /// <summary>
        /// Projects vPoint onto the segment from vA to vB and clamps to its ends, returning vA or
        /// vB themselves, not copies, when clamped. For example, vA=(0,0,0), vB=(10,0,0) and
        /// vPoint=(3,4,0) give d=3 and return (3,0,0), while vPoint=(-2,1,0) gives d=-2 and returns
        /// vA.
        /// </summary>
        public Vector3d closestPointOnLine(Vector3d vA, Vector3d vB, Vector3d vPoint)
        {
            Vector3d vVector1 = vPoint.vector(vA);
            Vector3d vVector2 = vB.vector(vA);
           
            // Once normalized, the dot product below is the projected length along the segment in
            // the same units as dist; if vA equals vB the direction stays zero, d is 0 and vA is
            // returned.
            vVector2.normalize();
            
            float dist = vA.distance(vB);
            float d = vVector2.dotProduct(vVector1);
            
            if(d <= 0) return vA;
            if(d >= dist) return vB;

            Vector3d vPointOnLine = new Vector3d(vVector2.X * d, vVector2.Y * d, vVector2.Z * d);
            Vector3d vClosestPoint = vA.add(vPointOnLine);

            return vClosestPoint;
        }

        public Vector3d vector(Vector3d vPoint2)
        { // vecteur entre 2 points 
            return new Vector3d(this.t[0] - vPoint2.t[0], this.t[1] - vPoint2.t[1], this.t[2] - vPoint2.t[2]);
        }

        /// <summary>
        /// this is taken as the plane normal and Point as a point on the plane; the result is D in
        /// N·X + D = 0, so normal (0,1,0) through (5,2,7) gives -2.
        /// </summary>
        public float planeDistance(Vector3d Point)
        {
            return -((X * Point.X)+ (Y * Point.Y)+ (Z * Point.Z)); // on referme le calcul du plane
        }

        public bool intersectedPlane(Vector3d[] vPoly, Vector3d[] vLine, ref Vector3d vNormal, ref float originDistance)
        {
            float distance1 = 0, distance2 = 0;
            // The normal is (p0-p2) x (p0-p1), so vPoly needs at least three points, and their
            // winding decides which side counts as positive.
            vNormal = vPoly[0].vector(vPoly[2]).crossProduct(vPoly[0].vector(vPoly[1]));
            vNormal.normalize();
            originDistance = vNormal.planeDistance(vPoly[0]);

            distance1 = ((vNormal.X * vLine[0].X) + (vNormal.Y * vLine[0].Y) + (vNormal.Z * vLine[0].Z)) + originDistance;
            distance2 = ((vNormal.X * vLine[1].X) + (vNormal.Y * vLine[1].Y) + (vNormal.Z * vLine[1].Z)) + originDistance;
            
            // Only endpoints strictly on opposite sides give true; an endpoint lying on the plane
            // makes the product 0 and counts as no crossing. vNormal and originDistance are set in
            // both cases.
            if(distance1 * distance2 >= 0)
            {
                return false;
            }
            return true;
        }

        public Vector3d intersectionPoint(Vector3d vNormal, Vector3d[] vLine, double distance)
        {
            Vector3d vPoint = new Vector3d();
            Vector3d vLineDir;
            double Numerator = 0.0, Denominator = 0.0, dist = 0.0;
            
            // The direction runs from vLine[1] toward vLine[0]; the sign of dist accounts for
            // this.
            vLineDir = vLine[0].vector(vLine[1]);
            vLineDir.normalize();

            Numerator = -(vNormal.X * vLine[0].X + vNormal.Y * vLine[0].Y + vNormal.Z * vLine[0].Z + distance);

            Denominator = vNormal.dotProduct(vLineDir);
            
            // A line parallel to the plane has no single crossing, so the first endpoint itself is
            // returned.
            if(Denominator == 0.0)
            {
                return vLine[0];
            }

            // Example: plane y=0 (normal (0,1,0), distance 0) and a line from (0,2,0) to (0,-2,0)
            // give direction (0,1,0), Numerator -2, Denominator 1, dist -2 and the point (0,0,0).
            dist = Numerator / Denominator;

            vPoint.X = (float) (vLine[0].X + (vLineDir.X * dist));
            vPoint.Y = (float) (vLine[0].Y + (vLineDir.Y * dist));
            vPoint.Z = (float) (vLine[0].Z + (vLineDir.Z * dist));

            return vPoint;
        }

        /// <summary>
        /// Sums the angle each edge subtends at vIntersection; for a point inside a convex polygon
        /// and in its plane these add to 2π, and 0.99 of that, about 6.22 rad, is accepted to allow
        /// for rounding. A point on a vertex makes a zero-length vector, the angle becomes NaN and
        /// the test returns false.
        /// </summary>
        public bool insidePolygon(Vector3d vIntersection, Vector3d[] Poly, long verticeCount)
        {
            double MATCH_FACTOR = 0.99;
            double Angle = 0.0;
            Vector3d vA, vB;

            for(int i=0; i<verticeCount; i++)
            {
                vA = vIntersection.vector(Poly[i]);
                // The modulo closes the polygon by pairing the last vertex with the first.
                vB = vIntersection.vector(Poly[(i+1) % verticeCount]);
                Angle += vA.angleBetweenVectors(vB);
            }
            if(Angle >= 2 * Math.PI * MATCH_FACTOR)
            {
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// The crossing point is computed only after the plane test passes, and both tests must
        /// pass for true.
        /// </summary>
        public bool intersectedPolygon(Vector3d[] vPoly, Vector3d[] vLine, int verticeCount)
        {
            Vector3d vNormal = new Vector3d();
            float originDistance = 0;

            if(!intersectedPlane(vPoly, vLine, ref vNormal, ref originDistance))
            {
                return false;// plus intéréssant qu'un else test ;)
            }

            Vector3d vIntersection = intersectionPoint(vNormal, vLine, originDistance);
            if(insidePolygon(vIntersection, vPoly, verticeCount))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns 1 when the center is closer to the plane than radius, 2 when it is at least
        /// radius away on the normal's side, and 0 otherwise; distance receives the signed
        /// distance. With normal (0,1,0) through the origin and radius 1, a center at y=3 gives 2,
        /// y=0.5 gives 1 and y=-3 gives 0.
        /// </summary>
        public int classifySphere(Vector3d vCenter, Vector3d vNormal, Vector3d vPoint, float radius, ref float distance)
        {
            float d = vNormal.planeDistance(vPoint);
        
            distance = vNormal.X * vCenter.X + vNormal.Y * vCenter.Y + vNormal.Z * vCenter.Z + d;

            if(Math.Abs(distance) < radius)
            {
                return 1; // intersect
            }
            else if(distance >= radius)
            {
                return 2; //in front
            }

            return 0; //back
        }

        public bool edgeSphereCollision(Vector3d vCenter, Vector3d[] vPolygon, int vertexCount, float radius) 
        {
            Vector3d vPoint;

            // Each edge is tested, including the one from the last vertex back to the first; a hit
            // needs a distance strictly below radius.
            for(int i=0; i<vertexCount; i++)
            {
                vPoint = closestPointOnLine(vPolygon[i], vPolygon[(i+1)%vertexCount], vCenter);

                float d = vPoint.distance(vCenter);
                
                if(d<radius)
                {
                    return true;
                }
            }
            return false;
        }

        public bool spherePolygonCollision(Vector3d[] vPolygon, Vector3d vCenter, int vertexCount, float radius)
        {
            Vector3d vNormal = vPolygon[0].vector(vPolygon[2]).crossProduct(vPolygon[0].vector(vPolygon[1]));
            vNormal.normalize();

            float d = 0;
            int classification = classifySphere(vCenter, vNormal, vPolygon[0], radius, ref d);

            // Only a sphere that straddles the plane is tested further; a sphere wholly in front
            // of or behind it is reported as not colliding.
            if(classification == 1) //INTERSECTS
            {
                Vector3d vOffset = new Vector3d(vNormal.X * d, vNormal.Y * d, vNormal.Z * d);
                // Subtracting normal*d moves the center onto the plane; center (2,0.5,1) with
                // normal (0,1,0) and d 0.5 gives (2,0,1).
                Vector3d vPosition = vCenter.vector(vOffset);
                if(insidePolygon(vPosition, vPolygon, vertexCount))
                {
                    return true;
                }
                else 
                {
                    // When the projected center lies outside the polygon, the sphere can still
                    // touch it through an edge.
                    if(edgeSphereCollision(vCenter, vPolygon, vertexCount, radius))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Gives the shift along the normal that moves the sphere off the plane on the side its
        /// center is on. With radius 1, distance 0.4 gives normal*0.6 and distance -0.4 gives
        /// normal*-0.6; a distance of exactly 0 takes the second branch and gives normal*-1.
        /// </summary>
        public Vector3d GetCollisionOffset(Vector3d vNormal, float radius, float distance)
        {
            Vector3d vOffset;

            if(distance > 0)
            {
                float distanceOver = radius - distance;
                vOffset = new Vector3d(vNormal.X * distanceOver, vNormal.Y * distanceOver, vNormal.Z * distanceOver);
                
            }
            else
            {
                float distanceOver = radius + distance;
                vOffset = new Vector3d(vNormal.X * -distanceOver, vNormal.Y * -distanceOver, vNormal.Z * -distanceOver);
            }
            
            return vOffset;
        }

        /// <summary>
        /// The result runs from 0 to π; if either vector has zero length the division is 0/0 and
        /// the angle is NaN.
        /// </summary>
        public double angleBetweenVectors(Vector3d Vector2)
        {
            float dotProduct = this.dotProduct(Vector2);    // Get the dot product of the vectors
            
            float vectorsMagnitude = this.magnitude() * Vector2.magnitude();// Get the product of both of the vectors magnitudes

            double angle = Math.Acos(dotProduct / vectorsMagnitude); // Get the angle in radians between the 2 vectors        

            return angle;  // Return the angle in radians
        }

        /// <summary>
        /// Cubic Bezier point with this as the first control point: time 0 returns this, time 1
        /// returns p4, and at time 0.5 the weights are 0.125, 0.375, 0.375 and 0.125.
        /// </summary>
        public Vector3d pointOnCurve(Vector3d p2, Vector3d p3, Vector3d p4, float time)
        {
            float t1 = 1.0f - time;
            float t1_sq = t1 * t1;
            float t1_cube = t1_sq * t1;
            float time_sq = time * time;
            float time_cube = time_sq * time; 
                                                                // Return value = t1^3 * P1 + 3*t*t1^2*P2 +
                                                                //      3*t^2*t1*P3 + t*t*t*P4; where P1..P4 are
                                                                //      the control points and t1 = (1 - t)
            return new Vector3d((t1_cube * this.t[0]) + (3 * time * t1_sq * p2.t[0]) + (3 * time_sq * t1 * p3.t[0]) + (time_cube * p4.t[0]),
                                     (t1_cube * this.t[1]) + (3 * time * t1_sq * p2.t[1]) + (3 * time_sq * t1 * p3.t[1]) + (time_cube * p4.t[1]),
                                     (t1_cube * this.t[2]) + (3 * time * t1_sq * p2.t[2]) + (3 * time_sq * t1 * p3.t[2]) + (time_cube * p4.t[2]));
        }

        /// <summary>
        /// Exact float comparison of each component, with no tolerance.
        /// </summary>
        public bool equal(Vector3d vec)
        {
            // Compare the Vector3d
            if(t[0] == vec.t[0] && t[1] == vec.t[1] && t[2] == vec.t[2])
            {
                // If they are equal, return TRUE
                return true;
            }
            
            return false;
        }

        /// <summary>
        /// Compares lengths only: negative when this is shorter, positive when it is longer, and 0
        /// for equal lengths even in different directions.
        /// </summary>
        public float compareTo(Vector3d vec)
        {
            return this.magnitude() - vec.magnitude();
        }

        public Vector3d add(Vector3d vec)
        {
            return new Vector3d(t[0]+vec.t[0],t[1]+vec.t[1],t[2]+vec.t[2]);
        }

        public Vector3d minus(Vector3d vec)
        {
            // Gives the same result as vector(vec).
            return new Vector3d(t[0]-vec.t[0],t[1]-vec.t[1],t[2]-vec.t[2]);
        }

        /// <summary>
        /// X, Y and Z read and write the backing array directly, so their writes also show up in
        /// any array obtained from getValue.
        /// </summary>
        public float X
        {
            get
            {
                return t[0];
            }
            set 
            {
                t[0] = value;
            }
        }

        public float Y
        {
            get
            {
                return t[1];
            }
            set 
            {
                t[1] = value;
            }
        }

        public float Z
        {
            get
            {
                return t[2];
            }
            set 
            {
                t[2] = value;
            }
        }
    }
}
