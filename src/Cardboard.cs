/*
 * Makes an object burnable: SetFire spawns a fire effect above it, then each frame a burn timer
 * counts down and the player heats up within 4 units. Each physics step it ignites nearby
 * Cardboard objects, and it destroys itself and the effect when the timer ends.
 */
using UnityEngine;

public class Cardboard : MonoBehaviour {

    GameObject gameScripts, player;
    public GameObject firePrefab;
    GameObject fireObj;
    float fireTime;
    bool isFire;

	// Use this for initialization
	void Start () {
        gameScripts = GameObject.FindGameObjectWithTag("Scripts");
        player = GameObject.FindGameObjectWithTag("Player");
        // Burn time in seconds, reduced by deltaTime, so 50 gives about 50 seconds of burning.
        fireTime = 50;	
	}
	
	// Update is called once per frame
	void Update () {
        if(isFire)
        {
            fireTime -= 1 * Time.deltaTime;

            if(fireObj != null)
            {
                // Keeps the effect 0.9 units above the object so it follows any movement.
                fireObj.transform.position = new Vector3(transform.position.x, transform.position.y + 0.9f, transform.position.z);
                fireObj.transform.rotation = Quaternion.Euler(new Vector3(-90, 0, 0));
            }
            
            if(Vector3.Distance(gameObject.transform.position, player.transform.position) < 4)
            {
                gameScripts.GetComponent<PlayerParams>().HeatUp();
            }


            if(fireTime <= 0)
            {
                isFire = false;
                Destroy(fireObj);
                Destroy(gameObject);
            }

        }
	}

    private void FixedUpdate()
    {
        if(isFire)
        {
            // Finds colliders within about 1.2 units; the gameObject check below stops the object
            // re-igniting itself.
            RaycastHit[] hits = Physics.SphereCastAll(transform.position, 1.2f, transform.position, 0.1f);
            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].collider.GetComponent<Cardboard>() && hits[i].collider.gameObject != gameObject)
                {
                    hits[i].collider.gameObject.GetComponent<Cardboard>().SetFire();
                }
            }
        }
        

    }

    public void SetFire()
    {
        // Neighbours call this every physics step, so this check keeps extra fire effects from
        // spawning.
        if (!isFire)
        {
            isFire = true;
            fireObj = Instantiate(firePrefab, new Vector3(transform.position.x, transform.position.y + 0.9f, transform.position.z), transform.rotation);
        }
    }
}
