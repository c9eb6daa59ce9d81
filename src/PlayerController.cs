using UnityEngine;

/// <summary>
/// Drives one of this client's cells: steering, eating, splitting and ejecting mass. Added to each
/// cell SpawnPlayers makes and to each part a split makes.
/// </summary>
public class PlayerController : MonoBehaviour
{
    private Player player;

    void Start()
    {
        player = GetComponent<Player>();
        GameController.AddPlayer(player);
    }

    void OnDestroy()
    {
        GameController.RemovePlayer(player);
    }

    void Update()
    {
        // Toward the target, never past it, and never off the board.
        Vector2 pos = Vector2.MoveTowards(transform.position, GameController.mousePosition, player.speed * GameController.speedCoef * Time.deltaTime);
        float edge = Parameters.inst.sizeBoard - player.scale * 0.5f;
        pos.x = Mathf.Clamp(pos.x, -edge, edge);
        pos.y = Mathf.Clamp(pos.y, -edge, edge);
        transform.position = pos;

        foreach (Collider2D hit in Physics2D.OverlapCircleAll(pos, player.scale * 0.5f))
        {
            Player other = hit.GetComponent<Player>();
            if (other == null || GameController.IsMinePlayer(other) || other.size >= player.size)
            {
                continue;
            }
            // The collider goes off at once, so no cell eats it again before it is destroyed.
            hit.enabled = false;
            player.size += other.size;
            other.DeleteMine();
        }
    }

    /// <summary>
    /// Splits the cell in two halves; the new one a cell's width ahead along the last direction.
    /// </summary>
    public void ButtonW()
    {
        if (player.size < Parameters.inst.splitSizeMin)
        {
            return;
        }
        int half = player.size / 2;
        player.size -= half;
        Vector3 pos = (Vector2)transform.position + GameController.lastDir * player.scale;
        GameObject part = PhotonController.inst.CreatePartOfPlayer(pos);
        part.AddComponent<PlayerController>();
        part.GetComponent<Player>().size = half;
    }

    /// <summary>
    /// Ejects some mass as food ahead along the last direction, clear of the cell.
    /// </summary>
    public void ButtonSpace()
    {
        if (player.size < Parameters.inst.ejectSizeMin)
        {
            return;
        }
        player.size -= Parameters.inst.ejectSize;
        Vector2 pos = (Vector2)transform.position + GameController.lastDir * player.scale;
        PhotonController.inst.photonView.RPC("CreateFood", PhotonTargets.All, pos);
    }
}
