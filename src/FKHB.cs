using UnityEngine;

public class FKHB : MonoBehaviour
{
    Animator anims;
    BoxCollider2D HB;
    // Start is called before the first frame update
    void Start()
    {
        anims = GetComponentInParent<Animator>();
        HB = gameObject.GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Each layer-7 trigger entry costs the boss one hp; Dead is set at zero or below.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
       if (collision.gameObject.layer == 7)
        {
            FKStats.FKhp--;
            if (FKStats.FKhp <= 0)
            {
                anims.SetBool("Dead", true);
            }
        }
    }
}
