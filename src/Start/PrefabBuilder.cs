using UnityEngine;

/// <summary>
/// The contents of the prefabs that the scripts read components or sizes from. Every other prefab
/// path loads as a blank placeholder.
/// </summary>
public static class PrefabBuilder
{
	public static void Register()
	{
		Resources.Register("Prefabs/Start Light/Start Light", go =>
		{
			go.AddComponent<Border>();
			for (int i = 0; i < 3; i++)
			{
				Glow("Light_" + i, go);
			}
		});
		for (int map = 1; map <= 3; map++)
		{
			bool colored = map == 1;
			Resources.Register("Prefabs/Borders/Scene_0" + map + "_border", go =>
			{
				go.AddComponent<Border>();
				if (colored)
				{
					go.AddComponent<BorderColor>();
				}
				foreach (string side in new[] { "Left", "Right", "Up", "Down" })
				{
					Glow("Glow", SceneBuilder.Node("Wall_" + side, go));
				}
			});
			// The table: its collider's bounds give the playing field, 12 by 24.
			Resources.Register("Prefabs/Desktops/Scene_0" + map + "_desktop", go => go.transform.localScale = new Vector3(12, 0.2f, 24));
		}
		foreach (string paddle in new[] { "Scene_01_handle_v1", "Scene_01_handle_v2", "Scene_01_handle_v3", "Scene_01_handle_v4",
			"Scene_01_handle_v5", "Scene_01_handle_v6", "Scene_01_handle_v7", "Scene_01_handle_v8", "Scene_01_handle_v9",
			"Scene_01_handle_v10", "Scene_01_handle_v11", "Scene_02_handle_v1", "Scene_02_handle_v2", "Scene_02_handle_v3",
			"Scene_02_handle_v4", "Scene_03_handle_v1", "Scene_03_handle_v2" })
		{
			Resources.Register("Prefabs/Paddles/" + paddle, go => go.transform.localScale = new Vector3(1.6f, 1.6f, 1.6f));
		}

		// Challenge levels: the AI paddle and the ball prefab carry their physics shapes.
		Resources.Register("Prefabs/New/Paddles/Scene_01_handle_v10", go =>
		{
			go.transform.localScale = new Vector3(1, 1, 1);
			go.AddComponent<SphereCollider>();
			go.AddComponent<FSShapeComponent>().SType = FarseerPhysics.Collision.Shapes.ShapeType.Circle;
			go.AddComponent<FSBodyComponent>().allowRotate = false;
		});
		Resources.Register("Prefabs/New/Pucks/Ball", go => go.AddComponent<FSShapeComponent>().CollisionGroup = new FSCollisionGroup());
		for (int border = 1; border <= 4; border++)
		{
			Resources.Register("Prefabs/New/Border/Border_0" + border, go =>
			{
				// Each wall is made of pieces; LevelGame gives a physics wall to the children that have
				// pieces of their own.
				Wall(go, "Wall_Left", new Vector3(-3.3f, 0, 0), new Vector3(0.2f, 13, 1));
				Wall(go, "Wall_Right", new Vector3(3.3f, 0, 0), new Vector3(0.2f, 13, 1));
				Wall(go, "Wall_Up", new Vector3(0, 6.5f, 0), new Vector3(6.8f, 0.2f, 1));
				Wall(go, "Wall_Down", new Vector3(0, -6.5f, 0), new Vector3(6.8f, 0.2f, 1));
			});
		}
		// The levels' obstacles, Obstacle_B_N as the level rows name them (16, 10, 12 and 12 for
		// B = 1 to 4). Their art is missing, so each is the same placeholder layout of what
		// LevelGame and ObstacleManager read: two blocks on the centre line and a speed-up pad,
		// at (0, -2), near enough to the serve spot (0, -2.5) to move the serve aside, for odd B, and
		// mirrored in the AI's half for even B.
		int[] obstacles = { 16, 10, 12, 12 };
		for (int b = 1; b <= 4; b++)
		{
			float padY = b % 2 == 1 ? -2 : 2;
			for (int n = 1; n <= obstacles[b - 1]; n++)
			{
				Resources.Register("Prefabs/Obstacles/Obstacle_" + b + "_" + n, go =>
				{
					SceneBuilder.Node("Block_Left", go).transform.localPosition = new Vector3(-1.8f, 0, 0);
					SceneBuilder.Node("Block_Right", go).transform.localPosition = new Vector3(1.8f, 0, 0);
					SceneBuilder.Node<SpeedUpObject>("SpeedUp", go).transform.localPosition = new Vector3(0, padY, 0);
				});
			}
		}
	}

	/// <summary>A light whose material glows dimly until a hit lights it fully.</summary>
	static void Glow(string name, GameObject parent)
	{
		SceneBuilder.Node<WallGlow>(name, parent).renderer.material.SetColor("_TintColor", new Color(1, 1, 1, 0.2f));
	}

	static void Wall(GameObject border, string name, Vector3 position, Vector3 size)
	{
		GameObject wall = SceneBuilder.Node(name, border);
		wall.transform.localPosition = position;
		SceneBuilder.Node<BoxCollider>("Piece", wall).size = size;
	}
}
