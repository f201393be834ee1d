/*
 * Returns to the MainMenu scene: the server loads it through Netcode's scene manager so clients
 * follow, while non-server instances load it locally.
 */
using Unity.Netcode;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BacktoMainMenu : MonoBehaviour
{
    public void LoadMainMenu()
    {
        if (!NetworkManager.Singleton.IsServer) { SceneManager.LoadScene("MainMenu", LoadSceneMode.Single); return; }
        NetworkManager.Singleton.SceneManager.LoadScene("MainMenu", LoadSceneMode.Single);
    }
}
