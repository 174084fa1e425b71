using UnityEngine;

public class FKStats : MonoBehaviour
{
    Animator anims;
    Rigidbody2D rb;
    public int maxHP = 20;
    /// <summary>
    /// Static, so hp is shared by every boss and keeps its value across scene loads until changed.
    /// </summary>
    public static int FKhp = 20;
    // Start is called before the first frame update
    void Start()
    {
        anims = GetComponent<Animator>();

    }

    // Update is called once per frame
    void Update()
    {
        checkHP();
    }

    void checkHP()
    {
        // check hp, if resulting in < half, phase 2
        if (FKhp > 0 && FKhp < maxHP / 2)
        {
            anims.SetBool("Phase2", true);
        }
    }

    public static void LowerHP() {
        FKhp--; // Decrement the HP value
    }
}
