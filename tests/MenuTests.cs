using UnityEngine;
using Xunit;

public class MenuTests : Scene
{
    [Fact]
    public void ChangeStoresTheLanguageAndOpensMenuAgain()
    {
        Open("Menu");
        var before = Find("ChangeLang");
        Do("click ChangeLang Change 1");
        Assert.Equal("es", PlayerPrefs.GetString("lang"));
        Assert.Equal(1, PlayerPrefs.GetInt("language"));
        Assert.Equal("Menu", Engine.Scene);
        Assert.True(before == null);
        Assert.NotNull(Find("ChangeLang"));
    }
}
