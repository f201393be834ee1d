/*
 * Defines a MonoBehaviour whose Start and Update methods contain no statements.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class nextscene : MonoBehaviour
{
    void Start()
    {

    }

    void Update()
    {
        
    }
}
