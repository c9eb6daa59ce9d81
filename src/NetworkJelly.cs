/*
 * Keeps a networked jelly in step across clients. The owner streams its size and 2D position, and
 * other clients smooth toward the received position and apply the received size. Other clients
 * hide a jelly once its updates stop. The owner of a non-virus jelly also chooses its interest
 * groups from the grid cells its body covers. The origin serves as the hidden position, so a
 * received position of exactly zero counts as no data.
 */
using UnityEngine;

public class NetworkJelly : Photon.MonoBehaviour {
    private Player player;
    private int correctSize;
    private int groupCount;
    public bool isVirus;

    /// <summary>
    /// Seconds since the last serialize call. Starting at 10 keeps a remote jelly hidden until its
    /// first update arrives.
    /// </summary>
    private float syncTime = 10f;
    private Vector3 oldPos = Vector3.zero;

    private Vector3 vel = Vector3.zero;

    private int[] oldGroups = new int[0];

    void Start() {
        groupCount = Parameters.inst.gridCols * Parameters.inst.gridRows;
        player = gameObject.GetComponent<Player>();
    }

    void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
        syncTime = 0f;
        if (player == null)
        {
            return;
        }
        // The reader must keep the writer's order: size first, then position.
        if (stream.isWriting) {
            stream.SendNext(player.size);
            Vector2 position = transform.position;

            stream.SendNext(position);
        } else {
            correctSize = (int)(stream.ReceiveNext());
            Vector2 nextPos = (Vector2)stream.ReceiveNext();
            oldPos = new Vector3(nextPos.x, nextPos.y, 0f);
        }
   }

    void Update() {
        
        syncTime += Time.deltaTime;
        // oldPos stays zero until a position has been received. A jelly parked at the origin snaps
        // straight to it; otherwise each frame closes deltaTime*7 of the gap, about 12% at 60 fps.
        if (!photonView.isMine && oldPos != Vector3.zero) {
            if (transform.position == Vector3.zero)
            {
                transform.position = oldPos;
            }
            else
            {
                transform.position = Vector3.Lerp( transform.position,oldPos,Time.deltaTime*7f);
            }

        }

        if (photonView.isMine && !isVirus) {
            float  scale = player.scale;

            Rect rect = new Rect(0f, 0f, scale, scale);
            rect.center = transform.position;
            int [] newGroups = Parameters.inst.GetGroups(rect);
            Parameters.tempRect = rect;

            // Groups switch only when the set of covered cells changes. Sending to each old group
            // is turned off before the new ones are turned on, and the view's own group follows
            // the cell under its center.
            if (!Parameters.CompareArrays(oldGroups, newGroups)) {
                
                foreach (var current_group in oldGroups) { 
                    PhotonNetwork.SetSendingEnabled(current_group, false);
                }

                foreach (var new_group in newGroups)  {
                    PhotonNetwork.SetSendingEnabled(new_group, true);
                }
                
                oldGroups = newGroups;
                photonView.group = Parameters.inst.GetGroup(transform.position);
            }
        }

        gameObject.name = photonView.viewID + " group: " + photonView.group;
        
        if (!photonView.isMine) {
            // After 1.5 s with no update, a remote non-virus jelly is parked at the origin with
            // its Player, collider and first child disabled. The next update re-enables them and
            // jumps straight to the received position.
            if (syncTime > 1.5f && !isVirus) {
                transform.position = Vector3.zero;
                GetComponent<Player>().enabled = false;
                GetComponent<Collider2D>().enabled = false;
                transform.GetChild(0).gameObject.SetActive(false);

            } else {
                var playerComponent = GetComponent<Player>();
                if (playerComponent != null) {
                    if (!playerComponent.enabled) {
                        GetComponent<Player>().enabled = true;
                        GetComponent<Collider2D>().enabled = true;
                        transform.GetChild(0).gameObject.SetActive(true);
                        transform.position = oldPos;
                    }
                }
            }
            
            player.size = correctSize;
        }
    }
}
