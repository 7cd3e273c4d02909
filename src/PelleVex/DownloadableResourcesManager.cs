using System;
using UnityEngine;

namespace PelleVex
{
	public delegate string GetTextDelegate();
	/// <summary>
	/// Numbering starts at 1, so 0 means no library. cz_cardItem works out to 13, and cz_melvovex is
	/// pinned at 14, so Script is 15 and head_portrait is 17.
	/// </summary>
	public enum GAAssetsLib
	{
		SceneLoading = 1,
		Text,
		UIList,
		Music,
		Animation,
		Model,
		Scene,
		Area,
		cz_net,
		cz_net_type,
		cz_card,
		cz_cardItem,
		cz_melvovex = 14,
		Script,
		cz_paycode,
		head_portrait
	}
	/// <summary>
	/// Contract for one download. ProgressFloat gives the numeric progress and Progress the text
	/// form. Unload(true) also unloads the assets that were loaded from the bundle.
	/// </summary>
	public interface IDownloader
	{
		float ProgressFloat();

		string Identifier();

		DownloadManager.Pipe Pipe();

		string Url();

		bool IsDone();

		string Progress();

		void Stop();

		void Start();

		void Unload(bool unloadAll);

		void DestroyAssets();

		AssetBundle GetAssetBundle();
	}
}
