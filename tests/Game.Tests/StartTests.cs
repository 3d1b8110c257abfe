/*
 * Starts the game from a bare HRSceneManager and follows the startup chain to the download prompt,
 * the download itself and the login background. Files written to the temp Data/Resource folder
 * before the start are what the prompt counts and what the download copies to the external asset
 * path. A second start with those files already in place skips the prompt.
 */
using System.IO;
using UnityEngine;
using Xunit;

// The start job: HRSceneManager -> HRSceneLoadResource -> GTUpdateManager -> HRSceneLoadPrompt -> download.
public class StartTests : GameTest
{
	private GameObject StartGameUntilPrompt()
	{
		// Adding the HRSceneManager component is all it takes to start the chain.
		new GameObject("HRSceneManager").AddComponent<HRSceneManager>();
		// The null-conditional lets a missing size label count as not ready yet, so the wait
		// covers both the panel and its text.
		RunUntil(() => FindRoot("HRSceneLoadPrompt") != null && FindRoot("HRSceneLoadPrompt").GetComponentByLocalPath<UILabel>("PanelLoadPrompt/LabelSize")?.text.Length > 0);
		return FindRoot("HRSceneLoadPrompt");
	}

	[Fact]
	public void PromptShowsSizeAndEnterDownloadsMissingFiles()
	{
		File.WriteAllBytes(Path.Combine(mTempDir, "Data", "Resource", "a.bin"), new byte[1024 * 1024]);
		File.WriteAllBytes(Path.Combine(mTempDir, "Data", "Resource", "b c.bin"), new byte[512 * 1024]);
		GameObject prompt = StartGameUntilPrompt();
		// 1 MiB + 0.5 MiB = 1.5, shown with two decimals as "1.50".
		Assert.Equal("1.50", PublicFunction.GetComponentByLocalPath<UILabel>(prompt, "PanelLoadPrompt/LabelSize").text);

		Assert.True(UICamera.Click(prompt.transform.FindChild("PanelLoadPrompt/BtnEnter").gameObject));
		string external = ABResource.GetExternalAssetPath();
		// Waits for the last file at full length and no requests in flight, so the checks below
		// see the finished download.
		RunUntil(() => File.Exists(external + "/b c.bin") && new FileInfo(external + "/b c.bin").Length == 512 * 1024 && EngineLoop.PendingRequests == 0);
		Assert.Equal(1024 * 1024, new FileInfo(external + "/a.bin").Length);
		Assert.Null(FindRoot("HRSceneLoadPrompt"));

		// a second start finds nothing to download and goes on to the login
		Restart();
		new GameObject("HRSceneManager").AddComponent<HRSceneManager>();
		RunUntil(() => FindRoot("HRSceneLoginBg") != null);
		RunFrames(1);
		Assert.Null(FindRoot("HRSceneLoadPrompt"));
		Assert.Null(FindRoot("HRSceneLoadResource"));
	}

	[Fact]
	public void CancelOnPromptEndsTheProgram()
	{
		// Even 10 bytes are enough to need a download and bring up the prompt.
		File.WriteAllBytes(Path.Combine(mTempDir, "Data", "Resource", "a.bin"), new byte[10]);
		GameObject prompt = StartGameUntilPrompt();
		UICamera.Click(prompt.transform.FindChild("PanelLoadPrompt/BtnCancel").gameObject);
		Assert.True(EngineLoop.IsQuitting);
	}

	[Fact]
	public void LoadResourcePanelShowsCheckingTextAndMovesTheDot()
	{
		new GameObject("HRSceneManager").AddComponent<HRSceneManager>();
		RunUntil(() => FindRoot("HRSceneLoadResource") != null && FindRoot("HRSceneLoadResource").transform.FindChild("PanelLoadResource/GroupText/GroupEffect/LabelEffect") != null);
		GameObject panel = FindRoot("HRSceneLoadResource");
		RunFrames(2);
		Assert.Equal(PLocalization.Localize("UILoginLabelUpdateResourceCheckingResourceFile"), PublicFunction.GetComponentByLocalPath<UILabel>(panel, "PanelLoadResource/GroupText/LabelText").text);
		Transform dot = panel.transform.FindChild("PanelLoadResource/GroupText/GroupEffect/LabelEffect");
		float x = dot.localPosition.x;
		// Forty frames give the moving dot time to change its x.
		RunFrames(40);
		Assert.NotEqual(x, dot.localPosition.x);
	}
}
