/*
 * Sets the "Hit" flag on the parent's Animator when a collider on layer 7 enters this trigger;
 * nothing here ever clears it.
 */
using UnityEngine;

public class Defend : MonoBehaviour
{
    Animator anims;
    // Start is called before the first frame update
    void Start()
    {
        anims = gameObject.GetComponentInParent<Animator>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 7)
        {
            Counter();
        }
    }
    
    public void Counter()
    {
        anims.SetBool("Hit", true);
    }
}
