using UnityEngine;

public class Global : MonoBehaviour {
    /// <summary>
    /// Static, so the value lasts across scene loads for the whole run.
    /// </summary>
    public static int curLevel = 0;

    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }
}
