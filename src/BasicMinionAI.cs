/*
 * Drives a minion's Animator: Start marks it grounded, Update rolls a random attack on a frame
 * counter, and a trigger contact from layer 7 plays its death.
 */
using UnityEngine;

public class BasicMinionAI : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        GetComponent<Animator>().SetBool("grounded", true);
        

    }

    bool dead = false;
    // Update is called once per frame
    int i = 0;
    void Update()
    {
        if(GetComponent<Animator>().GetBool("dead") != dead){
            GetComponent<Animator>().SetBool("dead", true);
        }

        // Checked only on every 50th Update; it passes when Random.value exceeds 0.1, about nine
        // times in ten.
        if(Random.value * 100 > 10f && i % 50 == 0){
            GetComponent<Animator>().SetTrigger("attack");
            // A value above 0.2, about four attacks in five, also sets attacking.
            if(Random.value * 5 > 1f){
                GetComponent<Animator>().SetBool("attacking", true);
            }
            else{
                GetComponent<Animator>().SetBool("attacking", false);
            }
            
        }
        i++;
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.layer == 7){
            GetComponent<Animator>().SetTrigger("death");
            GetComponent<Animator>().SetBool("dead", true);

        }
    }
}
