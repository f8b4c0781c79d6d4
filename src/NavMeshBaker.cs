/*
 * On start this builds a nav mesh for each object in StartSurfaces. Each object passed to
 * BakeTheNav must carry a NavMeshSurface.
 */
using UnityEngine;
using UnityEngine.AI;

public class NavMeshBaker : MonoBehaviour
{

    // Surfaces to bake.
    public GameObject[] StartSurfaces;

    private void Start()
    {
        BakeTheNav(StartSurfaces);
    }

    public void BakeTheNav(GameObject[] SurfacesToBake)
    {
        for (int a = 0; a < SurfacesToBake.Length; a++) 
        { 
            SurfacesToBake[a].GetComponent<NavMeshSurface>().BuildNavMesh(); 
        }
    }
}
