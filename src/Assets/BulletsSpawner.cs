/*
 * A right mouse click on the owning client asks the server to create, network-spawn and launch a
 * bullet from this object's position and facing.
 */
using Unity.Netcode;
using UnityEngine;

public class BulletsSpawner : NetworkBehaviour {

    [SerializeField] private GameObject BullerPrefab;
    [SerializeField] private float speed = 1f;

    private void Update() {
        if (!IsOwner) { return; }
        if (Input.GetMouseButtonDown(1)) {
            SpawnBulletServerRpc();
        }
    }

    [ServerRpc(RequireOwnership = false)]
    void SpawnBulletServerRpc() {
        GameObject bullet = Instantiate(BullerPrefab, transform.position, transform.rotation);
        bullet.GetComponent<NetworkObject>().Spawn();

        // Velocity is set after Spawn, on the server's instance.
        bullet.GetComponent<Rigidbody>().velocity = transform.forward * speed;
    }
}
