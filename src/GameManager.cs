/*
 * Keeps one manager per scene, which shows either the "Hell" or the "Heaven" object, switches
 * between them through the static hellState, and maps keys to scene loads by build index.
 * hellState is static, so the chosen world carries into each newly loaded scene, starting as hell.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance = null;
    public static bool hellState = true;
    private static GameObject hell;
    private static GameObject heaven;
    private void Awake()
    {
        // !Instance uses Unity's destroyed-object check, so once the first manager is destroyed
        // with its scene a later one can take its place; any extra manager in the same scene
        // destroys its own object.
        if (!Instance)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find only finds active objects, so both must be active when the scene starts;
        // both are hidden first and then one is shown.
        hell = GameObject.Find("Hell");
        hell.SetActive(false);
        heaven = GameObject.Find("Heaven");
        heaven.SetActive(false);

        if (hellState)
        {
            hell.SetActive(true);
        } else
        {
            heaven.SetActive(true);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Escape returns to build index 0; keys 1 to 7 load the build index with the same number.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene(0);
        }

        if (Input.GetKeyDown("1"))
        {
            LoadScene1();
        }

        if (Input.GetKeyDown("2"))
        {
            LoadScene2();
        }
       
        if (Input.GetKeyDown("3"))
        {
            LoadScene3();
        }

        if (Input.GetKeyDown("4"))
        {
            LoadScene4();
        }

        if (Input.GetKeyDown("5"))
        {
            LoadScene5();
        }

        if (Input.GetKeyDown("6"))
        {
            LoadScene6();
        }

        if (Input.GetKeyDown("7"))
        {
            LoadScene7();
        }
    }

    /// <summary>
    /// Relies on Start having cached hell and heaven in the static fields; each call flips
    /// hellState and swaps which object is active.
    /// </summary>
    public static void ChangeEniv()
    {
        if (hellState)
        {
            hellState = false;
            hell.SetActive(false);
            heaven.SetActive(true);
        } else
        {
            hellState = true;
            hell.SetActive(true);
            heaven.SetActive(false);
        }
        
    }

    public void LoadScene1()
    {
        SceneManager.LoadScene(1);
    }
    public void LoadScene2()
    {
        SceneManager.LoadScene(2);
    }
    public void LoadScene3()
    {
        SceneManager.LoadScene(3);
    }
    public void LoadScene4()
    {
        SceneManager.LoadScene(4);
    }
    public void LoadScene5()
    {
        SceneManager.LoadScene(5);
    }
    public void LoadScene6()
    {
        SceneManager.LoadScene(6);
    }
    public void LoadScene7()
    {
        SceneManager.LoadScene(7);
    }
}
