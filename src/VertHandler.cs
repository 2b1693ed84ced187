using UnityEngine;
using System.Collections.Generic; // Needed to use List.

/// <summary>
/// Places one child handle per mesh vertex and keeps the mesh shaped to them. Index i in handles
/// matches index i in verts, and the SetNHole/SetNBridge presets depend on that order.
/// </summary>
public class VertHandler : MonoBehaviour
{
    //use mesh as shared private
    Mesh mesh;

    //vertices of the mesh
    Vector3[] verts;

    //set vector for new position
    Vector3 vertPos;

    //List of handles
    [SerializeField]
    List<GameObject> handles = new List<GameObject>();
   

    //on enable, place a handle object at every vertex
    void OnEnable()
    {
        //clear the list of handles before using it!!
        handles.Clear();

        // Get the mesh from the mesh filter.
        mesh = GetComponent<MeshFilter>().mesh;

        // set number of the items in  the array to be the same as number of the vertecies
        verts = mesh.vertices;
        // The counter gives each handle its vertex index as its name, and it matches the position
        // in the handles list because both grow together.
        int i = 0;
        //looping trough every vertex inside of the mesh
        foreach (Vector3 vertex in verts)
        {

            //converting vertex position to normal(not lossyScale) world position, to put new objects in right place
            vertPos = transform.TransformPoint(vertex);

            //create a new handle object
            GameObject itemHandle = new GameObject();
            // The handle is parented after its world position is set, and parenting keeps that
            // world position. Its localPosition then lands in the mesh's own space, which is the
            // space that verts uses.
            itemHandle.transform.localScale = Vector3.one;

            //position every handle item inside of world position of the mesh
            itemHandle.transform.position = vertPos;

            //make every object child of the OHT component(object with mesh effect attached to)
            itemHandle.transform.parent = transform;

            //rename newly created items to match their vertex index inside of mesh
            itemHandle.name = i.ToString();
            handles.Add(itemHandle);

            //number index up
            i++;
        }

    }

    //On disable, destroy all objects, so it can be reatacheddd
    void OnDisable()
    {
        //destroy any handles that's in list
        foreach (GameObject handle in handles)
        {
            // Every handle is destroyed when disabled, and OnEnable clears the list and builds a
            // new set. Toggling the component therefore never leaves duplicate markers behind.
            DestroyImmediate(handle);
        }
    }

