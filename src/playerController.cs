using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic; //allows us to use Lists. 
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using GooglePlayGames;

public partial class playerController : MonoBehaviour
{
	public AudioClip starCollect;
	public AudioClip bulletHit;
	public float speed;
	public float startWait;
	public float rotSpeed; //rot speed of plane.

	public Transform flameEffect1;
	public Transform flameEffect2;

	private Vector2 direction = new Vector2 (1, 0);
	private Vector2 controlPos; //set in Start: the engine allows no Screen call in a field initializer
	private float angle1;
	private float pSpeed;

	//bullet
	public int fireCounter1 = 3;

	//Objectives initialize
	public int powerUpCounter;
	public int missileCollideCounter;

	//Display of Text
	public Text scoreTextStar;
	public Text scoreTextPlane;
	public Text highScore;
	public Text yourScore;
	public Text fireButtonText;
	public Text bulletButtonText;
	public Text timeText; //score depending on time
	public Text mineButtonText;

	public Text pausePanelText1;
	public Text pausePanelText2;
	public Text pausePanelText3;

	public Text missionSetText;

	//Counter Variables
	private int scoreStar;
	private int scorePlane;
	public Sprite EnemyPlane;
	public Sprite RedPlane;
	public Sprite GreenPlane;
	public Sprite BluePlane;
	public Sprite BlackPlane;
	private int r;
	private int scoreTime;
	public int fireCounter;
	public int healthTime;
	public int enemyDeathCounter1;
	public int enemyDeathCounter2;

	//Other Stuff
	private float PlaneSelect;
	private bool spawnEnemyPlane = true;
	private bool switchFire;
	private bool controlBool;
	private bool noFire = true; //To check if you have the gun fire or not.
	private bool noHit = true;
	private byte respawnCount; //check whether you have respawned or not.
	private bool gameOverBool;

	//Scene references
	public GameObject adsController, adsPanel, allFireButtons, BigExplosion, bullet, bulletButton, check1, check2, check3, control, enemyPlane1, enemyPlane2, fireButton, healthBarInner, healthBarOuter, InnerCircle, InnerStatic, mainCamera, mine, mineButton, missile, missileGuided, missileGuidedButton, missionText, muteBtn, muteBtn1, objectiveText, panel, pauseButton, pausePanel, respawnPanel, sheild, skip1, skip2, skip3, unmuteBtn, unmuteBtn1;
	private GameObject clone1, clone2, clone3, sheildFinder;
	private Quaternion q = Quaternion.identity;

