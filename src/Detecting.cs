using UnityEngine;

public class Detecting : MonoBehaviour
{
    MinionBehaviors behaviors;
    GameObject target;
    bool detected = false;
    // Start is called before the first frame update
    void Start()
    {
        behaviors = GetComponentInParent<MinionBehaviors>();
        target = GameObject.Find("PlayerChar");
    }

    // Update is called once per frame
    void Update()
    {
        Looking();   
    }

    public void Looking(){
        if(detected){
            Vector2 direction = (Vector2)target.transform.position - (Vector2)transform.position;
            // The mask 1<<6 keeps only hits on the player's layer 6.
            RaycastHit2D hit = Physics2D.Raycast(transform.position, direction, 6, (1<<6));
            Debug.DrawRay(transform.position, direction, Color.blue, 6);
            Debug.Log(hit.collider);
            if(hit.collider != null && hit.collider.gameObject.layer == 6){
                behaviors.Spotted();
                // Attack range is measured along the direction to the player.
                hit = Physics2D.Raycast(transform.position, direction, behaviors.attackDist);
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