    /// <summary>
    /// The hole presets keep a vertex's x and y and set its local z to 0.00105. The hard-coded
    /// indices only work for a mesh with at least that many vertices in this exact order.
    /// </summary>
    public void Set1Hole()
    {
        //deformation of vertecies based on their handle position from/for Set1Hole

        //922 820
        handles[922].transform.localPosition = new Vector3(verts[922].x, verts[922].y, 0.00105f);
        handles[820].transform.localPosition = new Vector3(verts[820].x, verts[820].y, 0.00105f);

        // The handle is moved first and then read back, so the vertex and its handle agree. If
        // only verts changed, Update would copy the old handle position over it on the next frame.
        verts[922] = handles[922].transform.localPosition;
        verts[820] = handles[820].transform.localPosition;


        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        // Normals are recalculated after the vertices are assigned, so lighting follows the moved
        // points.
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set2Hole()
    {
        //deformation of vertecies based on their handle position from/for Set2Hole

        //933  804
        handles[933].transform.localPosition = new Vector3(verts[933].x, verts[933].y, 0.00105f);
        // Both vertices get the same z, which keeps the pair level with each other.
        handles[804].transform.localPosition = new Vector3(verts[804].x, verts[804].y, 0.00105f);

        verts[933] = handles[933].transform.localPosition;
        verts[804] = handles[804].transform.localPosition;

        

        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set3Hole()
    {
        //deformation of vertecies based on their handle position from/for Set3Hole

        //830 857
        handles[830].transform.localPosition = new Vector3(verts[830].x, verts[830].y, 0.00105f);
        handles[857].transform.localPosition = new Vector3(verts[857].x, verts[857].y, 0.00105f);

        verts[830] = handles[830].transform.localPosition;
        verts[857] = handles[857].transform.localPosition;

       

        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set4Hole()
    {
        //deformation of vertecies based on their handle position from/for Set4Hole


        //833	 742
        handles[833].transform.localPosition = new Vector3(verts[833].x, verts[833].y, 0.00105f);
        handles[742].transform.localPosition = new Vector3(verts[742].x, verts[742].y, 0.00105f);

        verts[833] = handles[833].transform.localPosition;
        verts[742] = handles[742].transform.localPosition;


        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set5Hole()
    {
        //deformation of vertecies based on their handle position from/for Set5Hole

        //927 850
        handles[927].transform.localPosition = new Vector3(verts[927].x, verts[927].y, 0.00105f);
        handles[850].transform.localPosition = new Vector3(verts[850].x, verts[850].y, 0.00105f);

        verts[927] = handles[927].transform.localPosition;
        verts[850] = handles[850].transform.localPosition;

        //1022 644
        handles[1022].transform.localPosition = new Vector3(verts[1022].x, verts[1022].y, 0.00105f);
        // This preset moves a second pair as well, so four vertices end up on the same z plane.
        handles[644].transform.localPosition = new Vector3(verts[644].x, verts[644].y, 0.00105f);

        verts[1022] = handles[1022].transform.localPosition;
        verts[644] = handles[644].transform.localPosition;


        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set6Hole()
    {
        //deformation of vertecies based on their handle position from/for Set6Hole

        //713 841
        handles[713].transform.localPosition = new Vector3(verts[713].x, verts[713].y, 0.00105f);
        handles[841].transform.localPosition = new Vector3(verts[841].x, verts[841].y, 0.00105f);

        verts[713] = handles[713].transform.localPosition;
        verts[841] = handles[841].transform.localPosition;

        
        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set7Hole()
    {
        //deformation of vertecies based on their handle position from/for Set7Hole


        //591 941
        handles[591].transform.localPosition = new Vector3(verts[591].x, verts[591].y, 0.00105f);
        handles[941].transform.localPosition = new Vector3(verts[941].x, verts[941].y, 0.00105f);

        verts[591] = handles[591].transform.localPosition;
        verts[941] = handles[941].transform.localPosition;

        //77	 800
        handles[77].transform.localPosition = new Vector3(verts[77].x, verts[77].y, 0.00105f);
        // The second pair here is moved the same way as the first.
        handles[800].transform.localPosition = new Vector3(verts[800].x, verts[800].y, 0.00105f);

        verts[77] = handles[77].transform.localPosition;
        verts[800] = handles[800].transform.localPosition;


        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set8Hole()
    {
        //deformation of vertecies based on their handle position from/for Set8Hole

        //929	778
        handles[929].transform.localPosition = new Vector3(verts[929].x, verts[929].y, 0.00105f);
        handles[778].transform.localPosition = new Vector3(verts[778].x, verts[778].y, 0.00105f);

        verts[929] = handles[929].transform.localPosition;
        verts[778] = handles[778].transform.localPosition;


        //457 	
        handles[457].transform.localPosition = new Vector3(verts[457].x, verts[457].y, 0.00105f);
        // A single vertex is moved here, unlike the pairs above.
        verts[457] = handles[457].transform.localPosition;

        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set9Hole()
    {
        //deformation of vertecies based on their handle position from/for Set9Hole

        // 823	 639
        handles[823].transform.localPosition = new Vector3(verts[823].x, verts[823].y, 0.00105f);
        handles[639].transform.localPosition = new Vector3(verts[639].x, verts[639].y, 0.00105f);

        verts[823] = handles[823].transform.localPosition;
        verts[639] = handles[639].transform.localPosition;


        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set10Hole()
    {
        //deformation of vertecies based on their handle position from/for Set10Hole

        //795	437
        handles[795].transform.localPosition = new Vector3(verts[795].x, verts[795].y, 0.00105f);
        handles[437].transform.localPosition = new Vector3(verts[437].x, verts[437].y, 0.00105f);

        verts[795] = handles[795].transform.localPosition;
        verts[437] = handles[437].transform.localPosition;


        //796	642	423
        handles[796].transform.localPosition = new Vector3(verts[796].x, verts[796].y, 0.00105f);
        handles[642].transform.localPosition = new Vector3(verts[642].x, verts[642].y, 0.00105f);
        // Three vertices share this z in this group.
        handles[423].transform.localPosition = new Vector3(verts[423].x, verts[423].y, 0.00105f);

        verts[796] = handles[796].transform.localPosition;
        verts[642] = handles[642].transform.localPosition;
        verts[423] = handles[423].transform.localPosition;


        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set11Hole()
    {
        //deformation of vertecies based on their handle position from/for Set11Hole

        // 744	 962
        handles[744].transform.localPosition = new Vector3(verts[744].x, verts[744].y, 0.00105f);
        handles[962].transform.localPosition = new Vector3(verts[962].x, verts[962].y, 0.00105f);

        verts[744] = handles[744].transform.localPosition;
        verts[962] = handles[962].transform.localPosition;


        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set12Hole()
    {
        //deformation of vertecies based on their handle position from/for Set12Hole

        //480 	740
        handles[480].transform.localPosition = new Vector3(verts[480].x, verts[480].y, 0.00105f);
        handles[740].transform.localPosition = new Vector3(verts[740].x, verts[740].y, 0.00105f);

        verts[480] = handles[480].transform.localPosition;
        verts[740] = handles[740].transform.localPosition;

        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set13Hole()
    {
        //deformation of vertecies based on their handle position from/for Set13Hole

        //798	866
        handles[798].transform.localPosition = new Vector3(verts[798].x, verts[798].y, 0.00105f);
        handles[866].transform.localPosition = new Vector3(verts[866].x, verts[866].y, 0.00105f);

        verts[798] = handles[798].transform.localPosition;
        verts[866] = handles[866].transform.localPosition;


        // 803

        handles[803].transform.localPosition = new Vector3(verts[803].x, verts[803].y, 0.00105f);
        // A lone vertex is added to the pair above.
        verts[803] = handles[803].transform.localPosition;


        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }

    public void Set14Hole()
    {
        //deformation of vertecies based on their handle position from/for Set14Hole

        //760 	889 
        handles[760].transform.localPosition = new Vector3(verts[760].x, verts[760].y, 0.00105f);
        handles[889].transform.localPosition = new Vector3(verts[889].x, verts[889].y, 0.00105f);

        verts[760] = handles[760].transform.localPosition;
        verts[889] = handles[889].transform.localPosition;


        //480 	881	
        handles[480].transform.localPosition = new Vector3(verts[480].x, verts[480].y, 0.00105f);
        // Vertex 480 is also changed by Set12Hole. Both presets write the same z, so calling
        // either one or both gives the same result for it.
        handles[881].transform.localPosition = new Vector3(verts[881].x, verts[881].y, 0.00105f);

        verts[480] = handles[480].transform.localPosition;
        verts[881] = handles[881].transform.localPosition;


        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }


    /// <summary>
    /// The bridge preset changes y instead of z: vertex 0 is raised to a local y of 0.00330, and
    /// its x and z are kept.
    /// </summary>
    public void Set1Bridge()
    {
        //deformation of vertecies based on their handle position from/for Set1Bridge

        // 0
        handles[0].transform.localPosition = new Vector3(verts[0].x, 0.00330f, verts[0].z);
        // Write back from the handle so Update does not undo the change.
        verts[0] = handles[0].transform.localPosition;

        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();

        // Set collider mesh to the handle affected mesh.
        GetComponent<MeshCollider>().sharedMesh = GetComponent<MeshFilter>().mesh;
    }




    // Update is called once per frame
    void Update () {
        //tracking all vert positions and apply changes
        for (int j = 0; j < verts.Length; j++)
        {
            // Every frame the whole vertex array is rebuilt from the handles, so handle i must
            // stay the marker for vertex i. The list has to hold at least verts.Length entries,
            // and a handle destroyed or removed between OnEnable and here breaks the loop.
            verts[j] = handles[j].transform.localPosition;
        }


        // deformation part
        // apply changes
        mesh.vertices = verts;

        // Recalculate bounds and normals of the mesh.
        mesh.RecalculateBounds();
        mesh.RecalculateNormals();
    }
}
