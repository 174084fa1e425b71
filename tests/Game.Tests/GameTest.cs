/*
 * Sets up each test and gives it helpers: the constructor resets static game state, starts scene 1
 * and steps one frame, and the helpers find scene objects by name to read components, animator
 * parameters and transforms or to move them along x. Parallel runs are off because every test
 * shares this static state.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts in the level that example/ builds, after its first frame, in hell.
/// </summary>
public abstract class GameTest
{
    protected GameTest()
    {
        GameManager.hellState = true;
        GameManager.Instance = null;
        FKStats.FKhp = 20;
        Program.Start(1);
        Program.Step("");
    }

    protected static void Step(string line = "", int frames = 1)
    {
        for (int i = 0; i < frames; i++)
        {
            Program.Step(line);
        }
    }

    protected static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();
    protected static PlayerInput Player => Get<PlayerInput>("PlayerChar");
    protected static bool Param(string name, string parameter) => Get<Animator>(name).GetBool(parameter);
    protected static object Value(string name, string parameter) => Get<Animator>(name).values[parameter];

    protected static Transform Of(string name) => GameObject.Find(name).transform;
    /// <summary>
    /// Keeps y and sets z to 0, so the test chooses only x.
    /// </summary>
    protected static void Place(string name, float x) => Of(name).position = new Vector3(x, Of(name).position.y, 0);
}
