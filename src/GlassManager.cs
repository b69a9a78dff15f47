/*
 * At startup hides every object tagged GlassPiece or BrickPiece and makes their mesh colliders
 * convex, with brick colliders also turned into triggers; Gun later shows the glass renderers
 * again and releases their rigidbodies.
 */
using UnityEngine;

public class GlassManager : MonoBehaviour {
    GameObject[] glass;
    GameObject[] brick;

    // Start is called before the first frame update
    void Start() {
        glass = GameObject.FindGameObjectsWithTag("GlassPiece");
        brick = GameObject.FindGameObjectsWithTag("BrickPiece");

        for(int i = 0; i < glass.Length; i++) {
            glass[i].GetComponent<Renderer>().enabled = false;
            // Unity only simulates non-kinematic rigidbodies with convex mesh colliders, which is
            // how Gun lets the shards fall.
            glass[i].GetComponent<MeshCollider>().convex = true;
        }

        for (int i = 0; i < brick.Length; i++) {
            if(brick[i].GetComponent<Renderer>()) {
                brick[i].GetComponent<Renderer>().enabled = false;
            }
            if (brick[i].GetComponent<MeshCollider>()) {
                brick[i].GetComponent<MeshCollider>().convex = true;
                brick[i].GetComponent<MeshCollider>().isTrigger = true;
            }
        }
    }

    // Update is called once per frame
    void Update() {
        
    }
}
