/*
 * Drives visual helpers through stub frames. These cover damage and speed effects that ramp camera
 * image effects up and back down, a picker that shows an object by the hour, the day-night clock's
 * offset hour, and small helpers for the platform, sorting layer, debug text and scene wiring.
 * Where a component reads its lists or fields when switched on, the test first sets it up on an
 * inactive object and then activates it. EngineHost.Run counts frames to reach points along each
 * ramp.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class EffectTests : SceneTest {

	[Fact]
	public void AHitRampsNoiseAndVignetteUpToItsSizeThenDownAndOff() {
		GameObject camera = new GameObject("Effects");
		DamageLowerVelocityEffect effect = camera.AddComponent<DamageLowerVelocityEffect>();
		effect.noise = camera.AddComponent<NoiseAndScratches>();
		effect.vignette = camera.AddComponent<VignetteAndChromaticAberration>();
		// Both start off, so the check after StartEffect(0f) shows that a size of 0 leaves them
		// off for 20 frames.
		effect.noise.enabled = effect.vignette.enabled = false;
		effect.StartEffect(0f);
		EngineHost.Run(20);
		Assert.False(effect.noise.enabled);

		// A size of 1 switches both on at once. After 31 frames both sit at 0.5, half the size;
		// 120 more frames bring them back off, with chromatic aberration reset to 0.
		effect.StartEffect(1f);
		Assert.True(effect.noise.enabled && effect.vignette.enabled);
		EngineHost.Run(31);
		Assert.Equal(0.5f, effect.vignette.intensity, 3);
		Assert.Equal(0.5f, effect.noise.scratchIntensityMin, 3);
		EngineHost.Run(120);
		Assert.False(effect.noise.enabled || effect.vignette.enabled);
		Assert.Equal(0f, effect.vignette.chromaticAberration);
	}

	[Fact]
	public void SpeedRampsTheMotionBlurUpToItsCapThenDownAndOff() {
		GameObject camera = new GameObject("Effects");
		FasterEffect effect = camera.AddComponent<FasterEffect>();
		effect.motionBlur = camera.AddComponent<MotionBlur>();
		effect.StartEffect(20f);
		// After 570 frames the blur is at its cap. It may overshoot by at most one
		// incrementVelocity, plus 0.001 tolerance, since the last increment can pass
		// blurAmountMax.
		EngineHost.Run(95 * 6);
		Assert.InRange(effect.motionBlur.blurAmount, effect.blurAmountMax, effect.blurAmountMax + effect.incrementVelocity + 0.001f);
		Assert.True(effect.motionBlur.enabled);
		// 360 more frames with no new speed bring the blur to exactly 0 and switch it off.
		EngineHost.Run(60 * 6);
		Assert.False(effect.motionBlur.enabled);
		Assert.Equal(0f, effect.motionBlur.blurAmount);
	}

	[Fact]
	public void TheFirstObjectWhoseHourHasNotPassedIsShown() {
		GameObject holder = new GameObject("ByHour");
		// Inactive while the lists are filled, so the choice happens on activation with both lists
		// set.
		holder.SetActive(false);
		ApperanceObjectByHour byHour = holder.AddComponent<ApperanceObjectByHour>();
		// Hour -1 has always passed and hour 99 never comes, so the second object, Now, is shown.
		// The third, with no hour of its own, stays hidden here.
		byHour.hoursList = new List<float> { -1f, 99f };
		byHour.objectsToShow = new List<GameObject> { new GameObject("Passed"), new GameObject("Now"), new GameObject("Fallback") };
		holder.SetActive(true);
		Assert.False(byHour.objectsToShow[0].activeSelf);
		Assert.True(byHour.objectsToShow[1].activeSelf);
		Assert.False(byHour.objectsToShow[2].activeSelf);
	}

	[Fact]
	public void TheActualHourTakesItsOffsetAndWrapsIntoTheDay() {
		GetHourChangeDayAndNight clock = GetHourChangeDayAndNight.Instance;
		// Hours plus minutes divided by 100, so 14:30 gives 14.3. An offset of -now-2 makes -2,
		// expected to wrap to 22; 26-now makes 26, expected to wrap to 2.
		float now = DateTime.Now.Hour + DateTime.Now.Minute / 100f;
		clock.hourOffset = -now - 2f;
		Assert.Equal(22f, clock.ActualHour(), 3);
		clock.hourOffset = 26f - now;
		Assert.Equal(2f, clock.ActualHour(), 3);
		clock.hourOffset = 0f;
		Assert.Equal(now, clock.ActualHour(), 3);
	}

	[Fact]
	public void SmallHelpersHideSetTheLayerLogAndFindTheScene() {
		GameObject androidOnly = new GameObject("AndroidOnly");
		androidOnly.AddComponent<DismissIfNotAndroid>();
		// On the stub's fixed LinuxPlayer platform, the object is hidden without any frame being
		// run.
		Assert.False(androidOnly.activeSelf);

		GameObject particles = new GameObject("Particles");
		particles.SetActive(false);
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<Renderer>();
		particles.AddComponent<ChangeRendererLayer>().layerName = "Front";
		particles.SetActive(true);
		Assert.Equal("Front", particles.GetComponent<Renderer>().sortingLayerName);

		Text text = new GameObject("Debug").AddComponent<Text>();
		text.text = "a";
		DebugText.Instance.debugText = text;
		// AddText is expected both to print the text after "**** ==> " and to append it to the
		// Text on a new line.
		Assert.Contains("**** ==> b", Output(delegate { DebugText.Instance.AddText("b"); }));
		Assert.Equal("a\nb", text.text);

		// The assembler is expected to hand back the very Multiplier and PlayerDie that the loaded
		// scene holds.
		GameObject camera = GameScene.Load();
		Assert.Same(GameObject.Find("CanvasMultipliers").GetComponent<Multiplier>(), SceneAssembler.Instance.CanvasMultiplier);
		Assert.Same(camera.GetComponent<PlayerDie>(), SceneAssembler.Instance.GetPlayerDie());
	}
}
