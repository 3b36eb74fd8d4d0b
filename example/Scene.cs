// Plays Unity's part: builds the first scene's root objects, which the game looks up by tag or name, and puts the start on its object.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace BottleCapBlitz.Example
{
	public static class Scene
	{
		/// Scripts that the game adds at run time; the prefabs never carried them.
		static readonly Type[] s_addedByCode = { typeof(PooledObjectScript), typeof(InGameMainCamera3DScript) };

		/// The pooled prefabs the game asks the object pool for, with how many of each the pool keeps ready.
		static IEnumerable<KeyValuePair<string, int>> PooledPrefabs()
		{
			foreach (GameDefs.eItemType type in Enum.GetValues(typeof(GameDefs.eItemType)))
				yield return new KeyValuePair<string, int>(GameDefs.GetItemPrefabName(type), 4);
			foreach (var name in new[] { "ProjectileObject", "CapTrailPrefab", "FrozenUnderlay", "BombBlastPrefab",
				"BurstGameObject", "AdditionalExplosionGameObject",
				"RapidFireTextPrefab", "BoomTextPrefab", "DoublePointsTextPrefab", "FreezeTextPrefab", "TinyCubesTextPrefab",
				"MegaCubeTextPrefab", "BulletTimeTextPrefab", "SpeedLinesPrefab",
				"StartPopupPrefab", "ComboPopupPrefab", "CloseShavePopupPrefab", "HitBadPopupPrefab", "BombPopupPrefab", "MegaCubeBonusPopupPrefab" })
				yield return new KeyValuePair<string, int>(name, 2);
		}

		static GameObject Root(string name, string tag, Transform parent = null)
		{
			var g = new GameObject(name) { tag = tag };
			if (parent != null) g.transform.parent = parent;
			return g;
		}

		static Camera AddCamera(GameObject g, bool orthographic, float size)
		{
			var cam = g.AddComponent<Camera>();
			cam.orthographic = orthographic;
			cam.orthographicSize = size;
			return cam;
		}

		/// Builds the scene and starts the game: Managers.ApplicationManager wakes on its object.
		public static void Build()
		{
			CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			foreach (var t in s_addedByCode) Resources.NotOnPrefabs.Add(t);
			// The project's gravity (its settings aren't in src): above the items' upward push of up to 35 units/s² (WaveManager), so throws peak inside the screen and fall back.
			Physics.gravity = new Vector3(0f, -40f, 0f);

			var rig = Root("MainCamera3DRig", "Untagged");
			var cam3D = Root("MainCamera3D", "MainCamera3D", rig.transform);
			cam3D.transform.localPosition = new Vector3(0f, 0f, -10f);
			AddCamera(cam3D, false, 0f);
			cam3D.AddComponent<Animation>();
			cam3D.AddComponent<MainCamera3DAnimationScript>();

			var mainCam = Root("MainCamera", "MainCamera");
			mainCam.transform.position = new Vector3(0f, 0f, -10f);
			AddCamera(mainCam, true, 40f);
			AddCamera(Root("UI3DCamera", "UI3DCamera"), false, 0f);

			var uiRoot = Root("UI Root", "Untagged");
			AddCamera(Root("NGUICamera", "NGUICamera", uiRoot.transform), true, 240f).nearClipPlane = -1000f;
			Root("NGUIAnchor", "NGUIAnchor", uiRoot.transform);
			Root("NGUIAnchorAimingPointer", "NGUIAnchorAimingPointer", uiRoot.transform);

			Root("MainSceneManager", "MainSceneManager").AddComponent<MainSceneManagerScript>();

			var pool = Root("ObjectPool", "ObjectPool");
			pool.SetActive(false);
			var poolScript = pool.AddComponent<ObjectPoolScript>();
			poolScript.Entries = new List<ObjectPoolScript.ObjectPoolEntry>();
			foreach (var entry in PooledPrefabs())
			{
				var prefab = (GameObject)Resources.Load("Prefabs/Game/Pooled/" + entry.Key);
				if (IsItem(entry.Key)) MakeItem(prefab);
				if (entry.Key == "ProjectileObject") MakeCap(prefab);
				if (entry.Key == "BombBlastPrefab") MakeBlast(prefab);
				poolScript.Entries.Add(new ObjectPoolScript.ObjectPoolEntry { Prefab = prefab, Count = entry.Value });
			}
			pool.SetActive(true);

			PrefabData();

			Root("ApplicationManager", "Untagged").AddComponent<Managers.ApplicationManager>();
		}

		/// What the missing prefabs held that code looks for: children found by tag, labels read as numbers.
		static void PrefabData()
		{
			var flicker = ((GameObject)Resources.Load(ResourceDefs.GAME + "ShooterManagerPrefab")).transform.Find("CapFlicker").gameObject;
			flicker.tag = "CapFlicker";
			flicker.GetComponent<Animation>();
			((GameObject)Resources.Load(ResourceDefs.SHARED_COMPONENTS_UI + "ClockPrefab")).transform.Find("CountDownLabel").GetComponent<UILabel>().text = "0";
			((GameObject)Resources.Load(ResourceDefs.GAME_HUD_UI + "HudPointsPrefab")).transform.Find("PointsLabel").GetComponent<UILabel>().text = "0";
			var levelBar = ((GameObject)Resources.Load(ResourceDefs.RESULTS_MENU_UI + "LevelUpBarPrefab")).transform;
			levelBar.Find("LevelBarTitleLabel").GetComponent<UILabel>();
			levelBar.Find("LevelBarFillSprite").GetComponent<UIFilledSprite>();
			levelBar.Find("LevelNumberLabel").GetComponent<UILabel>();
			levelBar.Find("PercentLabel").GetComponent<UILabel>();
			((GameObject)Resources.Load(ResourceDefs.COIN_SHOP_MENU_UI + "CoinShopMenuPrefab")).transform.Find("BgBox").GetComponent<UIDraggablePanel>();
			((GameObject)Resources.Load(ResourceDefs.BOTTLE_CAP_SHOP_MENU_UI + "BottleCapShopMenuItemPrefab")).GetComponent<BoxCollider>().size = new Vector3(100f, 100f, 1f);
		}

		/// The cap prefab: tagged Projectile; its collider, and its close-shave trigger child (wider than the cap),
		/// reach through the depth in which the items are layered.
		static void MakeCap(GameObject prefab)
		{
			prefab.tag = "Projectile";
			prefab.GetComponent<Rigidbody>().useGravity = false;
			prefab.GetComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 400f);
			var shave = prefab.transform.Find("CloseShaveCollider").gameObject;
			shave.GetComponent<ChildTriggerScript>();
			var box = shave.GetComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(6f, 6f, 400f);
		}

		/// The bomb blast prefab: a trigger as wide as the blast that its animation grows, through the items' depth.
		static void MakeBlast(GameObject prefab)
		{
			var box = prefab.GetComponent<BoxCollider>();
			box.isTrigger = true;
			box.size = new Vector3(30f, 30f, 400f);
		}

		/// An item prefab: tagged Item, its collider as big as the cube or fruit; the pebble's is the capsule that ItemScript turns off when deflected.
		static void MakeItem(GameObject prefab)
		{
			prefab.tag = "Item";
			float size = prefab.name.Contains("Tiny") ? 2f : prefab.name.Contains("Small") ? 3f : prefab.name.Contains("Mega") ? 12f : 4f;
			if (prefab.name.Contains("Pebble")) { var capsule = prefab.GetComponent<CapsuleCollider>(); capsule.radius = size / 2f; capsule.height = size; }
			else prefab.GetComponent<BoxCollider>().size = new Vector3(size, size, size);
		}

		static bool IsItem(string prefabName)
		{
			foreach (GameDefs.eItemType type in Enum.GetValues(typeof(GameDefs.eItemType)))
				if (GameDefs.GetItemPrefabName(type) == prefabName) return true;
			return false;
		}
	}
}