	// Use this for initialization
	void Start ()
	{
		fireCounter1 = 3;
		if (PlayerPrefs.GetInt ("Obj1") == 1) {
			check1.SetActive (true);
			skip1.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Obj2") == 1) {
			check2.SetActive (true);
			skip2.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Obj3") == 1) {
			check3.SetActive (true);
			skip3.SetActive (false); 
		}

		MissionsText (); //Sets text of missions.
		fireCounter = 100; //intializes fireCounter to 100
		Time.timeScale = 1; //changes timeScale to normal
		PlaneSelect = PlayerPrefs.GetFloat ("select");
		if (PlaneSelect == 1) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = RedPlane;
			pSpeed = 0f;
		}
		if (PlaneSelect == 2) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = GreenPlane;
			pSpeed = 0.5f;
		}
		if (PlaneSelect == 3) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = EnemyPlane;
			pSpeed = 0.5f;
		}
		if (PlaneSelect == 4) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = BlackPlane;
			pSpeed = 0.7f;
		}
		if (PlaneSelect == 5) {
			gameObject.GetComponent<SpriteRenderer> ().sprite = BluePlane;
			pSpeed = 0f;
		}
		//intializes it to FingerControls of joystick-pack.
		InnerStatic.SetActive (true);
		InnerCircle.SetActive (false);
		if (PlayerPrefs.GetInt ("controlsPos") == 1) {
			controlPos = new Vector2 (Screen.width / 5f, 2 * Screen.height / 7f);
			control.transform.position = controlPos;
			controlBool = true;
		} else {
			controlPos = new Vector2 (4 * Screen.width / 5f, 2 * Screen.height / 7f);
			control.transform.position = controlPos; 
		}
		scoreStar = 0; //Initialize scoreStar as zero.
		scorePlane = 0; //Initialize scorePlane as zero.
		panel.SetActive (false); // Initially Panel false
		SelectPower ();
		StartCoroutine (SpawnEnemy ()); //Enemy Spawn Intitializing

	}


	// Update is called once per frame
	void Update ()
	{
		// Touch handling: the first touch on the joystick half of the screen steers. That is the
		// right half by default, or the left half when controlBool is set. Touches on the other
		// half are left to the fire buttons.
		if (Input.touchCount > 0) {
			//This is fucking sikki code....but it works.
			int i;
			//This bool becomes true when the touch is detected on the right side of the screen.
			//after loop completion with bool true(which is an event of detection of touch in right)
			// it executes and acquires the flight controls for plane. 
			bool doesIt = false;
			for (i = 0; i < Input.touchCount; i++) {
				if ((Input.GetTouch (i).position.x > Screen.width / 2) && !controlBool) {
					doesIt = true;
					break;
				}
				if ((Input.GetTouch (i).position.x < Screen.width / 2) && controlBool) {
					doesIt = true;
					break;
				}
			}
			// i is still the index of the touch that broke the loop. If no touch matched, doesIt
			// stays false and i is never used past the end.
			if (doesIt) {
				if (Input.GetTouch (i).phase == TouchPhase.Began || Input.GetTouch (i).phase == TouchPhase.Moved) {
					//sets the dot in center of circle visible
					InnerCircle.SetActive (true);
					InnerStatic.SetActive (false);

					//Gets the joystick values.
					direction = Input.GetTouch (i).position - controlPos;
					// Atan2 gives -180..180 degrees measured from +x. For example, a touch
					// straight above the stick gives 90, so the plane turns to face up.
					angle1 = Mathf.Atan2 (direction.y, direction.x) * Mathf.Rad2Deg;
					q = Quaternion.AngleAxis (angle1, Vector3.forward);
					//Rotates the joystick as finger moves.
					control.transform.rotation = q;
				}
				if (Input.GetTouch (i).phase == TouchPhase.Ended) {
					//if finger is off set the dot back to middle in joystick pack
					InnerCircle.SetActive (false);
					InnerStatic.SetActive (true);
				}

			}


		}

		//Rotates the plane according to the angle 'q'
		transform.rotation = Quaternion.RotateTowards (transform.rotation, q, Time.deltaTime * rotSpeed);

		//Gets the angle between x axis anf direction of plane . This angle is used to program the movement of plane.
		float angleBetween = transform.localEulerAngles.z;
		Vector2 heading = new Vector2 (Mathf.Cos (angleBetween * Mathf.Deg2Rad), Mathf.Sin (angleBetween * Mathf.Deg2Rad)); //changes angle in degree to angle in radius. 
		// Velocity is set every frame, so outside forces on this Rigidbody do not last. pSpeed is
		// the per-plane bonus from Start.
		GetComponent<Rigidbody> ().velocity = heading * (speed + pSpeed); //velocity of plane given.


		// To check whether esc key is pressed for initiating of panels.
		if (Input.GetKeyDown (KeyCode.Escape) && !respawnPanel.activeInHierarchy) { //The second condition is because it gives problem with the ad panel, 
			if (!pausePanel.activeInHierarchy && !gameOverBool) {
				pauseGame ();
			} else if (pausePanel.activeInHierarchy) {
				continueGame ();
			}
		}
	}

	void LateUpdate ()
	{  
		// Time.timeSinceLevelLoad keeps counting while the game is paused, because it is not
		// scaled by timeScale. The shown value is whole seconds, truncated.
		timeText.text = "" + (int)Time.timeSinceLevelLoad; // Time text

		//This if condition below creates an enemy plane at a specific time, called spawnEnemyPlane.
		if (Time.timeSinceLevelLoad > 50f && spawnEnemyPlane) {
			// Spawn offset: x is -10..9 and y is 15..24 above the player, since the int
			// Random.Range excludes the max. z is -5, the same plane as the player.
			enemyPlane2.transform.position = new Vector3 (transform.position.x + Random.Range (-10, 10), transform.position.y + 10 + Random.Range (5, 15), -5);
			enemyPlane2.SetActive (true);
			spawnEnemyPlane = false;
		}


		//Checking Mission Objectives.

		//Obj3: check for mission 1.
		if (Time.timeSinceLevelLoad > 30 && Time.timeSinceLevelLoad < 31) {
			// missionNumber is zero-based: 0 is mission 1 and 9 is mission 10.
			int a = PlayerPrefs.GetInt ("missionNumber");
			if (a == 0 && PlayerPrefs.GetInt ("Obj3") != 1) {
				PlayerPrefs.SetInt ("Obj3", 1);
				ObjectiveComplete ();
			}
		}

		//Obj1 : for mission 7.
		if (Time.timeSinceLevelLoad > 80 && Time.timeSinceLevelLoad < 81) {
			int a = PlayerPrefs.GetInt ("missionNumber");
			if (a == 6 && PlayerPrefs.GetInt ("Obj1") != 1) {
				PlayerPrefs.SetInt ("Obj1", 1);
				ObjectiveComplete ();
			}
		}

		// Obj3 : for mission 3.
		if (Time.timeSinceLevelLoad > 40 && Time.timeSinceLevelLoad < 41 && noFire) {
			int a = PlayerPrefs.GetInt ("missionNumber");
			if (a == 2 && PlayerPrefs.GetInt ("Obj3") != 1) {
				PlayerPrefs.SetInt ("Obj3", 1);
				ObjectiveComplete ();
			}
		}

		//Obj2 : for mission 5.
		if (Time.timeSinceLevelLoad > 60 && Time.timeSinceLevelLoad < 61 && noFire) {
			int a = PlayerPrefs.GetInt ("missionNumber");
			if (a == 4 && PlayerPrefs.GetInt ("Obj2") != 1) {
				PlayerPrefs.SetInt ("Obj2", 1);
				ObjectiveComplete ();
			}
		}

		// Obj 3: for 6.
		if (Time.timeSinceLevelLoad > 30 && Time.timeSinceLevelLoad < 31 && noHit) {
			int a = PlayerPrefs.GetInt ("missionNumber");
			if (a == 5 && PlayerPrefs.GetInt ("Obj3") != 1) {
				PlayerPrefs.SetInt ("Obj3", 1);
				ObjectiveComplete ();
			}
		}

		//Obj1 : for mission 9.
		if (Time.timeSinceLevelLoad > 100 && Time.timeSinceLevelLoad < 101) {
			int a = PlayerPrefs.GetInt ("missionNumber");
			if (a == 8 && PlayerPrefs.GetInt ("Obj1") != 1) {
				PlayerPrefs.SetInt ("Obj1", 1);
				ObjectiveComplete ();
			}
		}

		//Obj1 : for mission 10
		if (Time.timeSinceLevelLoad > 50 && Time.timeSinceLevelLoad < 51 && noHit) {
			int a = PlayerPrefs.GetInt ("missionNumber");
			if (a == 9 && PlayerPrefs.GetInt ("Obj1") != 1) {
				PlayerPrefs.SetInt ("Obj1", 1);
				ObjectiveComplete ();
			}
		}

		//Obj3 : for mission 10.
		if (Time.timeSinceLevelLoad > 120  && Time.timeSinceLevelLoad < 121) {
			int a = PlayerPrefs.GetInt ("missionNumber");
			if (a == 9 && PlayerPrefs.GetInt ("Obj3") != 1) {
				PlayerPrefs.SetInt ("Obj3", 1);
				ObjectiveComplete ();
			}
		}

		//health increases every 3 seconds
		if (Time.timeSinceLevelLoad > 3 + healthTime) {
			healthTime = healthTime + 3;
			if (healthBarInner.transform.localScale.x < 2.86f) {
				healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x + 0.15f, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
			}
		}

	}



	/// <summary>
	/// This runs once. It waits startWait seconds, then activates and places the first enemy plane
	/// with the same offsets used for the second.
	/// </summary>
	IEnumerator SpawnEnemy ()
	{
		yield return new WaitForSeconds (startWait); // wait for 'startWait seconds'
		enemyPlane1.SetActive (true); //then spawn an enemy plane
		enemyPlane1.transform.position = new Vector3 (transform.position.x + Random.Range (-10, 10), transform.position.y + 10 + Random.Range (5, 15), -5); //spawning the enemy plane
	}

	void StarPowerUpSound ()
	{
		//I planned to have a separate sound for powerup, included it in playerController. Can be copied to scripts in Assets.
	}

	/// <summary>
	/// This routes every trigger entry. Stars and power-ups are pickups, and the player's own
	/// shield and guided missile are ignored. Anything else damages or kills the plane.
	/// </summary>
	void OnTriggerEnter (Collider other)
	{ 
		//A trigger is some invisible entity to which you attach some rule, in this case rule is gameObject.SetActive = false.

		if (other.tag == "star") {
			// Collectible star. AddScoreStar Called which also handles mission 1
			AddScoreStar ();
			GetComponent<AudioSource> ().PlayOneShot (starCollect, 1f);
					
		} else if (other.tag == "powerUp") { 

			GetComponent<AudioSource> ().PlayOneShot (starCollect, 1f);
			other.GetComponent<BoxCollider> ().enabled = false;
			other.GetComponent<SpriteRenderer> ().enabled = false;
			other.GetComponent<PowerUpController> ().Respawn ();
			// powerUpCounter is never reset within a run. The == 3 and == 5 checks can therefore
			// match only once each.
			powerUpCounter++; //counter of powerUp increases by one.
			//mission 2 and mission 4 contains the powerUp collection.
			switch (PlayerPrefs.GetInt ("missionNumber")) {
			case 1:
				if (powerUpCounter == 3) {
					PlayerPrefs.SetInt ("Obj2", 1);
					ObjectiveComplete ();
				}
				break;
			case 3:
				if (powerUpCounter == 5) {
					PlayerPrefs.SetInt ("Obj2", 1);
					ObjectiveComplete ();
				}
				break;
			}				


			// A power-up restores the bullet button with 100 bullets once the last bullet has
			// hidden it. Otherwise it rolls a random weapon or a shield.
			if (!bulletButton.activeInHierarchy) {
				bulletButton.SetActive (true);
				bulletButtonText.text = "Bullets\n x" + 100;
				fireCounter = 100;
			} else {
				// Any object tagged sheild in the scene, not only one on this plane, blocks the
				// shield from being offered.
				sheildFinder = GameObject.FindGameObjectWithTag ("sheild"); //initializing it active

				// Only weapons not already shown are offered. Choosing one hides the other special
				// buttons, so at most one of mine, guided missile or rockets is active. If all are
				// active and a shield exists, chance is empty and the index below throws.
				List<int> chance = new List<int> ();
				if (sheildFinder == null) {
					chance.Add (3);
				}
				if (!mineButton.activeInHierarchy) {
					chance.Add (0);
				}

				if (!missileGuidedButton.activeInHierarchy) {
					chance.Add (1);
				}
				if (!fireButton.activeInHierarchy) {
					chance.Add (2);
				}
				// Random.Range(int, int) excludes the max, so every entry in chance can be picked.
				int cho = chance [Random.Range (0, chance.Count)]; //index picked randomly.
				if (cho == 0) {
					mineButton.SetActive (true);
					mineButtonText.text = "Mine\nx" + 3;
					// fireCounter1 is shared by mines and rockets. Refilling it here is safe only
					// because the other of the two buttons is hidden at the same time.
					fireCounter1 = 3;
					missileGuidedButton.SetActive (false);
					fireButton.SetActive (false);

				}
				if (cho == 1) {
					missileGuidedButton.SetActive (true);
					mineButton.SetActive (false);
					fireButton.SetActive (false);
				}
				if (cho == 2) {
					fireButton.SetActive (true);
					fireButtonText.text = "Rockets" + "\n" + "x" + 3;
					fireCounter1 = 3;
					mineButton.SetActive (false);
					missileGuidedButton.SetActive (false);
				}
				if (cho == 3) {
					Instantiate (sheild, transform.position, Quaternion.identity);
				}
			}



		} //below are all the collisions of the getting hit cycles.etc
		else if (other.tag != "sheild" && other.tag != "missileGuided") {//This checks that player plane wasn't hit by its own missile and sheild.
			if (other.tag == "Missile") {
				Explosion ();
				Destroy (other.gameObject);
				noHit = false;

				// Heavy hits cost 1.5 for plane 1, 1 for planes 3 and 5, and 0.75 for the rest.
				// For example, plane 1 dies on the second heavy hit from a full bar of 3.
				if (PlaneSelect == 1) {
					healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x - 1.5f, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
				} else if (PlaneSelect == 3 || PlaneSelect == 5) {
					healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x - 1, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
				} else {
					healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x - 0.75f, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
				}
				if (healthBarInner.transform.localScale.x <= 0) {
					PlayerDeath ();
				}
			} else if (other.tag == "bullet") {
				noHit = false;
				// A bullet kills when health is already at 0 or below, or when its damage takes
				// health there.
				if (healthBarInner.transform.localScale.x <= 0) {
					PlayerDeath ();
				} else {
					GetComponent<AudioSource> ().PlayOneShot (bulletHit, 0.5f);
					Destroy (other.gameObject);
					if (PlaneSelect == 1) {
						healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x - 0.2f, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
					} else if (PlaneSelect == 5 || PlaneSelect == 3) {
						healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x - 0.15f, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
					} else {
						healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x - 0.1f, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
					}
					if (healthBarInner.transform.localScale.x <= 0) {
						PlayerDeath ();
					}
				}
			} else if (other.tag == "missile1" || other.tag == "temp") {
				noHit = false;

				if (PlaneSelect == 1) {
					healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x - 1.5f, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
				} else if (PlaneSelect == 3 || PlaneSelect == 5) {
					healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x - 1, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
				} else {
					healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x - 0.75f, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
				}
				if (healthBarInner.transform.localScale.x <= 0) {
					PlayerDeath ();
				} else {
					// Mission 8 Obj1 counts heavy hits survived. missileCollideCounter is shared
					// with MissileCollide, though that method handles no mission 8 case.
					int a = PlayerPrefs.GetInt ("missionNumber");
					switch (a) {
					case 7:
						if (PlayerPrefs.GetInt ("Obj1") != 1) {
							missileCollideCounter++;
							if (missileCollideCounter == 2) {
								PlayerPrefs.SetInt ("Obj1", 1);
								ObjectiveComplete ();
							}
						}
						break;
					}

				}

			} else if (other.tag == "mine") {
				Explosion ();
				Destroy (other.gameObject);
				noHit = false;

				if (PlaneSelect == 1) {
					healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x - 1.5f, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
				} else if (PlaneSelect == 3 || PlaneSelect == 5) {
					healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x - 1, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
				} else {
					healthBarInner.transform.localScale = new Vector3 (healthBarInner.transform.localScale.x - 0.75f, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
				}
				if (healthBarInner.transform.localScale.x <= 0) {
					PlayerDeath ();
				}
			} else {
				// Any other tagged trigger, for example an enemy plane, kills outright, whatever
				// health remains.
				noHit = false; //Sets it to false if any other obvious case doesn't happens.
				PlayerDeath ();
			}
		}
	}

	//Gives the methods to buttons in unityEditor. 

	public void FireMissile ()
	{
		noFire = false; //set to false, as you just used gun of some sort. 
		// Each press fires one volley, and the count falls by one whatever the number of rockets
		// spawned.
		if (fireCounter1 > 0) {
			fireCounter1--;
			//Spawns three missiles at positions which depends on the plane type you selected. For some planes with color behind...the missile spawn position is just behind.
			//rotation added to make the missile move in different directions as the plane rotates.
			if (PlaneSelect == 1 || PlaneSelect == 5) {
				Instantiate (missile, transform.position + 1.2f * transform.right, transform.rotation);
			} else if (PlaneSelect == 3 || PlaneSelect == 2) {
				Instantiate (missile, transform.position + 1.2f * transform.right + transform.up / 2.5f, transform.rotation);
				Instantiate (missile, transform.position + 1.2f * transform.right - transform.up / 2.5f, transform.rotation);
			} else {
				Instantiate (missile, transform.position + 1.2f * transform.right + transform.up / 2.4f, transform.rotation);
				Instantiate (missile, transform.position + 1.2f * transform.right - transform.up / 2.4f, transform.rotation);
				Instantiate (missile, transform.position + 1.2f * transform.right, transform.rotation);

			}
			fireButtonText.text = "Rockets" + "\n" + "x" + fireCounter1;
			if (fireCounter1 == 0) {
				fireButton.SetActive (false);
			}

		}
	}

	public void GuidedMissile ()
	{
		noFire = false; //set to false, as you just used gun of some sort. 
		// The guided missile starts 1 unit ahead at z = -5. The button hides after a single use.
		Instantiate (missileGuided, new Vector3 (transform.position.x + 1 * transform.right.x, transform.position.y + 1 * transform.right.y, -5), transform.rotation);
		missileGuidedButton.SetActive (false);
	}

	public void FireMine ()
	{
		noFire = false; //set to false, as you just used gun of some sort. 
		if (fireCounter1 > 0) {
			fireCounter1--;
			//spawn behind the plane in direction where it is facing. 
			direction = direction.normalized;
			// The mine is dropped 1.5 units behind the plane.
			Instantiate (mine, transform.position - 1.5f * transform.right, transform.rotation);
			mineButtonText.text = "Mine" + "\n" + "x" + fireCounter1;
			if (fireCounter1 == 0) {
				mineButton.SetActive (false);
			}
		}
	}

	public void GunFire ()
	{
		noFire = false; //set to false, as you just used gun of some sort. 
		// At zero bullets the press does nothing; the last bullet hides the button.
		if (fireCounter > 0) {
			fireCounter = fireCounter - 1;
			//There are all these if conditions because we used multiple types of planes with different spawn position of bullet. This is for shooting helicopters.
			if (PlaneSelect == 1 || PlaneSelect == 5) {
				// Planes 1 and 5 alternate between the upper and lower gun on each press, using
				// switchFire.
				if (!switchFire) {
					clone1 = Instantiate (bullet, transform.position + 1.2f * transform.right + transform.up / 2.5f, transform.rotation);
					switchFire = true;
				} else {
					clone1 = Instantiate (bullet, transform.position + 1.2f * transform.right - transform.up / 2.5f, transform.rotation);
					switchFire = false;
								//alternately fire bullets.
				}
				// Bullets inherit 2.5 times the plane's velocity, plus a forward force of 50.
				clone1.GetComponent<Rigidbody> ().velocity = 2.5f * GetComponent<Rigidbody> ().velocity; // the bullets get a velcity larger than that of the plane, so no chasing of bullet by plane.
				clone1.GetComponent<Rigidbody> ().AddForce (transform.right * 50); //bullets move forward with an extra force.
			} else {
				clone1 = Instantiate (bullet, transform.position + 1.2f * transform.right + transform.up / 2.5f, transform.rotation);
				clone2 = Instantiate (bullet, transform.position + 1.2f * transform.right - transform.up / 2.5f, transform.rotation);
				clone3 = Instantiate (bullet, transform.position + 1.2f * transform.right, transform.rotation);

				clone1.GetComponent<Rigidbody> ().velocity = 2.5f * GetComponent<Rigidbody> ().velocity; // the bullets get a velcity larger than that of the plane, so no chasing of bullet by plane.
				clone1.GetComponent<Rigidbody> ().AddForce (transform.right * 50); //bullets move forward with an extra force.
				clone2.GetComponent<Rigidbody> ().velocity = 2.5f * GetComponent<Rigidbody> ().velocity; // the bullets get a velcity larger than that of the plane, so no chasing of bullet by plane.
				clone2.GetComponent<Rigidbody> ().AddForce (transform.right * 50); //bullets move forward with an extra force.
				clone3.GetComponent<Rigidbody> ().velocity = 2.5f * GetComponent<Rigidbody> ().velocity; // the bullets get a velcity larger than that of the plane, so no chasing of bullet by plane.
				clone3.GetComponent<Rigidbody> ().AddForce (transform.right * 50); //bullets move forward with an extra force.
					
			}
			bulletButtonText.text = "Bullets" + "\n" + "x" + fireCounter;
			if (fireCounter == 0) {
				bulletButton.SetActive (false);
			}
		}
	}

	public void RestartGame ()
	{
		SceneManager.LoadScene (1); //1 corresponds to the main scene.
	}

	public void AddScoreStar ()
	{
		// Each star is worth 5. Mission 1 Obj1 needs exactly 15, which is 3 stars. The == check
		// works because stars only ever add 5.
		scoreStar = scoreStar + 5; 
		UpdateScore (); 
		//This block handles objective of mission 1
		int a = PlayerPrefs.GetInt ("missionNumber");
		switch (a) {
		case 0: //for mission 1
			if (PlayerPrefs.GetInt ("Obj1") != 1 && scoreStar == 15) {
				PlayerPrefs.SetInt ("Obj1", 1);
				ObjectiveComplete ();
			}
			break;
			
		}
	}

	public void AddScorePlane ()
	{
		// Each plane kill is worth 10, so the >= 30 check needs 3 kills.
		scorePlane = scorePlane + 10;
		UpdateScore ();
		//This block handles objective 2 of mission 1
		int a = PlayerPrefs.GetInt ("missionNumber");
		switch (a) {
		case 0: // for mission 1
			if (PlayerPrefs.GetInt ("Obj2") != 1 && scorePlane >= 30) {
				PlayerPrefs.SetInt ("Obj2", 1);
				ObjectiveComplete ();
			}
			break;
			}
	}

	public void UpdateScore ()
	{
		scoreTextStar.text = scoreStar + "";
		scoreTextPlane.text = scorePlane + "";
	}

	public void Highscore ()
	{
		// The scoreStar pref is a running total across all runs, added to on every game over.
		PlayerPrefs.SetFloat ("scoreStar", scoreTime + scoreStar + scorePlane + PlayerPrefs.GetFloat ("scoreStar"));
		// The final score is stars + planes + seconds survived. The leaderboard is updated only on
		// a new high score and only when signed in.
		if (PlayerPrefs.GetFloat ("Highscore") < scoreStar + scorePlane + scoreTime) { //If new score is greater than Highscore..it initializes it to Highscore.
			PlayerPrefs.SetFloat ("Highscore", scoreStar + scorePlane + scoreTime);
			if (GooglePlayGames.PlayGamesPlatform.Instance.localUser.authenticated) {
				GooglePlayGames.PlayGamesPlatform.Instance.ReportScore (
					scoreStar + scorePlane + scoreTime,
					"LEADERBOARD_HIGH_SCORE_ID", (bool success) => {
						Debug.Log ("(Lollygagger) Leaderboard update success: " + success);
					}); // a leaderboard posting 
			}
		}
	}

	public void pauseGame ()
	{
		allFireButtons.SetActive (false);
		healthBarInner.SetActive (false);
		healthBarOuter.SetActive (false);
		pauseButton.SetActive (false);
		control.SetActive (false);
		timeText.enabled = false;
		// timeScale 0 stops physics and WaitForSeconds coroutines, but not Update input, so Escape
		// can still resume.
		Time.timeScale = 0;
		pausePanel.SetActive (true);
		if (AudioListener.volume == 1) {
			muteBtn.SetActive (true); // for mute volume
		} else {
			unmuteBtn.SetActive (true);
		}
	}

	public void continueGame ()
	{
		allFireButtons.SetActive (true);
		control.SetActive (true);
		healthBarInner.SetActive (true);
		healthBarOuter.SetActive (true);
		timeText.enabled = true;
		pauseButton.SetActive (true);
		pausePanel.SetActive (false);
		adsPanel.SetActive (false);
		Time.timeScale = 1; //Change Scale to normal
	}

	/// <summary>
	/// Death sequence: gameOverBool blocks the Escape pause. The plane becomes kinematic and moves
	/// to z = 1, and the survival time is locked into scoreTime. The game-over flow starts after 2
	/// seconds.
	/// </summary>
	void PlayerDeath()
	{
		gameOverBool = true; //a playerprefs may work but does stuff in multiple scenes which we don't want.
		allFireButtons.SetActive (false);
		control.SetActive (false);
		healthBarInner.SetActive (false);
		healthBarOuter.SetActive (false);
		pauseButton.SetActive (false);
		GetComponent<Rigidbody> ().isKinematic = true; //player can't move with Y,Z movement
		mainCamera.GetComponent<maincamerascript> ().enabled = false;
		mainCamera.GetComponent<ShakeCamera> ().enabled = true;
		Explosion ();
		transform.position = new Vector3 (transform.position.x, transform.position.y, 1f);
		scoreTime = (int)Time.timeSinceLevelLoad; //sets scoreTime to timeSinceLevelLaod for mean time game lasts.
		StartCoroutine (Delay ());
	}

	IEnumerator Delay () //needed for delay between explosion and game over.
	{
		// WaitForSeconds uses scaled time. This works because timeScale is still 1 at this point.
		yield return new WaitForSeconds (2);
		Time.timeScale = 0; //2 sec after the player dies with explosion.
		enemyPlane1.GetComponent<Rigidbody> ().isKinematic = true; //Crash stops
		enemyPlane2.GetComponent<Rigidbody> ().isKinematic = true;	
		// The respawn offer appears once per scene, when a rewarded video is ready. respawnCount
		// is never reset, so a second death goes straight to game over.
		if (Advertisement.IsReady ("rewardedVideo") && respawnCount == 0) {//works once upon death
			respawnCount = 1; // it turns to one after first fucking gameOver
			respawnPanel.SetActive (true);
		}
		//Game Over if we don't respawn.
		if (!respawnPanel.activeInHierarchy) {
			GameOver ();
		}

	}

	public void RespawnPanelBack ()
	{
		respawnPanel.SetActive (false);
		GameOver ();
	}

	void GameOver ()
	{
		if (AudioListener.volume == 1) {
			muteBtn1.SetActive (true); // for mute volume
		} else {
			unmuteBtn1.SetActive (true);
		}
		Highscore ();
		highScore.text = "HighScore " + PlayerPrefs.GetFloat ("Highscore"); //sets the highScore to some float playerPref from last plays. 
		yourScore.text = "" + (scoreStar + scorePlane + scoreTime); //sets yourscore to the various sum of score.
		panel.SetActive (true);
		timeText.enabled = false;
		// Deactivating the player stops its Update and coroutines. The game-over panel is left as
		// the only active flow.
		gameObject.SetActive (false);
		adsController.GetComponent<AdsController> ().ShowAdsOnGameOver ();

	}

	/// <summary>
	/// Health resets to the full value of 3. The plane moves 15..19 units right and -20..19 units
	/// vertically, then goes back to z = -5, where it can be hit again.
	/// </summary>
	public void RespawnPlane ()
	{
		gameOverBool = false;
		Time.timeScale = 1f;
		bulletButton.GetComponent<BulletButtonController> ().SetCanFireFalse ();
		allFireButtons.SetActive (true);
		control.SetActive (true);
		healthBarInner.SetActive (true);
		healthBarInner.transform.localScale = new Vector3 (3f, healthBarInner.transform.localScale.y, healthBarInner.transform.localScale.z);
		healthBarOuter.SetActive (true);
		enemyPlane1.GetComponent<Rigidbody> ().isKinematic = false;
		enemyPlane2.GetComponent<Rigidbody> ().isKinematic = false;
		pauseButton.SetActive (true);
		GetComponent<Rigidbody> ().isKinematic = false;
		transform.position = new Vector3 (transform.position.x + Random.Range (15, 20), transform.position.y + Random.Range (-20, 20), -5f); //respawn paces away from enemy.
	}

	public void LoadHome ()
	{
		SceneManager.LoadScene (0); //0 corresponds to home screen which you see when you open the game.
	}

	public void muteAudio ()
	{
		AudioListener.volume = 0;
		PlayerPrefs.SetInt ("audio", 1);
		unmuteBtn.SetActive (true);
		muteBtn.SetActive (false);
		unmuteBtn1.SetActive (true);
		muteBtn1.SetActive (false);
	}

	public void unmuteAudio ()
	{
		AudioListener.volume = 1;
		PlayerPrefs.SetInt ("audio", 0);
		unmuteBtn.SetActive (false);
		muteBtn.SetActive (true);
		unmuteBtn1.SetActive (false);
		muteBtn1.SetActive (true);
	}

	/// <summary>
	/// Called after an objective flag is set. When all three flags are 1, missionNumber advances,
	/// the matching achievement is reported, and all flags reset. Because of that reset, the check
	/// marks below show only for a mission still in progress.
	/// </summary>
	public void ObjectiveComplete ()
	{
		ObjectiveCompleteText (); //Displays that objective has completed
		if (PlayerPrefs.GetInt ("Obj1") == 1 && PlayerPrefs.GetInt ("Obj2") == 1 && PlayerPrefs.GetInt ("Obj3") == 1) {
			MissionCompleteText (); //displays that whole mission has completed
			switch (PlayerPrefs.GetInt ("missionNumber")) {
			case 0:
				// Each case moves to the next mission. Mission 10, index 9, moves to 10, where
				// MissionsText shows the end message and no objective checks match.
				PlayerPrefs.SetInt ("missionNumber", 1); //sets it to next mission no.
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress (
					"ACHIEVEMENT_MISSION_1_ID",
					100.0f, (bool success) => {
						Debug.Log ("(Lollygagger) Welcome Unlock: " + success);
					});
				break;
			case 1:
				PlayerPrefs.SetInt ("missionNumber", 2);
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress (
					"ACHIEVEMENT_MISSION_2_ID",
					100.0f, (bool success) => {
						Debug.Log ("(Lollygagger) Welcome Unlock: " + success);
					});
				break;
			case 2:
				PlayerPrefs.SetInt ("missionNumber", 3);
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress (
					"ACHIEVEMENT_MISSION_3_ID",
					100.0f, (bool success) => {
						Debug.Log ("(Lollygagger) Welcome Unlock: " + success);
					});
				break;
			case 3:
				PlayerPrefs.SetInt ("missionNumber", 4);
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress (
					"ACHIEVEMENT_MISSION_4_ID",
					100.0f, (bool success) => {
						Debug.Log ("(Lollygagger) Welcome Unlock: " + success);
					});
				break;
			case 4:
				PlayerPrefs.SetInt ("missionNumber", 5);
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress (
					"ACHIEVEMENT_MISSION_5_ID",
					100.0f, (bool success) => {
						Debug.Log ("(Lollygagger) Welcome Unlock: " + success);
					});
				break;
			case 5:
				PlayerPrefs.SetInt ("missionNumber", 6);
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress (
					"ACHIEVEMENT_MISSION_6_ID",
					100.0f, (bool success) => {
						Debug.Log ("(Lollygagger) Welcome Unlock: " + success);
					});
				break;
			case 6:
				PlayerPrefs.SetInt ("missionNumber", 7);
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress (
					"ACHIEVEMENT_MISSION_7_ID",
					100.0f, (bool success) => {
						Debug.Log ("(Lollygagger) Welcome Unlock: " + success);
					});
				break;
			case 7:
				PlayerPrefs.SetInt ("missionNumber", 8);
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress (
					"ACHIEVEMENT_MISSION_8_ID",
					100.0f, (bool success) => {
						Debug.Log ("(Lollygagger) Welcome Unlock: " + success);
					});
				break;
			case 8:
				PlayerPrefs.SetInt ("missionNumber", 9);
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress (
					"ACHIEVEMENT_MISSION_9_ID",
					100.0f, (bool success) => {
						Debug.Log ("(Lollygagger) Welcome Unlock: " + success);
					});
				break;
			case 9:
				PlayerPrefs.SetInt ("missionNumber", 10);
				GooglePlayGames.PlayGamesPlatform.Instance.ReportProgress (
					"ACHIEVEMENT_MISSION_10_ID",
					100.0f, (bool success) => {
						Debug.Log ("(Lollygagger) Welcome Unlock: " + success);
					});
				break;
			}
			//Initializing PlayerPrefs to use ahead.
			PlayerPrefs.SetInt ("Obj1", 0);
			PlayerPrefs.SetInt ("Obj2", 0);
			PlayerPrefs.SetInt ("Obj3", 0);
			check1.SetActive (false);
			check2.SetActive (false);
			check3.SetActive (false);
			skip1.SetActive (true);
			skip2.SetActive (true);
			skip3.SetActive (true);
			MissionsText ();
		}
		if (PlayerPrefs.GetInt ("Obj1") == 1) {
			check1.SetActive (true);
			skip1.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Obj2") == 1) {
			check2.SetActive (true);
			skip2.SetActive (false);
		}
		if (PlayerPrefs.GetInt ("Obj3") == 1) {
			check3.SetActive (true);
			skip3.SetActive (false); 
		}
	}

	void ObjectiveCompleteText ()
	{
		objectiveText.SetActive (true);
		StartCoroutine (DeactivateObjectiveText ());
	}

	void MissionCompleteText ()
	{
		missionText.SetActive (true);
		StartCoroutine (DeactivateMissionText ());
	}

	IEnumerator DeactivateObjectiveText ()
	{
		yield return new WaitForSeconds (3);
		objectiveText.SetActive (false);
	}

	IEnumerator DeactivateMissionText ()
	{
		yield return new WaitForSeconds (3);
		missionText.SetActive (false);
		// The next mission's objectives are shown only after the 3-second banner ends.
		pausePanel.GetComponentInParent<MissionsTextAtStart> ().ShowText ();
	}

	public void EnemyDeathCounter1 ()
	{
		enemyDeathCounter1++;
		EnemyDeath ();
	}

	public void EnemyDeathCounter2 ()
	{
		enemyDeathCounter2++;
		EnemyDeath ();
	}

	/// <summary>
	/// enemyDeathCounter1 and 2 are bumped by external callers. The meaning of each kill type
	/// depends on what calls them. Counters reset only when a threshold is hit, and the == checks
	/// mean a counter that passes its target without matching never fires.
	/// </summary>
	public void EnemyDeath ()
	{ //This one function is the objective handler for all mission starting from 1 to 10.
		switch (PlayerPrefs.GetInt ("missionNumber")) {
		case 1:
			if (enemyDeathCounter1 == 2) {  
				PlayerPrefs.SetInt ("Obj1", 1);
				ObjectiveComplete ();
				enemyDeathCounter1 = 0;
			}
			break;
		case 2:
			if (enemyDeathCounter1 == 1) {  
				PlayerPrefs.SetInt ("Obj1", 1);
				ObjectiveComplete ();
				enemyDeathCounter1 = 0;
			}
			if (enemyDeathCounter2 == 2) { 
				PlayerPrefs.SetInt ("Obj2", 1);
				ObjectiveComplete ();
				enemyDeathCounter2 = 0;
			}
			break;
		case 3:
			if (enemyDeathCounter1 == 2) {  
				PlayerPrefs.SetInt ("Obj1", 1);
				ObjectiveComplete ();
				enemyDeathCounter1 = 0;
			}
			if (enemyDeathCounter2 == 1) {  
				PlayerPrefs.SetInt ("Obj3", 1);
				ObjectiveComplete ();
				enemyDeathCounter2 = 0;
			}
			break;
		case 4:
			if (enemyDeathCounter1 == 2) {  
				PlayerPrefs.SetInt ("Obj1", 1);
				ObjectiveComplete ();
				enemyDeathCounter1 = 0;
			}
			if (enemyDeathCounter2 == 4) { 
				PlayerPrefs.SetInt ("Obj3", 1);
				ObjectiveComplete ();
				enemyDeathCounter2 = 0;
			}
			break;
		case 5:
			if (enemyDeathCounter1 == 3) {  
				PlayerPrefs.SetInt ("Obj1", 1);
				ObjectiveComplete ();
				enemyDeathCounter1 = 0;
			}
			break;
		case 6:
			if (enemyDeathCounter1 == 2) {  
				PlayerPrefs.SetInt ("Obj3", 1);
				ObjectiveComplete ();
				enemyDeathCounter1 = 0;
			}
			break;
		case 7:
			if (enemyDeathCounter1 == 3) {  
				PlayerPrefs.SetInt ("Obj2", 1);
				ObjectiveComplete ();
				enemyDeathCounter1 = 0;
			}
			if (enemyDeathCounter2 == 6) { 
				PlayerPrefs.SetInt ("Obj3", 1);
				ObjectiveComplete ();
				enemyDeathCounter2 = 0;
			}
			break;
		case 8:
			if (enemyDeathCounter2 == 3) { 
				PlayerPrefs.SetInt ("Obj3", 1);
				ObjectiveComplete ();
				enemyDeathCounter2 = 0;
			}
			break;
		case 9:
			if (enemyDeathCounter1 == 8) {
				PlayerPrefs.SetInt ("Obj2", 1);
				ObjectiveComplete ();
				enemyDeathCounter1 = 0;
			}
			break;
		}
	}

	public void MissileCollide ()
	{
		// Counts missile-on-missile collisions. The thresholds are 2, 4 and 16 for missions 2, 6
		// and 9.
		missileCollideCounter++;
		switch (PlayerPrefs.GetInt ("missionNumber")) {
		case 1:
			if (missileCollideCounter == 2) {
				PlayerPrefs.SetInt ("Obj3", 1);
				ObjectiveComplete ();
				missileCollideCounter = 0;
			}
			break;
		case 5:
			if (missileCollideCounter == 4) {
				PlayerPrefs.SetInt ("Obj2", 1);
				ObjectiveComplete ();
				missileCollideCounter = 0;
			}
			break;
		case 8:
			if (missileCollideCounter == 16) {
				PlayerPrefs.SetInt ("Obj2", 1);
				ObjectiveComplete ();
				missileCollideCounter = 0;
			}
			break;
		}
	}

	void MissionsText ()
	{ //Sets the objective text in the pausePanel
		// missionNumber 10 is overwritten with "Congrats!" below.
		missionSetText.text = "Mission " + (PlayerPrefs.GetInt ("missionNumber") + 1); //+1 because we have 10 missions numbered from 1 to 10.
		switch (PlayerPrefs.GetInt ("missionNumber")) {
		case 0:
			pausePanelText1.text = "Collect 3 stars.";
			pausePanelText2.text = "Destroy 3 planes.";
			pausePanelText3.text = "Survive for 30 seconds.";
			break;
		case 1:
			pausePanelText1.text = "Destroy 2 planes using bullets.";
			pausePanelText2.text = "Collect 3 powerups.";
			pausePanelText3.text = "Collide 2 missiles 1 times.";
			break;
		case 2:
			pausePanelText1.text = "Destroy a plane with enemy missiles.";
			pausePanelText2.text = "Destroy 2 planes with guided missiles.";
			pausePanelText3.text = "Survive for 40 secs without firing.";
			break;
		case 3:
			pausePanelText1.text = "Destroy 2 planes with enemy missiles.";
			pausePanelText2.text = "Collect 5 powerups.";
			pausePanelText3.text = "Destroy a plane using mine.";
			break;
		case 4:
			pausePanelText1.text = "Destroy 2 planes with rockets.";
			pausePanelText2.text = "Survive for 60 seconds without firing.";
			pausePanelText3.text = "Destroy 4 planes with bullets.";
			break;
		case 5:
			pausePanelText1.text = "Destroy 3 missiles using mines.";
			pausePanelText2.text = "Collide 2 missiles 2 times.";
			pausePanelText3.text = "Do not get hit before 30 seconds.";
			break;
		case 6:
			pausePanelText1.text = "Survive for 80 seconds.";
			pausePanelText2.text = "Destroy a plane using shield.";
			pausePanelText3.text = "Destroy 2 planes using mines.";
			break;
		case 7:
			pausePanelText1.text = "Survive after getting hit by 2 missiles.";
			pausePanelText2.text = "Destroy 3 planes using rockets.";
			pausePanelText3.text = "Destroy 6 planes using bullets.";
			break;
		case 8:
			pausePanelText1.text = "Survive for 100 seconds.";
			pausePanelText2.text = "Collide 2 missiles 8 times.";
			pausePanelText3.text = "Destroy 3 enemy planes using mines.";
			break;
		case 9:
			pausePanelText1.text = "Do not get hit before 50 seconds.";
			pausePanelText2.text = "Destroy 8 planes using bullets.";
			pausePanelText3.text = "Survive for 120 seconds.";
			break;
		case 10:
			missionSetText.text = "Congrats!";
			pausePanelText1.text = "All Missions Complete";
			pausePanelText2.text = "All Missions Complete";
			pausePanelText3.text = "All Missions Complete";
			break;
		}
	}

	public void Explosion ()
	{
		// Instantiate an explosion effect at the gameObject's position and rotation
		GameObject clone = Instantiate (BigExplosion, transform.position, Quaternion.identity);
			
		// Destroy the explosion
		Destroy (clone, 2f);
	}

	/// <summary>
	/// Sets which special weapon button is shown when the mission starts. Its ammo comes from
	/// fireCounter1, which Start sets to 3.
	/// </summary>
	void SelectPower ()
	{
		//Shows the first icon which you can fire in that mission.
		switch (PlayerPrefs.GetInt ("missionNumber")) {
		case 3://mission 4
			mineButton.SetActive (true);
			break;
		case 4://mission 5
			fireButton.SetActive (true);
			break;
		case 5://mission 6
			mineButton.SetActive (true);
			break;
		case 6://mission 7
			mineButton.SetActive (true);
			break;
		case 7://mission 8
			fireButton.SetActive (true);
			break;
		case 8://mission 9
			mineButton.SetActive (true);
			break;
		default://mission 1, 2, 3, 10
			missileGuidedButton.SetActive (true);
			break;
		}
	}

}
