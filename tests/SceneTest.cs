/*
 * Clears the shared Host scene before each test. Tests run one at a time because they share it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Clear();
    }

    protected static Text Label()
    {
        return Level.Create("Label").AddComponent<Text>();
    }
}
