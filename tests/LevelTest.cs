using UnityEngine;
using Xunit;

// The scripts share static state (StaticVariables, the scene), so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from StaticVariables.reset() and plays a level built by the example host.
/// </summary>
public abstract class LevelTest
{
	protected LevelTest()
	{
		StaticVariables.reset();
		StaticVariables.isPointers = true;
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	protected static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	protected static int Controls(Level level)
	{
		return level.player.GetComponent<Animator>().GetInteger("LeopardControls");
	}

	protected static int VideosAsked()
	{
		return GameObject.Find("UnityAds").GetComponent<UnityAds>().videosAsked;
	}

	protected static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}
}
