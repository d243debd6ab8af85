/*
 * Xunit tests drive the game's components through the stub engine. Each test builds objects,
 * advances time with Frame.Step in 0.125-second steps, and checks alpha values, particle state and
 * console output. The constructor builds the pink scene that most tests share: a background
 * SpriteRenderer with PinkBack, and a PinkParticleManager object whose child has its own
 * ParticleSystem. Scenario rows are built in memory and passed through AdvCustomCommandCreator, as
 * the example program does with a file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Utage;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Frame keeps static lists, and tests swap Console.Out and Console.Error globally, so the tests
/// must not run in parallel.
/// </summary>
public class GameTests
{
	SpriteRenderer back;
	ParticleSystem particles, childParticles;
	ParticleSystemRenderer renderer;
	PinkParticleManager pink;

	public GameTests()
	{
		// xUnit makes a new instance for each test. Clearing Frame first drops objects and
		// coroutines left over from an earlier test, so they are not stepped again.
		Frame.Reset();
		back = new GameObject().AddComponent<SpriteRenderer>();
		back.gameObject.AddComponent<PinkBack>();
		GameObject pinkObject = new GameObject();
		particles = pinkObject.AddComponent<ParticleSystem>();
		renderer = pinkObject.AddComponent<ParticleSystemRenderer>();
		pink = pinkObject.AddComponent<PinkParticleManager>();
		GameObject child = new GameObject(pinkObject);
		childParticles = child.AddComponent<ParticleSystem>();
		child.AddComponent<ParticleSystemRenderer>();
	}

	float Tint()
	{
		return renderer.material.GetColor("_TintColor").a;
	}

	/// <summary>
	/// Each step is 0.125 s, so Steps(8) is one second of stub time.
	/// </summary>
	static void Steps(int count)
	{
		for (int i = 0; i < count; i++)
		{
			Frame.Step(0.125f);
		}
	}

	/// <summary>
	/// Arg6 carries the fade time in seconds. An empty cell makes ParseCellOptional return the
	/// command's default.
	/// </summary>
	static AdvCommand Row(string command, string time)
	{
		return AdvCustomCommandCreator.Create(new StringGridRow(new[] { "Command", "Arg6" }, new[] { command, time }), new AdvSettingDataManager());
	}

	[Fact]
	public void GirlFadeShowsAnotherSizedFaintPictureEachCycle()
	{
		GameObject canvas = new GameObject();
		canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(1280, 720);
		GirlFade fade = canvas.AddComponent<GirlFade>();
		GameObject girl = new GameObject(canvas);
		RectTransform rect = girl.AddComponent<RectTransform>();
		fade.GirlImage = girl.AddComponent<Image>();
		fade.GirlSprite = new[] { new Sprite { size = new Vector2(100, 200) }, new Sprite { size = new Vector2(300, 400) }, new Sprite { size = new Vector2(500, 600) } };
		List<Sprite> shown = new List<Sprite>();
		// 160 steps are 20 seconds. A step whose alpha is exactly 0 counts as a new picture, and
		// ten are expected, each differing from the one before.
		for (int i = 0; i < 160; i++)
		{
			Steps(1);
			Assert.True(fade.GirlImage.color.a <= fade.fadeMax);
			Assert.Equal(fade.GirlImage.sprite.size, rect.sizeDelta);
			if (fade.GirlImage.color.a == 0)
			{
				shown.Add(fade.GirlImage.sprite);
			}
		}
		Assert.Equal(10, shown.Count);
		for (int i = 1; i < shown.Count; i++)
		{
			Assert.NotSame(shown[i - 1], shown[i]);
		}
	}

	[Fact]
	public void PinkFadesInThenOutWithItsChild()
	{
		pink.FadeIn(1);
		Steps(8);
		Assert.Equal(1, back.color.a);
		Assert.Equal(0.5f, Tint());
		Assert.True(particles.isPlaying && childParticles.isPlaying && childParticles.particleCount > 0);
		pink.FadeOut(1);
		Steps(8);
		Assert.Equal(0, back.color.a);
		Assert.Equal(0, Tint());
		Assert.False(particles.isPlaying || childParticles.isPlaying);
		Assert.Equal(0, particles.particleCount + childParticles.particleCount);
	}

	[Fact]
	public void PinkStateIsSavedAndLoaded()
	{
		// FadeIn(1) without a step already counts as playing, and that state is what gets saved.
		pink.FadeIn(1);
		MemoryStream save = new MemoryStream();
		pink.OnWrite(new BinaryWriter(save));
		pink.OnClear();
		Assert.False(particles.isPlaying);
		Steps(8);
		Assert.Equal(0, back.color.a + Tint());
		// FadeIn(0) then FadeOut(1) plus one step leaves a state partway through a fade. OnRead
		// must replace it; after eight more steps, back 1 plus tint 0.5 gives 1.5.
		pink.FadeIn(0);
		pink.FadeOut(1);
		Steps(1);
		pink.OnRead(new BinaryReader(new MemoryStream(save.ToArray())));
		Assert.True(particles.isPlaying);
		Steps(8);
		Assert.Equal(1.5f, back.color.a + Tint());

		pink.OnClear();
		MemoryStream other = new MemoryStream();
		BinaryWriter writer = new BinaryWriter(other);
		// A hand-written save whose first value is an unknown version must be rejected with the
		// error text and must leave the particles stopped.
		writer.Write(1);
		writer.Write(true);
		StringWriter error = new StringWriter();
		Console.SetError(error);
		pink.OnRead(new BinaryReader(new MemoryStream(other.ToArray())));
		Assert.Equal("Unknown version 1", error.ToString().Trim());
		Assert.False(particles.isPlaying);
	}

	[Fact]
	public void CreditSleepsWakesAndOpensItsAddress()
	{
		UtageUguiCredit credit = new GameObject().AddComponent<UtageUguiCredit>();
		credit.Sleep();
		Assert.False(credit.gameObject.activeSelf);
		credit.WakeUp();
		Assert.True(credit.gameObject.activeSelf);
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		credit.OnPushMaterial1Button();
		Assert.Equal("http://material-one.example/page1.htm", output.ToString().Trim());
	}

	[Fact]
	public void PinkAndStopPinkRowsFadeOverTheirTime()
	{
		// A null engine is passed; these commands run without one here.
		Row("Pink", "1").DoCommand(null);
		Assert.True(particles.isPlaying);
		Steps(4);
		Assert.True(Tint() < 0.5f);
		Steps(4);
		Assert.Equal(0.5f, Tint());
		Assert.Equal(1, back.color.a);
		Row("StopPink", "").DoCommand(null);
		Assert.False(particles.isPlaying);
		// With an empty time, StopPink's fade is still under way after one step and has ended
		// after two (0.25 s).
		Steps(1);
		Assert.True(Tint() > 0);
		Steps(1);
		Assert.Equal(0, Tint());
		Assert.Equal(0, back.color.a);
		Assert.Equal(0, particles.particleCount);
	}

	[Fact]
	public void PinkRowWithoutTimeTakesTheDefault()
	{
		Row("Pink", "").DoCommand(null);
		Steps(1);
		Assert.Equal(0.3125f, Tint(), 0.001f);
		Steps(1);
		Assert.Equal(0.5f, Tint());
	}

	[Fact]
	public void OnlyEndPageEndsThePage()
	{
		Assert.True(Row("EndPage", "").IsTypePageEnd());
		Assert.False(Row("Pink", "").IsTypePageEnd());
		// Wait is not one of the three IDs Create knows, so no command comes back.
		Assert.Null(Row("Wait", ""));
	}
}
