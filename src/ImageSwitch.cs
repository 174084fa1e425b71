using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Holds a sprite array; it has no behaviour of its own.
/// </summary>
public class ImageSwitch : MonoBehaviour
{
    public Sprite[] images;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    
}
