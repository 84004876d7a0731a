/*
 * Unfreezes time stopped at game end, then loads the scene at build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class HUD : MonoBehaviour
{
    public void recomecar()
    {
        Time.timeScale = 1f;
        SceneManager.LoadScene(0);
    }
}
