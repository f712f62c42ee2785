using UnityEngine;

// Verhalten des Oiltanks [Big craschout!]
public class OilTankbehavior : MonoBehaviour {

	#region Fields
	public GameObject MeTheOiltank;
	public ParticleEmitter largeFlames;
	public AudioSource Explosion;
	public bool DeathByOiltank = false;
	public int test = 0;
	public string CollisionObject = string.Empty;
	public float xvelocity = 0f;
	public float yvelocity = 0f;
	public float zvelocity = 0f;
	#endregion

	// Use this for initialization
	void Start ()
	{	// deaktiviert die Flammen am Anfang.
		// Flames start off, so Update only emits them after a qualifying hit.
		largeFlames.enabled = false;
	}
	// Abfrage bei Kontakt..
	void OnCollisionEnter(Collision collision)
	{
		foreach(ContactPoint contact in collision.contacts)
		{	// Wenn beim Kontakt die Geschwindigkeit einer der Achsen wenigstens 0.9f beträgt...
			CollisionObject = collision.collider.name;
			// The tank reacts from 0.9 per axis, far below the goods' 2, using speed from the last
			// Update. Any colliding object counts.
			if(xvelocity>=0.9f || yvelocity>=0.9f || zvelocity>=0.9f ||xvelocity<=-0.9f ||yvelocity<=-0.9f||zvelocity<=-0.9f)
			{
	// largeFlames werden aktiviert,..
				test=1;
				this.largeFlames.Emit();
				this.largeFlames.enabled = true;
	// DeathByOiltank wird true,..
				DeathByOiltank = true;
	// ..und es wird eine Explosion gestartet.
				if(!Explosion.isPlaying)
				{
					Explosion.Play();
				}
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{	// fortwährende Aktualisierung der Geschwindigkeit aller Achsen.
		xvelocity = transform.rigidbody.velocity.x;
		yvelocity = transform.rigidbody.velocity.y;
		zvelocity = transform.rigidbody.velocity.z;
		// Flammen beim Explodieren.
		if(largeFlames.enabled==true)
		{
			// Once enabled, the flames keep emitting every frame, since nothing here turns them
			// off.
			this.largeFlames.Emit();
		}
	}
}
