using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BootTests : Play
{
	[Fact]
	public void LoaderCountsBootObjectsThenOpensTheMenu()
	{
		Run("wait 5");
		Assert.StartsWith("Intializing data objects  2", Get<Text>("MInfo_txt").text);
		Run("wait 20");
		Assert.Equal("Menu", Engine.SceneName);
		Assert.True(Find("Menupage").activeInHierarchy);
		Assert.Null(Find("LoadingCanvas"));
		Assert.Equal(0, Engine.ExceptionCount);
	}
}
