/*
 * The owning instance counts five seconds down each frame, then despawns the bullet's network
 * object.
 */
using Unity.Netcode;
using UnityEngine;

public class BulletScript : NetworkBehaviour
{

    float timer = 5f;

    private void Update() {
        if (!IsOwner) { return; }
        timer -= Time.deltaTime;
        if (timer < 0f) {
            gameObject.GetComponent<NetworkObject>().Despawn();
        }
    }

}
