/*
 * Fetches one scene asset bundle, either through Unity's versioned cache from a remote address or
 * from a local path. The WWW request sits in a static dictionary, so static methods can poll its
 * progress while the coroutine waits. Start downloads only when NeedDownloadScene reports the
 * bundle missing. That check compares the built-in SceneVersion with the version saved after the
 * last successful download, clearing the cache on a mismatch.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;

public class GameSceneDownload : MonoBehaviour {
	private static GameSceneDownload instance = null;
	private static bool DownloadFromServer = true;
	/// <summary>
	/// Keyed by bundle file name. An entry stays after success so later calls reuse it, and is
	/// removed on error or cancel so the next LoadScene makes a fresh request.
	/// </summary>
	private static Dictionary<string,WWW> wwwCEs = new Dictionary<string, WWW> ();

	private static AssetBundle assetbundleScene = null;
	private static string scenesName = "scenes.unity3d";

	/// <summary>
	/// Passed as the cache version; when it differs from the saved GameDataSave value,
	/// NeedDownloadScene clears the cache.
	/// </summary>
	private static int SceneVersion	= 1;

	/// <summary>
	/// Set true when LoadSceneAsy ends even after a failed download, so it marks that the attempt
	/// ended, not that it succeeded.
	/// </summary>
	public static bool LoadSceneFinish = false;

	void Awake () {
		// The first instance stays the one GetInstance returns; later ones are not registered.
		if (instance == null) {
			instance = this;
		}
	}

	// Use this for initialization
	void Start () {
		// Forest, Mine and Cemetery all check the same bundle URL, so asking about Mine covers all
		// three.
		if (NeedDownloadScene(GameScenes.Mine)) {
			LoadScene();
		}
	}

	#region 资源单例
	public static GameSceneDownload GetInstance()
	{
		return instance;
	}

	public void LoadScene () {
		StartCoroutine ("LoadSceneAsy");
	}

	IEnumerator LoadSceneAsy()
	{
		LoadSceneFinish = false;

		if (DownloadFromServer) 
		{
			if (!wwwCEs.ContainsKey (scenesName)) 
			{
				wwwCEs.Add (scenesName, WWW.LoadFromCacheOrDownload (AssetbundleSceneURL+scenesName, SceneVersion));
			}

			yield return wwwCEs [scenesName];
			if (wwwCEs [scenesName].error != null) {
				Debug.LogWarning(wwwCEs[scenesName].error);

				wwwCEs[scenesName].Dispose();
				wwwCEs.Remove (scenesName);
			} else {
				assetbundleScene = wwwCEs [scenesName].assetBundle;
				// The version is saved only on success, so a failed download is tried again on the
				// next check.
				GameDataSave.SaveAssetBundleSceneVersion(SceneVersion);
			}
		} else {
			if (assetbundleScene == null) 
			{
				if (!wwwCEs.ContainsKey (scenesName)) 
				{
					wwwCEs.Add(scenesName, new WWW(AssetbundleSceneURL+scenesName));
				}

				// The local path polls isDone once per frame and does not look at error.
				while (!wwwCEs [scenesName].isDone) {
					yield return null;
				}
				assetbundleScene = wwwCEs [scenesName].assetBundle;
			}
		}

		LoadSceneFinish = true;
	}

	public static float GetDownloadingProgress()
	{
		// Reports 0 when there is no request or the request failed.
		if(wwwCEs.ContainsKey(scenesName) && wwwCEs[scenesName].error == null)
		{
			return wwwCEs[scenesName].progress;
		}
		return 0f;
	}

	public static bool GetDownloadingFinished()
	{
		if(wwwCEs.ContainsKey(scenesName) && wwwCEs[scenesName].error == null)
		{	
			return wwwCEs[scenesName].isDone;
		}
		return false;
	}

	public void CancelDownloading()
	{
		if(wwwCEs.ContainsKey(scenesName))
		{
			wwwCEs[scenesName].Dispose();	
			wwwCEs.Remove(scenesName);
			StopAllCoroutines();
		}
	}

	public static bool NeedDownloadScene(GameScenes scene)
	{
		switch (scene) {
		case GameScenes.Forest:
		case GameScenes.Mine:
		case GameScenes.Cemetery:
			string fileurl = AssetbundleSceneURL+scenesName;

			if (SceneVersion != GameDataSave.AssetBundleSceneVersion) {
				// CleanCache empties the application's whole bundle cache, not only this bundle,
				// and the method returns true.
				Caching.CleanCache();
				return true;
			} else {
				bool loadFinish = false;
				
				// A finished in-memory request counts as loaded even if the cache does not report
				// the version.
				if(wwwCEs.ContainsKey(scenesName) && wwwCEs[scenesName].isDone){
					loadFinish = true;
				}
				
				if (loadFinish == false && !Caching.IsVersionCached(fileurl, SceneVersion)) { 
					return true;
				} else {
					return false;
				}
			}

		default:
			return false;
		}
	}

	public static bool FileExist(string fileFullName)
	{
		return File.Exists(fileFullName);
	}

	public static void DeleteFile(string fileFullName)
	{
		if (FileExist(fileFullName)) {
			FileAttributes attributes = File.GetAttributes(fileFullName);
			
			// The ReadOnly flag is cleared first because File.Delete throws on read-only files.
			if((attributes & FileAttributes.ReadOnly) == FileAttributes.ReadOnly){
				attributes = attributes & ~FileAttributes.ReadOnly;
				File.SetAttributes(fileFullName, attributes);
			}
			
			File.Delete(fileFullName);
		}
	}
	#endregion


	public static string AssetbundleSceneURL
	{
		get
		{
			if (DownloadFromServer)
			{
				return "http://assets.cdn.example/cowboyandroid/001/";
			}
			else
			{
				// On Android the bundle is read from inside the package through a jar:file path.
				if (Application.platform == RuntimePlatform.Android)
				{
					return "jar:file://" + Application.dataPath + "!/assets/assetbundles/ServerDownload/" ;
				}
				else
				{
					return "file://" + Application.dataPath + "/ServerDownload/";
				}
			}
		}
	}
}
