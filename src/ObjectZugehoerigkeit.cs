using UnityEngine;

// Scripthier liefert den gameObjekten den Attributierung (isStock, isNew etc) und erscheint an allen möglichen gameObjekten.
public class ObjectZugehoerigkeit : MonoBehaviour {

	#region
	/// <summary>
	/// Each size flag that is set adds its own value, so an object with several size flags scores
	/// their sum.
	/// </summary>
	public int SmallObjectPoints = 1;
	public int MediumObjectPoints = 2;
	public int LargeObjectPoints = 5;
	
	// Erkennung dafür, ob das Objekt auf dem Stock-Truck liegt.
	public bool isStock = false;

	// Erkennung dafür, ob das Objekt auf dem neuen Regal liegt.
	public bool isNew = false; 
	public bool isInRegal = false;
	public bool isInTruck = false;

	// Welche Eigenschaften hat das Objekt? (wichtig für die Punktezahl)
	public bool isSmallObject = false;
	public bool isMediumObject = false;
	public bool isLargeObject = false;
	public bool isCar = false;

	// Wenn das Objekt explodieren darf (brennbare Stoffe - c4/(brennstoff))=(i.d.R) true).
	public bool CanExplode = false;
	public bool ObjectDestroyed = false;

	public AudioSource CrashSound;
	public AudioSource ExplosionSound;
	public bool PointCount;

	// Position und Geschwindigkeit des Objekts je Achse.
	public float xpos = 0f;
	public float ypos = 0f;
	public float zpos = 0f;
	public float xvelocity = 0f;
	public float yvelocity = 0f;
	public float zvelocity = 0f;

	public GameObject MeTheObject;
	public ParticleEmitter Flames;
	public Texture Burned;
	#endregion

	// Use this for initialization
	void Start () 
	{
	}

