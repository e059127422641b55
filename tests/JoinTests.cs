// Parts that nothing started in the first commit and that the game now joins: the time switch of a scene's
// fade, the gradient sky that follows the time zone, and the dove spots picked when a level starts.
using UnityEngine;
using Xunit;

public class JoinTests : Scene {
	[Fact]
	public void TimeSwitchSceneMovesTheTimeZoneOn() {
		World.Player(); World.MainCamera();
		scrTimeController time = World.TimeController().GetComponent<scrTimeController>();
		scrSceneEvent room = Add<scrSceneEvent>(Obj("ChestRoom"));
		room.currentScene = new Vector3(1, 1, 2);
		room.sceneObj6 = Obj("Cutscene");
		Add<scrCutsceneEvent>(room.sceneObj6).enabled = false;
		Frames(2);
		Assert.Equal(new Vector3(1, 1, 3), room.currentScene);
		Assert.Equal(2f, time.timeZone);
		Assert.Single(time.audio.played); // the chime
	}

	[Fact]
	public void SkyColoursFollowTheTimeZone() {
		World.Player(); World.MainCamera();
		scrTimeController time = World.TimeController().GetComponent<scrTimeController>();
		time.topColor1 = new Color(0.1f, 0.2f, 0.3f); time.bottomColor1 = new Color(0.4f, 0.5f, 0.6f);
		time.topColor2 = new Color(0.7f, 0.1f, 0.1f); time.bottomColor2 = new Color(0.2f, 0.2f, 0.9f);
		Frames(1);
		GameObject plane = GameObject.Find("GradientPlane");
		Assert.Equal(new[] { time.bottomColor1, time.bottomColor1, time.topColor1, time.topColor1 }, plane.GetComponent<MeshFilter>().mesh.colors);
		time.timeZone = 2;
		Frames(1);
		Assert.Equal(new[] { time.bottomColor2, time.bottomColor2, time.topColor2, time.topColor2 }, plane.GetComponent<MeshFilter>().mesh.colors);
		// Only the gradient camera sees the sky's layer.
		Camera sky = GameObject.Find("GradientCamera").GetComponent<Camera>();
		Assert.Equal(1 << plane.layer, sky.cullingMask);
		Assert.Equal(0, Camera.main.cullingMask & (1 << plane.layer));
	}

	[Fact]
	public void DoveSpotsArePickedWhenTheLevelStarts() {
		scrAnimal spots = Add<scrAnimal>(Obj("Doves"));
		spots.dovePrefab = Engine.MakePrefab(Obj("dove"));
		for (int i = 0; i < 12; i++) Obj("spot" + i).tag = "dove";
		Seconds(3.2f);
		Assert.Equal(9, spots.transform.childCount);
		Assert.Empty(GameObject.FindGameObjectsWithTag("dove"));
	}
}
