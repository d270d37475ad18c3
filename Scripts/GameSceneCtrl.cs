/*
 * Keeps the current scene and the one before it in static fields, which outlive scene loads, and
 * routes every load through the level named "Empty". LoadingScene stores the old and new scene and
 * state and, for a fighting scene, works out lastFightingScene with GetLegalTransition. Awake in a
 * later scene reads the stored state to pick which controller prefab to create, and for UI scenes
 * it finishes the loading bar and then shows the main menu. The other methods turn names or IDs
 * into scenes and answer route questions from two fixed tables over the same scene graph.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameSceneCtrl : MonoBehaviour
{
	/// <summary>
	/// Changes only when the scene being left was a fighting one, so a detour through UI scenes
	/// keeps the last fighting scene here.
	/// </summary>
	static GameScenes lastScene;
	static SceneState lastSceneState;

	static GameScenes currentScene;
	static SceneState currentSceneState;

	/// <summary>
	/// Starts as Null and is only reassigned when a fighting scene is loaded.
	/// </summary>
	public static GameScenes lastFightingScene = GameScenes.Null;

	void Awake()
	{
		// Any stored state other than these two creates nothing.
		switch (currentSceneState){
			case(SceneState.ForUI):
				Instantiate(Resources.Load("Prefabs/UICtrl"));
				// Started by name, so the string must match the coroutine method's name.
				StartCoroutine("WaitingToCloseLoading");
				break;
			case(SceneState.ForFighting):
				Instantiate(Resources.Load("Prefabs/GameCommonCtrl"));
				break;
		}
	}

	/// <summary>
	/// Asks the loading bar to run quickly to full (1f), then polls every 0.1 s until it reports
	/// finished before hiding it and showing the main menu.
	/// </summary>
	IEnumerator WaitingToCloseLoading()
	{
		UI_Manage.GetInstance ().uiCommon.uiLoading.SetCurrentProgress (LoadingVecolity.quick, 1f);
		while(!UI_Manage.GetInstance ().uiCommon.uiLoading.GetLoadingFinished())
		{
			yield return new WaitForSeconds(0.1f);
		}
		UI_Manage.GetInstance ().uiCommon.Hide (UICommonType.Loading);
		UI_Manage.GetInstance ().HandleMessage (UI_Manage_Message.UMM_MainMenu_Show, null);
	}
	
	
	public static void LoadingScene(GameScenes scene, SceneState state)
	{
		Debug.Log ("+++ GameSceneCtrl.LoadingScene(GameScenes, SceneState) : Void");
		
		// The old state must be saved before currentSceneState is overwritten below, or the
		// fighting check would test the new state.
		lastSceneState = currentSceneState;

		if(lastSceneState == SceneState.ForFighting)
		{
			lastScene = currentScene;
		}


		currentScene = scene;
		currentSceneState = state;

		if(currentSceneState == SceneState.ForFighting)
		{
			// Example: leaving Forest (fighting) for Mine (fighting) sets lastScene to Forest, and
			// GetLegalTransition(Forest, Mine) gives Forest. Leaving Canyon for a UI scene and
			// then loading Cell gives GetLegalTransition(Canyon, Cell), which is Canyon.
			lastFightingScene = GetLegalTransition(lastScene, currentScene);
		}




		
		// Loads the level named "Empty" asynchronously rather than the chosen scene. The chosen
		// scene is kept only in currentScene and currentSceneState, which the getters below
		// expose.
		Application.LoadLevelAsync("Empty");
	}

	public static GameScenes GetCurrentScene()
	{
		return currentScene;
	}


	public static SceneState GetCurrentSceneState()
	{
		return currentSceneState;
	}


	/// <summary>
	/// Matching ignores case because of ToLower. An unknown name gives Null, and a null sceneName
	/// throws.
	/// </summary>
	public static GameScenes GetSceneFromString(string sceneName)
	{
		switch (sceneName.ToLower ())
		{
			case "novicevillage":
				return GameScenes.NoviceVillage;
			case "bar":
				return GameScenes.Bar;
			case "canyon":
				return GameScenes.Canyon;
			case "cell":
				return GameScenes.Cell;
			case "cemetery":
				return GameScenes.Cemetery;
			case "forest":
				return GameScenes.Forest;
			case "mine":
				return GameScenes.Mine;
			case "forminyui":
				return GameScenes.ForMinYUI;
		}
		return GameScenes.Null;
	}

	public static GameScenes GetSceneFromID(int sceneID)
	{
		// Negative IDs fall back to NoviceVillage. Other values are cast with no range check, so
		// an ID outside the enum gives an unnamed GameScenes value.
		if(sceneID < 0)
		{
			return GameScenes.NoviceVillage;
		}
		return (GameScenes)sceneID; 
	}

	/// <summary>
	/// Returns the next scene to enter on the way from curScene to destScene. In the table, Bar
	/// joins only NoviceVillage, NoviceVillage joins Canyon, Canyon joins Cell, Cemetery and
	/// Forest, and Mine joins only Forest. Example: Bar to Mine goes NoviceVillage, then Canyon,
	/// then Forest, then Mine. The same scene returns itself, and a scene missing from the switch,
	/// such as Null or ForMinYUI, returns Null.
	/// </summary>
	public static GameScenes GetNextScene(GameScenes curScene , GameScenes destScene)
	{
		GameScenes ret = GameScenes.Null;
		switch(curScene)
		{
			case GameScenes.NoviceVillage:

				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Bar:
						ret = GameScenes.Bar;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Canyon;
						break;
				}
				break;

			case GameScenes.Bar:
				
				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Bar:
						ret = GameScenes.Bar;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Cell:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Forest:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Mine:
						ret = GameScenes.NoviceVillage;
						break;
				}
				break;

			case GameScenes.Canyon:
				
				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Bar:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Cell;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Cemetery;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Forest;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Forest;
						break;
				}
				break;

			case GameScenes.Cell:
				
				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Bar:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Cell;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Canyon;
						break;
				}
				break;

			case GameScenes.Cemetery:
				
				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Bar:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Cemetery;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Canyon;
						break;
				}
				break;

			case GameScenes.Forest:
				
				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Bar:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Forest;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Mine;
						break;
				}
				break;

			case GameScenes.Mine:
				
				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.Forest;
						break;
					case GameScenes.Bar:
						ret = GameScenes.Forest;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.Forest;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Forest;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Forest;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Forest;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Mine;
						break;
				}
				break;
		}

		return ret;
	}

	/// <summary>
	/// Returns the scene just before destScene on the path from curScene, the neighbour through
	/// which destScene is entered. Example: Mine to NoviceVillage runs Mine, Forest, Canyon,
	/// NoviceVillage, so the result is Canyon; Bar to Cell gives Canyon, and Forest to Canyon gives
	/// Forest. The same scene returns itself, and unlisted scenes return Null. This table and
	/// GetNextScene's table must describe the same graph.
	/// </summary>
	public static GameScenes GetLegalTransition(GameScenes curScene , GameScenes destScene)
	{
		GameScenes ret = GameScenes.Null;
		switch(curScene)
		{
			case GameScenes.NoviceVillage:

				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Bar:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Forest;
						break;
				}
				break;
				
			// Bar's only neighbour is NoviceVillage, so every destination other than Bar and
			// NoviceVillage returns the same entry scene as NoviceVillage's row does.
			case GameScenes.Bar:
				
				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.Bar;
						break;
					case GameScenes.Bar:
						ret = GameScenes.Bar;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Forest;
						break;
				}
				break;
				
			case GameScenes.Canyon:
				
				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Bar:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Forest;
						break;
				}
				break;
				
			case GameScenes.Cell:
				
				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Bar:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.Cell;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Cell;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Forest;
						break;
				}
				break;
				
			case GameScenes.Cemetery:
				
				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Bar:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.Cemetery;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Cemetery;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Forest;
						break;
				}
				break;
				
			case GameScenes.Forest:
				
				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Bar:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.Forest;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Forest;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Forest;
						break;
				}
				break;
				
			case GameScenes.Mine:
				
				switch(destScene)
				{
					case GameScenes.NoviceVillage:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Bar:
						ret = GameScenes.NoviceVillage;
						break;
					case GameScenes.Canyon:
						ret = GameScenes.Forest;
						break;
					case GameScenes.Cell:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Cemetery:
						ret = GameScenes.Canyon;
						break;
					case GameScenes.Forest:
						ret = GameScenes.Mine;
						break;
					case GameScenes.Mine:
						ret = GameScenes.Mine;
						break;
				}
				break;
		}
		
		return ret;
	}



}
