using InitScriptName;
using UnityEngine;
using Xunit;

public class LivesTests
{
    [Fact]
    public void FirstLaunchGrantsLivesAndGemsThenSpendsOneAndALaterLaunchKeepsThem()
    {
        string prefs = TestHost.NewPrefsFolder();
        for (int launch = 0; launch < 2; launch++)
        {
            TestHost.Reset(prefs);
            MapScene.Build();
            UnityHost.Frame();
            Assert.Equal(4, InitScript.Lifes);
            Assert.Equal(5, InitScript.Gems);
            Assert.Equal(1, PlayerPrefs.GetInt("Music"));
            Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
            UnityHost.Quit();
        }
    }
}
