using UnityEngine;
using Xunit;

public class PlayTests : GameTest
{
	[Fact]
	public void NormalRunClimbsAndEndsInTheResult ()
	{
		Start();
		Do("tap GameMgr onPlayButtonTouch", "tap GameMgr onRightButtonTouch", "tap GameMgr onRightButtonTouch");
		Assert.Equal(2, Game.StaircaseCount);
		Do("tap GameMgr onLeftButtonTouch", "wait 5");
		Assert.Equal(GameData.UI_SCENE.UI_OVER, Game.UIScene);
		Assert.Equal(2, User.BestScore);
		Assert.Equal("2", Saved(SaveData.SAVE_DATA.BEST_SCORE));
	}
}
