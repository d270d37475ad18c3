/*
 * Checks how the scene controller looks up scenes from names and ids, its routing rules between
 * scenes, and what LoadingScene records for a fight scene. The first two tests call static methods
 * without booting, and the third boots to the menu.
 */
using UnityEngine;
using Xunit;

public class SceneRulesTests : GameTest
{
	[Fact]
	public void SceneNamesAndIdsMapToScenes()
	{
		Assert.Equal(GameScenes.Forest, GameSceneCtrl.GetSceneFromString("FOREST"));
		Assert.Equal(GameScenes.ForMinYUI, GameSceneCtrl.GetSceneFromString("ForMinYUI"));
		// The name lookup matches "FOREST" regardless of case, but an unknown name gives Null; an
		// id of -1 falls back to the village.
		Assert.Equal(GameScenes.Null, GameSceneCtrl.GetSceneFromString("saloon"));
		Assert.Equal(GameScenes.NoviceVillage, GameSceneCtrl.GetSceneFromID(-1));
		Assert.Equal(GameScenes.Mine, GameSceneCtrl.GetSceneFromID((int)GameScenes.Mine));
	}

	[Fact]
	public void RoutesGoThroughTheNeighbouringScenes()
	{
		Assert.Equal(GameScenes.Canyon, GameSceneCtrl.GetNextScene(GameScenes.NoviceVillage, GameScenes.Mine));
		Assert.Equal(GameScenes.Forest, GameSceneCtrl.GetNextScene(GameScenes.Mine, GameScenes.Bar));
		Assert.Equal(GameScenes.Null, GameSceneCtrl.GetNextScene(GameScenes.Null, GameScenes.Bar));
		// Heading from Bar toward Mine, the legal transition is Forest, while Cemetery toward
		// Canyon stays at Cemetery.
		Assert.Equal(GameScenes.Forest, GameSceneCtrl.GetLegalTransition(GameScenes.Bar, GameScenes.Mine));
		Assert.Equal(GameScenes.Cemetery, GameSceneCtrl.GetLegalTransition(GameScenes.Cemetery, GameScenes.Canyon));
	}

	[Fact]
	public void LoadingSceneRecordsTheLegalFightSceneAndBuildsIt()
	{
		Boot();
		GameSceneCtrl.LoadingScene(GameScenes.Canyon, SceneState.ForFighting);
		EngineHost.RunFrames(3);
		Assert.NotNull(GameCtrl.GetInstance());
		GameSceneCtrl.LoadingScene(GameScenes.Mine, SceneState.ForFighting);
		EngineHost.RunFrames(3);
		// lastFightingScene holds Forest rather than the requested Mine, while GetCurrentScene
		// reports Mine itself.
		Assert.Equal(GameScenes.Forest, GameSceneCtrl.lastFightingScene);
		Assert.Equal(GameScenes.Mine, GameSceneCtrl.GetCurrentScene());
		GameSceneCtrl.LoadingScene(GameScenes.Null, SceneState.ForUI);
		EngineHost.Wait(1);
		Assert.Null(GameCtrl.GetInstance());
		Assert.True(IsShown("UI_MainMenu"));
		Assert.Empty(EngineHost.Errors);
	}
}
