/*
 * Applies a look for the current timeZone once per change: each zone branch runs only while
 * prevTime differs from timeZone, then stores prevTime so later frames skip it. Zones 1 to 5
 * refresh every "clock"-tagged object and push a top/bottom colour pair into the main camera's
 * scrGradientCamera before setting background and fog. Zones -1 and 6 set colours and fog
 * directly. After the zone branches, beastMode eases the player light range or fog end distance
 * every frame. UpdateGamma sets the range at once but only while beastMode is 0, and DoTimeInc
 * switches zones by resetting prevTime.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class scrTimeController : MonoBehaviour
{
	public float timeZone;

	/// <summary>
	/// Last zone applied; any value no branch matches, such as the -5 set by DoTimeInc, makes the
	/// next Update reapply the current zone.
	/// </summary>
	public float prevTime;

	public int beastMode;

	public GameObject mainCamera;

	public GameObject sceneCamera;

	public Light playerCharLight;

	/// <summary>
	/// Multiplier applied to every light range target, both instant and eased.
	/// </summary>
	public float gammaMod;

	public GameObject skyBox;

	public Color topColor1;

	public Color bottomColor1;

	public Color topColor2;

	public Color bottomColor2;

	public Color topColor3;

	public Color bottomColor3;

	public Color topColor4;

	public Color bottomColor4;

	public virtual void Update()
	{
		// Zone -1 leaves the gradient and the light range untouched and changes only background
		// and fog.
		if (this.timeZone == -1f && this.prevTime != this.timeZone)
		{
			this.mainCamera.camera.backgroundColor = this.bottomColor1;
			RenderSettings.fogColor = this.bottomColor1;
			RenderSettings.fogStartDistance = 1f;
			RenderSettings.fogEndDistance = 12f;
			this.prevTime = this.timeZone;
		}
		if (this.timeZone == 1f && this.prevTime != this.timeZone)
		{
			// Only zone 1 deactivates the scene camera, and only when one is assigned.
			if (this.sceneCamera)
			{
				this.sceneCamera.active = false;
			}
			int i = 0;
			// The scene is searched on each switch, and each object tagged "clock" must carry
			// scrClockFace, since the as-cast gives null otherwise and the call throws.
			GameObject[] clocks = GameObject.FindGameObjectsWithTag("clock");
			while (i < clocks.Length)
			{
				(clocks[i].GetComponent(typeof(scrClockFace)) as scrClockFace).UpdateClock();
				i++;
			}
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).topColor = this.topColor1;
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).bottomColor = this.bottomColor1;
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).SetGradient();
			// Zone 1 uses the top colour for background and fog, while zones 2 to 5 use the bottom
			// colour.
			this.mainCamera.camera.backgroundColor = this.topColor1;
			RenderSettings.fogColor = this.topColor1;
			RenderSettings.fogEndDistance = 150f;
			RenderSettings.fogStartDistance = 1f;
			this.prevTime = this.timeZone;
		}
		if (this.timeZone == 2f && this.prevTime != this.timeZone)
		{
			int i = 0;
			GameObject[] clocks = GameObject.FindGameObjectsWithTag("clock");
			while (i < clocks.Length)
			{
				(clocks[i].GetComponent(typeof(scrClockFace)) as scrClockFace).UpdateClock();
				i++;
			}
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).topColor = this.topColor2;
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).bottomColor = this.bottomColor2;
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).SetGradient();
			this.mainCamera.camera.backgroundColor = this.bottomColor2;
			RenderSettings.fogColor = this.bottomColor2;
			RenderSettings.fogEndDistance = 60f;
			RenderSettings.fogStartDistance = 1f;
			// Called after the colours are set; it changes the light range only when beastMode is
			// 0.
			this.UpdateGamma();
			this.prevTime = this.timeZone;
		}
		if (this.timeZone == 3f && this.prevTime != this.timeZone)
		{
			int i = 0;
			GameObject[] clocks = GameObject.FindGameObjectsWithTag("clock");
			while (i < clocks.Length)
			{
				(clocks[i].GetComponent(typeof(scrClockFace)) as scrClockFace).UpdateClock();
				i++;
			}
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).topColor = this.topColor3;
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).bottomColor = this.bottomColor3;
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).SetGradient();
			this.mainCamera.camera.backgroundColor = this.bottomColor3;
			RenderSettings.fogColor = this.bottomColor3;
			RenderSettings.fogEndDistance = 100f;
			RenderSettings.fogStartDistance = 1f;
			this.UpdateGamma();
			this.prevTime = this.timeZone;
		}
		if (this.timeZone == 4f && this.prevTime != this.timeZone)
		{
			int i = 0;
			GameObject[] clocks = GameObject.FindGameObjectsWithTag("clock");
			while (i < clocks.Length)
			{
				(clocks[i].GetComponent(typeof(scrClockFace)) as scrClockFace).UpdateClock();
				i++;
			}
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).topColor = this.topColor4;
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).bottomColor = this.bottomColor4;
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).SetGradient();
			this.mainCamera.camera.backgroundColor = this.bottomColor4;
			RenderSettings.fogColor = this.bottomColor4;
			RenderSettings.fogEndDistance = 50f;
			RenderSettings.fogStartDistance = 1f;
			this.UpdateGamma();
			this.prevTime = this.timeZone;
		}
		// Zone 5 reuses colour pair 4 and the same fog distances as zone 4.
		if (this.timeZone == 5f && this.prevTime != this.timeZone)
		{
			int i = 0;
			GameObject[] clocks = GameObject.FindGameObjectsWithTag("clock");
			while (i < clocks.Length)
			{
				(clocks[i].GetComponent(typeof(scrClockFace)) as scrClockFace).UpdateClock();
				i++;
			}
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).topColor = this.topColor4;
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).bottomColor = this.bottomColor4;
			(this.mainCamera.GetComponent(typeof(scrGradientCamera)) as scrGradientCamera).SetGradient();
			this.mainCamera.camera.backgroundColor = this.bottomColor4;
			RenderSettings.fogColor = this.bottomColor4;
			RenderSettings.fogEndDistance = 50f;
			RenderSettings.fogStartDistance = 1f;
			this.UpdateGamma();
			this.prevTime = this.timeZone;
		}
		if (this.timeZone == 6f && this.prevTime != this.timeZone)
		{
			this.mainCamera.camera.backgroundColor = this.bottomColor1;
			// Zone 6 also sets the far clip plane and ambient light, and no other branch here sets
			// either, so they stay in effect after a later switch.
			this.mainCamera.camera.farClipPlane = 80f;
			RenderSettings.fogColor = this.bottomColor1;
			RenderSettings.fogStartDistance = 1f;
			RenderSettings.fogEndDistance = 66f;
			RenderSettings.ambientLight = new Color(0.3f, 0.3f, 0.3f, 1f);
			this.UpdateGamma();
			this.prevTime = this.timeZone;
		}
		if (this.beastMode == 1)
		{
			// Lerp with t = deltaTime eases toward 6 * gammaMod in any zone. Example: range 24,
			// gammaMod 1 and deltaTime 0.02 give 24 + (6 - 24) * 0.02 = 23.64.
			this.playerCharLight.range = Mathf.Lerp(this.playerCharLight.range, 6f * this.gammaMod, Time.deltaTime / 1f);
		}
		if (this.beastMode == 2)
		{
			// Same per-zone targets as UpdateGamma, eased at deltaTime / 1.5, except zone 6, which
			// targets 9 here instead of 1.
			if (this.timeZone == 1f)
			{
				this.playerCharLight.range = Mathf.Lerp(this.playerCharLight.range, 24f * this.gammaMod, Time.deltaTime / 1.5f);
			}
			if (this.timeZone == 2f)
			{
				this.playerCharLight.range = Mathf.Lerp(this.playerCharLight.range, 18f * this.gammaMod, Time.deltaTime / 1.5f);
			}
			if (this.timeZone == 3f)
			{
				this.playerCharLight.range = Mathf.Lerp(this.playerCharLight.range, 15f * this.gammaMod, Time.deltaTime / 1.5f);
			}
			if (this.timeZone == 4f)
			{
				this.playerCharLight.range = Mathf.Lerp(this.playerCharLight.range, 9f * this.gammaMod, Time.deltaTime / 1.5f);
			}
			if (this.timeZone == 5f)
			{
				this.playerCharLight.range = Mathf.Lerp(this.playerCharLight.range, 9f * this.gammaMod, Time.deltaTime / 1.5f);
			}
			if (this.timeZone == 6f)
			{
				this.playerCharLight.range = Mathf.Lerp(this.playerCharLight.range, 9f * this.gammaMod, Time.deltaTime / 1.5f);
			}
		}
		if (this.beastMode == 3)
		{
			// Runs every frame after any zone branch, so it keeps pulling the fog end set by a
			// zone switch back toward 6.
			RenderSettings.fogEndDistance = Mathf.Lerp(RenderSettings.fogEndDistance, 6f, Time.deltaTime / 1.5f);
		}
	}

	public virtual void UpdateGamma()
	{
		// While beastMode is nonzero, Update's easing sets the range instead. A timeZone of -1, or
		// one outside 1 to 6, leaves the range unchanged.
		if (this.beastMode != 0)
		{
			return;
		}
		if (this.timeZone == 1f)
		{
			this.playerCharLight.range = 24f * this.gammaMod;
		}
		if (this.timeZone == 2f)
		{
			this.playerCharLight.range = 18f * this.gammaMod;
		}
		if (this.timeZone == 3f)
		{
			this.playerCharLight.range = 15f * this.gammaMod;
		}
		if (this.timeZone == 4f)
		{
			this.playerCharLight.range = 9f * this.gammaMod;
		}
		if (this.timeZone == 5f)
		{
			this.playerCharLight.range = 9f * this.gammaMod;
		}
		if (this.timeZone == 6f)
		{
			this.playerCharLight.range = 1f * this.gammaMod;
		}
	}

	/// <summary>
	/// A coroutine, so it must be started with StartCoroutine. It sets the zone at once and forces
	/// the next Update to apply it. For values other than 6 it plays this object's AudioSource
	/// newTime - 1 times, at most five, with 2.5 seconds after each play. Example: 3 gives two
	/// plays over 5 seconds.
	/// </summary>
	public virtual IEnumerator DoTimeInc(int newTime)
	{
		this.prevTime = -5f;
		this.timeZone = newTime;
		if (newTime == 6)
		{
			// Zone 6 switches without any sound.
			yield break;
		}
		newTime--;
		if (newTime > 0)
		{
			base.audio.Play();
			yield return new WaitForSeconds(2.5f);
			newTime--;
		}
		if (newTime > 0)
		{
			base.audio.Play();
			yield return new WaitForSeconds(2.5f);
			newTime--;
		}
		if (newTime > 0)
		{
			base.audio.Play();
			yield return new WaitForSeconds(2.5f);
			newTime--;
		}
		if (newTime > 0)
		{
			base.audio.Play();
			yield return new WaitForSeconds(2.5f);
			newTime--;
		}
		if (newTime > 0)
		{
			base.audio.Play();
			yield return new WaitForSeconds(2.5f);
			newTime--;
		}
	}
}
