// Stand-in for the Unity engine (UnityEngine 4.x), not Unity itself: the components and assets the
// game's scripts use, holding their values. No physics, no sound and no rendering run here.
namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
	}

	public class WheelCollider : Collider
	{
		public float motorTorque;
		public float brakeTorque;
		public float steerAngle;
	}

	// A sound plays from Play until Stop: there is no clip to run out.
	public class AudioSource : Component
	{
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Engine.Fired.Add(this);
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class ParticleEmitter : Component
	{
		public bool enabled = true;

		public void Emit()
		{
			Engine.Fired.Add(this);
		}
	}

	public class Renderer : Component
	{
		public Material sharedMaterial = new Material();
		bool ownMaterial;

		// As in Unity, the first read gives this renderer a material of its own, so a change
		// to it leaves the other copies of the same original as they are.
		public Material material
		{
			get
			{
				if (!ownMaterial)
				{
					sharedMaterial = new Material { mainTexture = sharedMaterial.mainTexture };
					ownMaterial = true;
				}
				return sharedMaterial;
			}
		}
	}

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Texture : Object
	{
	}

	public class GUITexture : Component
	{
		public Rect pixelInset;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public struct ContactPoint
	{
	}
}
