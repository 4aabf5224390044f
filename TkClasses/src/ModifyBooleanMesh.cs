/*
 * Pushes a boolean operand's vertices off the faces of a main mesh. The main mesh's triangle
 * planes are gathered with coincident duplicates dropped, and each operand vertex within tol of a
 * plane is moved along that plane's normal. The results are then built into a new mesh.
 */
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TkClasses
{
    public class ModifyBooleanMesh
    {
        //fudamemtais
        Mesh mainMesh = null;
        Mesh booleanMesh = null;

        public ModifyBooleanMesh(Mesh mainMesh, Mesh booleanMesh)
        { this.mainMesh = mainMesh; this.booleanMesh = booleanMesh; }

        public Mesh NewBooleanMesh(double moveDist = 0.1, double tol = 0.1)
        {
            List<Plane> listPlanos = new List<Plane>();
            //listas os planos dos triangulos
            for (int i = 0; i < mainMesh.Triangles.Length; i++)
            {
                IndexTriangle it = mainMesh.Triangles[i];
                Plane pl = new Plane(mainMesh.Vertices[it.V1], mainMesh.Vertices[it.V2], mainMesh.Vertices[it.V3]);
                // Coplanar triangles share one plane entry, with 0.1 as the coincidence tolerance.
                if (!ListaContainsPlano(listPlanos, pl))
                    listPlanos.Add(pl);
            }
            //testa cada vert do boolean mesh
            for (int l = 0; l < booleanMesh.Vertices.Length; l++)
            {
                Point3D vert = booleanMesh.Vertices[l];
                foreach (Plane pl in listPlanos)
                {
                    // A vertex near several planes moves once per plane, and later planes test the
                    // already moved point. Example: 0.05 from a face with moveDist 0.1 moves 0.1
                    // along the normal.
                    if (Math.Abs(vert.DistanceTo(pl)) < tol)
                    {
                        Vector3D dir = (Vector3D)pl.AxisZ.Clone(); dir.Normalize();
                        // Translates the point object held in the operand mesh itself, so the
                        // input mesh changes too.
                        vert.TransformBy(new Translation(dir * moveDist));
                    }
                }
            }
            Mesh booleanMeshClone = new Mesh(booleanMesh.Vertices.ToList(), booleanMesh.Triangles.ToList());
            return booleanMeshClone;
        }
        bool ListaContainsPlano(List<Plane>listFaces, Plane plano)
        {
            foreach (Plane pl in listFaces)
            {
                if (TsGeometry.PlanosCoincidentes(pl, plano, 0.1))
                    return true;
            }
            return false;
        }

    }
}
