/*
 * Keeps platforms coming below the camera. Each frame, unless jumping is locked, it checks whether
 * the last platform's lowest marker sits more than 5 units above the bottom camera point, and if
 * so places the next platform. The level's own platform list is used in order first, then random
 * prefab paths from the game manager.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpawnPlatform : MonoBehaviour
{
		public Transform cameraBottom ;
		public Transform cameraTop ;
		
		GameManager gameMgr ;
		
		private GameObject lastSpawnPlatform ;
		private Transform lastPlatformHigh ;
		private Transform lastPlatformLow ;
		private float lastPlatformRadius ;//半径
		private Vector3 lowestPosition ;//平台最低点位置
		private List<GameObject> ltCurrentLevelObjs ;//当前关卡的所有平台
		private List<string> ltAllObjsPath ;//随机生成的所有平台
		private int platformIndex ;//按顺序生成平台的下标索引

		
		private float platformYSpace = 5f ;
	
		void Start ()
		{
				gameMgr = GameObject.Find ("GameManager").GetComponent<GameManager> ();
				ltCurrentLevelObjs = gameMgr.ListGameObjects ;
				ltAllObjsPath = gameMgr.ListAllObjsPath ;
				//初始化开始的平台
				StartPlatformSetup ();
		}

		void Update ()
		{
				if (Global.isJumpLock) {
						return ;//引导状态不生成平台
				}
				// Example: camera bottom at -30 and the last low marker at -24 gives -29 > -30, so
				// a new platform is placed.
				if (lastPlatformLow.position.y - platformYSpace > cameraBottom.position.y) {
						GeneratePlatform ();
				}
		}
		
		private void GeneratePlatform ()
		{
				if (platformIndex < ltCurrentLevelObjs.Count) {
						InstantiatePlatform (ltCurrentLevelObjs [platformIndex]) ;
						platformIndex ++ ;
				} else {
						// Once the ordered list is used up, each later platform is a random pick,
						// with repeats allowed.
						CreateRandomPlatform (ltAllObjsPath [Random.Range (0, ltAllObjsPath.Count)]) ;
				}
		}

		private void CreateRandomPlatform (string path)
		{
				string pf_path ;
				string space_path ;
				// Paths holding Space take the form prefab@spacepath; the part after the @ is
				// handed to the spawned SpacePlatform.
				if (path.IndexOf ("Space") != -1) {
						string[] paths = path.Split ('@') ;
						pf_path = paths [0] ;
						space_path = paths [1] ;
				} else {
						pf_path = path ;
						space_path = string.Empty ;
				}
				// The copy is spawned, filled, then deactivated, so InstantiatePlatform moves it
				// into place before it is shown.
				GameObject g_obj = Instantiate (Resources.Load (pf_path),Vector3.one,Quaternion.identity) as GameObject ;
				if (space_path != string.Empty) {
						g_obj.GetComponent<SpacePlatform> ().GenerateSpace (space_path) ;
				}
				g_obj.SetActive (false) ;
				InstantiatePlatform (g_obj) ;
		}

		
		//生成平台
		private void InstantiatePlatform (GameObject obj)
		{
				// Objects from the level list are reused as they are rather than copied; the
				// latest one becomes the reference for the next spawn check.
				lastSpawnPlatform = obj ;
				lastPlatformHigh = lastSpawnPlatform.transform.FindChild ("TheHighestPosition");
				lastPlatformLow = lastSpawnPlatform.transform.FindChild ("TheLowestPosition");
				lastPlatformRadius = (lastPlatformHigh.position.y - lastPlatformLow.position.y) * 0.5f ;
				// The root is placed half the marker span below the camera bottom: markers 6 apart
				// put it 3 below.
				lastSpawnPlatform.transform.position = new Vector3 (0, cameraBottom.position.y - lastPlatformRadius, 0);
				lastSpawnPlatform.SetActive (true) ;
		}
		
		//游戏开始初始化平台
		private void StartPlatformSetup ()
		{
				// Two starting platforms go at y -20 and -25; the second one's markers become the
				// first spawn reference.
				for (int i = 0; i < 2; i++) {
						lastSpawnPlatform = Instantiate (Resources.Load ("SpacePlatform/SPCandy"), cameraTop.position, Quaternion.identity) as GameObject;
						lastPlatformHigh = lastSpawnPlatform.transform.FindChild ("TheHighestPosition");
						lastPlatformLow = lastSpawnPlatform.transform.FindChild ("TheLowestPosition");
						lastSpawnPlatform.transform.position = new Vector3 (0, -(platformYSpace * i + 20), 0);
				}
		}
}
