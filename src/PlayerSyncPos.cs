using UnityEngine;
using UnityEngine.Networking;

//Sync pos
[NetworkSettings(channel=1,sendInterval=0.1f)]
public partial class PlayerSyncPos : NetworkBehaviour {

	public float lerpRate;
	public float rotSpeed;

	[SerializeField] Transform myTransform;

	[SyncVar(hook = "SyncPositionValues")]
	Vector3 syncPos;

	private Vector3 rotDirection;



	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		LerpPosition ();
	}

	void FixedUpdate () {
		TransmitPosition ();
	}

	void LerpPosition () {

		// Only remote copies are smoothed; the local player moves itself.
		if (isLocalPlayer == false) {
			// Each frame covers Time.deltaTime * lerpRate of the remaining gap, e.g. lerpRate 15
			// at 60 fps closes 25% per frame.
			myTransform.position = Vector3.Lerp (myTransform.position, syncPos, Time.deltaTime * lerpRate);

			// Facing follows the remaining travel direction and turns at most rotSpeed degrees per
			// second.
			rotDirection = syncPos - myTransform.position;
			float angle = Mathf.Atan2(rotDirection.y, rotDirection.x) * Mathf.Rad2Deg;
			Quaternion q = Quaternion.AngleAxis(angle, Vector3.forward);
			transform.rotation = Quaternion.RotateTowards(transform.rotation, q, Time.deltaTime * rotSpeed);

		}

	}

	void SyncPositionValues (Vector3 latestPos) {
		syncPos = latestPos;

		//valores locales se quedan en 0 para el jugador que no es local, con esto se hace la sincronizacion de posiciones
	}


	//solicita al servidor obtener la posicion actual
	[Command]
	void CmdProvidePostionToServer (Vector3 pos) {
		syncPos = pos;
	}


	void TransmitPosition () {
		// Only the owning client reports its position, once per physics step.
		if (isLocalPlayer) {
			CmdProvidePostionToServer (myTransform.position);
		}
	}
}
