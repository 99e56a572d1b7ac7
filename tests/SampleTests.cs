/*
 * These xUnit tests load a sample scene and advance the engine by simulated time, then check
 * object positions and rotations, drawn GUI text and captured output. The last test instead drives
 * Program.Main with scripted console input.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SampleTests : GameTest
{
	[Fact]
	public void S1_MoveSampleMovesTwoAlongXAndBack()
	{
		Engine.Load("iTween_samples");
		Engine.Run(1.2f);
		Assert.InRange(Find("MoveSample").transform.position.x, 1.9f, 2);
		// There is no reload before this call, so the second check comes one more second of
		// running after the first.
		Engine.Run(1);
		Assert.InRange(Find("MoveSample").transform.position.x, 0, 0.1f);
	}

	[Fact]
	public void S2_RotateSampleTurnsAQuarterAboutXAndBack()
	{
		Engine.Load("iTween_samples");
		Engine.Run(1.45f);
		Assert.InRange(Find("RotateSample").transform.eulerAngles.x, 85, 95);
		Engine.Run(1);
		Assert.InRange(Find("RotateSample").transform.eulerAngles.x, -5, 5);
	}

	[Fact]
	public void S3_SampleInfoShowsItsTextAndItsButtonOpensTheSite()
	{
		Engine.Load("iTween_samples");
		Engine.Step();
		Assert.Contains("[http://itween.pixelplacement.com]", GUILayout.drawn);
		Program.Click("http://itween.pixelplacement.com");
		Assert.Contains("the page is http://itween.pixelplacement.com", output.ToString());
	}

	[Fact]
	public void S4_TheEventSampleLogsItsTweensStartAndEnd()
	{
		Engine.Load("iTween_samples");
		Engine.Run(0.1f);
		Assert.Contains("Tween Started!", output.ToString());
		// Checking for absence here shows that the completion message is logged later, not at load
		// time.
		Assert.DoesNotContain("Tween Completed!", output.ToString());
		Engine.Run(1);
		Assert.Contains("Tween Completed!", output.ToString());
	}

	[Fact]
	public void TheHostTakesTypedCommandsAndSavesOnTheWayOut()
	{
		// Each newline-separated line is one typed command, and the script ends with quit.
		Console.SetIn(new StringReader("wait 2.5\nsend Menu onShopBtnClicked\nsend Menu SuitItemBtnClicked 2\nshow\nquit\n"));
		Program.Main(new string[0]);
		Assert.Contains("TotalCoins (0.0, 0.0, 0.0) \"0\"", output.ToString());
		Assert.Contains("NotEnoughCoinsPanel", output.ToString());
		// PlayerPrefs is read after Engine.Reset, so the checked value must persist past that
		// reset.
		Engine.Reset();
		Assert.Equal("yes", PlayerPrefs.GetString("gameInstalled"));
	}
}
