/*
 * Keeps the camera centred on the object named PlayerChar at z -10 and darkens heart icons to
 * match the player's hp, redrawing them only when hp changes.
 */
using UnityEngine;

public class Camera : MonoBehaviour
{

    GameObject player;
    public GameObject[] hearts;

    int HP = 6;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("PlayerChar");
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(player.transform.position.x, player.transform.position.y, -10);

        if(player.GetComponent<PlayerInput>().hp != HP){
            HP = player.GetComponent<PlayerInput>().hp;

            // Hearts with an index below HP stay lit; with HP 4 and six hearts, indices 4 and 5 go
            // dark.
            for(int i = 0; i < hearts.Length; i++){
                if(i < HP){
                    hearts[i].GetComponent<Animator>().SetBool("dark", false);
                }
                else{
                    hearts[i].GetComponent<Animator>().SetBool("dark", true);
                }
            }
        }
    }
}