	//Abfrage, wenn das entsprechende Objekt mit einem anderen in Kontakt geht.
	void OnCollisionEnter(Collision collision)
	{
		// The crash sound is restarted once per contact point, so a hit with many contacts still
		// sounds as one restart of the same source.
		foreach(ContactPoint contact in collision.contacts)//bei jedem Kontaktpunkt den Aufprall-Sound abspielen.
		{
			CrashSound.Play();
		}
		// Wenn Objekt explodieren darf...
		if(CanExplode)
		{
			// Wenn die Geschwindigkeit einer Achse mindestens 2 beträgt und collision einen bestimmten Namen hat...
			if(xvelocity>=2||yvelocity>=2||zvelocity>=2||xvelocity<=-2||yvelocity<=-2||zvelocity<=-2)
			{
				// Only colliders with these exact names can destroy the object, so renaming them
				// in the scene changes which hits count. The speed tested here is the one stored
				// in the last Update, not the speed at impact.
				if(collision.collider.name=="GroundPlane"||collision.collider.name=="Plane"||collision.collider.name=="cube1_Containier"
					 ||collision.collider.name=="Wall"||collision.collider.name=="oiltank"||collision.collider.name=="Schrank")
				{
					// The guard makes flames and explosion fire only once per object.
					if(!ObjectDestroyed)
					{
						// ObjectDestroyed gleich true..
						ObjectDestroyed = true;
						Flames.Emit();
						CrashSound.Play();
						ExplosionSound.Play();
						// Wenn Objekt Attribut hat...
					}
				}if(isCar)
					{
					// Cars play the explosion on every fast hit, whatever they hit and whether or
					// not they are already destroyed.
					ExplosionSound.Play();
					}
			}
		}
	}
	// Update is called once per frame
	void Update ()
	{
		// These cached values feed the ±2 speed threshold in OnCollisionEnter.
		xvelocity = transform.rigidbody.velocity.x;
		yvelocity = transform.rigidbody.velocity.y;
		zvelocity = transform.rigidbody.velocity.z;

		if(ObjectDestroyed)
		{
			// The burned texture is reassigned every frame while the object stays destroyed.
			MeTheObject.renderer.material.mainTexture=Burned;
		}
		// Eingehende Punktezahl beim Beladen des LKW's
		if(isStock && !ObjectDestroyed)
		{
			// Wenn die Position..
			if(this.transform.position.z <= 6.5f && this.transform.position.z >= -6.5f&& this.transform.position.x >= 49.5f && this.transform.position.x <= 90.5f)
			{
				//..drin, (von bis, von bis) isInTruck = true.
				isInTruck = true;
	#region
				// PointCount makes an object add its points once on entering the truck zone (z
				// -6.5..6.5, x 49.5..90.5) and remove them once on leaving. The same flag is
				// shared by the shelf and dump zones.
				if(!PointCount)
				{
				PointCount=true;
				if(isSmallObject)
				{
					CountedPoints.Points = CountedPoints.Points+SmallObjectPoints;
				}
				if(isMediumObject)
				{
					CountedPoints.Points = CountedPoints.Points+MediumObjectPoints;
				}
				if(isLargeObject)
				{
					CountedPoints.Points = CountedPoints.Points+LargeObjectPoints;
				}				
				}
	#endregion
			}// wenn die Position auber halb der Grenzen sind, also isInTruck = false.
			else if(this.transform.position.z >=6.5f||this.transform.position.z <= -6.5f || this.transform.position.x <=49.5||this.transform.position.x >=90.5f)
			{
				// Leaving the zone takes away exactly what entering added, so the score stays
				// balanced.
				isInTruck = false;
				if(PointCount)
				{
				PointCount=false;
				if(isSmallObject)
				{
					CountedPoints.Points = CountedPoints.Points-SmallObjectPoints;
				}
				if(isMediumObject)
				{
					CountedPoints.Points = CountedPoints.Points-MediumObjectPoints;
				}
				if(isLargeObject)
				{
					CountedPoints.Points = CountedPoints.Points-LargeObjectPoints;
				} 
					}
            }
		}
		// Punktezahl beim ABladen aufs Regel (nur) wenn das Objekt nicht kaputt gegangen ist!
		if(isNew && !ObjectDestroyed)
		{
			// Wenn sich die Position in den folgenden Grenzen liegt...
			if(this.transform.position.z <= 35f && this.transform.position.z >= 30f && this.transform.position.x >= -33 && this.transform.position.x <= 28){
				// ...ist das Objekt im Regal angekommen.
				isInRegal = true;
				// The shelf zone is z 30..35, x -33..28.
				if(!PointCount)
				{
				PointCount=true;
				if(isSmallObject)
				{
					CountedPoints.Points = CountedPoints.Points+SmallObjectPoints;
				}
				if(isMediumObject)
				{
					CountedPoints.Points = CountedPoints.Points+MediumObjectPoints;
				}
				if(isLargeObject)
				{
					CountedPoints.Points = CountedPoints.Points+LargeObjectPoints;
				}
				}
			}else if(this.transform.position.z >=35f || this.transform.position.z <=30f || this.transform.position.x <=-33 || this.transform.position.x >=28){
				isInRegal = false;
				if(PointCount)
				{
				PointCount=false;
				if(isSmallObject)
				{
					CountedPoints.Points = CountedPoints.Points-SmallObjectPoints;
				}
				if(isMediumObject)
				{
					CountedPoints.Points = CountedPoints.Points-MediumObjectPoints;
				}
				if(isLargeObject)
				{
					CountedPoints.Points = CountedPoints.Points-LargeObjectPoints;
				}
				}
			}
		}// Punktezahl beim Runterwerfen der kaputten Ware.. (Box, oder Reifen..)
		// Destroyed objects skip the truck and shelf checks, so they can only score in the dump
		// zone (z 4..20, x -34..-25).
		if(ObjectDestroyed)
		{
			if(this.transform.position.z <= 20f && this.transform.position.z >= 4f && this.transform.position.x <= -25f && this.transform.position.x >= -34){
				if(!PointCount)
				{
					PointCount=true;
				if(isSmallObject)
				{
					CountedPoints.Points = CountedPoints.Points+SmallObjectPoints;
				}
				if(isMediumObject)
				{
					CountedPoints.Points = CountedPoints.Points+MediumObjectPoints;
				}
				if(isLargeObject)
				{
					CountedPoints.Points = CountedPoints.Points+LargeObjectPoints;
				}
				}
			}else if(this.transform.position.z >=20f || this.transform.position.z <=4 || this.transform.position.x <=-34 || this.transform.position.x >=-25)
			{
				if(PointCount)
				{
					PointCount=false;
				if(isSmallObject)
				{
					CountedPoints.Points = CountedPoints.Points-SmallObjectPoints;
				}
				if(isMediumObject)
				{
					CountedPoints.Points = CountedPoints.Points-MediumObjectPoints;
				}
				if(isLargeObject)
				{
					CountedPoints.Points = CountedPoints.Points-LargeObjectPoints;
				}
				}
			}
		}
	}
}
