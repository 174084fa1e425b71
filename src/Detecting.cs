using UnityEngine;

public class Detecting : MonoBehaviour
{
    MinionBehaviors behaviors;

    /// <summary>
    /// This lookup runs during construction, before the scene is ready, so the player is reliably
    /// known only after a layer 6 trigger enters.
    /// </summary>
    GameObject target = GameObject.Find("PlayerChar");
    bool detected = false;
    // Start is called before the first frame update
    void Start()
    {
        behaviors = GetComponentInParent<MinionBehaviors>();
    }

    // Update is called once per frame
    void Update()
    {
        Looking();   
    }

    public void Looking(){
        if(detected){
            Vector2 direction = (Vector2)target.transform.position - (Vector2)transform.position;
            // The mask 1<<3 keeps only layer 3 hits, so the layer 6 check below passes only if
            // those layers match.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, 6, (1<<3));
            Debug.DrawRay(transform.position, direction, Color.blue, 6);
            Debug.Log(hit.collider);
            if(hit.collider != null && hit.collider.gameObject.layer == 6){
                behaviors.Spotted();
                // The second argument is the player's world position used as a direction, so
                // attack range is measured along that vector.
                hit = Physics2D.Raycast(transform.position, target.transform.position, behaviors.attackDist);
                checkAttack(hit);
            }
            else{
                behaviors.Lost();
            }
        }
    }

    public void checkAttack(RaycastHit2D hit){
        if(hit.collider != null){
            behaviors.canAttack = true;
        }
        else{
            behaviors.canAttack = false;
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == 6){
            target = collision.gameObject;
            detected = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.gameObject.layer == 6){
            // Leaving the zone stops further checks without calling Lost, so the last seen state
            // stays set.
            detected = false;
        }
    }
}
