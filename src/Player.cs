/*
 * Holds a blob's size and the values derived from it (scale, speed, draw order), and a name label
 * for networked players. It also handles removal: food is deleted through an RPC on the
 * controller's view, and networked objects are removed on every client and destroyed by their
 * owner.
 */
using System;
using UnityEngine;

public class Player : Photon.MonoBehaviour {

    public int foodIndex;
    private int _size = 1;
    private SpriteRenderer spriteRenderer;
    private NamePanelItem itemUI;

    public int size {
        get {
            return _size; 
        }
        set {
            // Size is clamped to 1..playerSizeMax. Scale follows it, and sortingOrder equals size,
            // so bigger blobs draw on top.
            _size = Mathf.Clamp(value, 1, Parameters.inst.playerSizeMax);
            transform.localScale = new Vector3(scale, scale, 1);
            if (spriteRenderer != null) {
                spriteRenderer.sortingOrder = _size;
            }
        }
    }

    public float scale {
        get {
            return Parameters.inst.GetScaleBySize(_size);
        }
    }

    public float speed {
        get {
            // The blend factor is 1 minus the curve at percentSize, e.g. size 50 of max 200
            // evaluates the curve at 0.25.
            return Mathf.Lerp(Parameters.inst.playerSpeedMin, Parameters.inst.playerSpeedMax, 1 - Parameters.inst.scaleCurve.Evaluate(percentSize));
        }
    }

    public float percentSize {
        get { 
            return (float)size / (float)Parameters.inst.playerSizeMax;
        }
    }

    void Awake() {
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();
        // The sprite renderer is fetched first so that the setter can set its sorting order.
        size = 1;
	}

    void Start() {
        // Only "Player"-tagged objects with a NetworkJelly get a label showing the owner's name.
        if (gameObject.tag == "Player" && GetComponent<NetworkJelly>() != null) {

            itemUI = new NamePanelItem() { 
                Name = GetComponent<NetworkJelly>().photonView.owner.name,
                Position = gameObject.transform.position,
                Cam = Parameters.inst.nguiCam };

            Ngui.inst.NamePanel.Collection.Add(itemUI);
        }

    }


	void LateUpdate () {
        if (itemUI != null) {
            itemUI.Position = transform.position;
        }
	}

    void OnEnable() {
        if (itemUI != null) {
            Ngui.inst.NamePanel.Collection.Add(itemUI);
        }
    }

    /// <summary>
    /// The label leaves the panel while the component is disabled, as when NetworkJelly hides a
    /// stale remote jelly, and comes back on enable.
    /// </summary>
    void OnDisable() {

        if (itemUI != null) {
            Ngui.inst.NamePanel.Collection.Remove(itemUI);
        }
    }

    [RPC]
    void SetSize(int value) {
        size = value;
    }

    public void DeleteMine() {
        // An object without a photonView is treated as food: its position and index go to every
        // client through the server.
        if (photonView == null) {
            PhotonController.inst.photonView.RPC(
                "DeleteFood",
                PhotonTargets.AllViaServer,
                gameObject.transform.position.x,
                gameObject.transform.position.y,
                this.foodIndex);
            
        } else if (gameObject != null) {
            photonView.RPC("DestroyMine", PhotonTargets.All);
        }
    }

    [RPC]
    public void DestroyMine() {
        // Every client drops the object from its player list; only the owner destroys it over the
        // network.
        if (PhotonController.inst.players.Contains(gameObject)) { 
	        PhotonController.inst.players.Remove(gameObject);
	    }
	    if (photonView.isMine) {
	        PhotonNetwork.Destroy(gameObject);
	    }
	}
}
