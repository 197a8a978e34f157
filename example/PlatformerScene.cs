// The Platformer scene (build index 2), built in code from the game's components.
using UnityEngine;
using static Host.Kit;

namespace Host
{
    public static partial class Scenes
    {
        /// <summary>
        /// Ground uses this value as the object layer, and the player's ground check uses it as the
        /// mask 1 &lt;&lt; 8 = 256. Both come from this one constant, so they stay in step.
        /// </summary>
        public const int GroundLayer = 8;

        /// A box that bodies stand on, on the ground layer.
        static GameObject Ground(string name, Vector2 position, Vector2 size, GameObject parent = null)
        {
            GameObject floor = Obj(name, parent, "Floor");
            floor.layer = GroundLayer;
            floor.transform.position = position;
            // The collider's size is the full width and height given. The floor at (0, -5) of size
            // 40 by 1 spans x from -20 to 20.
            floor.AddComponent<BoxCollider2D>().size = size;
            return floor;
        }

        public static void Platformer()
        {
            GameObject prefabs = Templates();
            Ground("Floor", new Vector2(0, -5), new Vector2(40, 1));
            GameObject player = Obj("Player", null, "Player");
            player.transform.position = new Vector2(0, -4);
            var rb = player.AddComponent<Rigidbody2D>();
            player.AddComponent<BoxCollider2D>();
            // The mask holds only the ground layer, so the ground check reacts only to objects
            // made by Ground.
            player.Add<PlatformerMovement>("speed", 5f, "rb", rb, "_groundCheckLayers", (LayerMask)(1 << GroundLayer));

            GameObject[] platforms = new GameObject[2];
            for (int i = 0; i < 2; i++)
            {
                // Both platforms are templates under prefabs at the origin, kinematic so that
                // scripts move them, not gravity. The first moves with MoveLeft and the second
                // with VelocityLeft.
                platforms[i] = Ground("Platform" + (i + 1), Vector2.zero, new Vector2(3, 0.5f), prefabs);
                var body = platforms[i].AddComponent<Rigidbody2D>();
                body.bodyType = RigidbodyType2D.Kinematic;
                if (i == 0) platforms[i].AddComponent<MoveLeft>();
                else platforms[i].AddComponent<VelocityLeft>();
            }
            GameObject spawner = Obj("PlatformSpawner");
            spawner.transform.position = new Vector2(10, -3.75f);
            // The spawner gets both templates, and it sits at x = 10, right of the player's start
            // at x = 0.
            spawner.Add<PlatformSpawner>("platforms", platforms);

            GameObject canvas = UI("Canvas", null);
            canvas.tag = "Canvas";
            canvas.AddComponent<Canvas>();
            Button<QUIT>("QuitButton", canvas, "Quit");
        }
    }
}
