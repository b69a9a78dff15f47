/*
 * Keeps this object six units above the player every frame, so it follows the player around.
 */
using UnityEngine;

public class Snow : MonoBehaviour
{
    public GameObject player;

    void Start()
    {
        
    }

    void Update()
    {
        gameObject.transform.position = new Vector3(player.transform.position.x, player.transform.position.y + 6, player.transform.position.z);
    }
}
