// Stand-in for the platform's achievement client (a service, not rebuilt): the component that bosses look up
// by name and report to. It only keeps the ids it was given.
using System.Collections.Generic;
using UnityEngine;

public class MalebolgiaClient : MonoBehaviour {
	public List<int> forced = new List<int>();
	public void ForceAchievement(int id) {
		forced.Add(id);
		Debug.Log("achievement " + id);
	}
}
