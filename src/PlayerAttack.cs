using UnityEngine;

/// <summary>
/// Lives on a child of the player and forwards ResetBuffer to the parent's PlayerInput.
/// </summary>
public class PlayerAttack : MonoBehaviour
{
    PlayerInput playerInput;
    // Start is called before the first frame update
    void Start()
    {
        // Needs the parent to carry a PlayerInput.
        playerInput = transform.parent.GetComponent<PlayerInput>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ResetBuffer()
    {
        playerInput.ResetBuffer();
    }
}
