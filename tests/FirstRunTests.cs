using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class FirstRunTests
{
    [Fact]
    public void SavesTheStartingValueOfEachMissingKeyOnly()
    {
        PlayerPrefs.DeleteAll();
        ES2.Save<bool>(false, "KeyMusic");
        new GameObject("FirstRun").AddComponent<FirstRun>();
        Assert.False(ES2.Load<bool>("KeyMusic"));
        Assert.True(ES2.Load<bool>("KeySoundFx"));
        Assert.Equal(0, ES2.Load<int>("Ads"));
        Assert.Equal(new List<int>(new int[8]), ES2.LoadList<int>("TowerLevel"));
        Assert.Equal(new List<float>(new float[3]), ES2.LoadList<float>("KeyHPQuest"));
    }
}
